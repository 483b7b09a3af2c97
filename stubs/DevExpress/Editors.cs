// Stands in for DevExpress.XtraEditors (forms, labels, panels, check, text, button, combo, picture and progress editors, message box) as Windows Forms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
	public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

	interface IOwnerEdit { void PropertiesChanged(); }

	static class Look
	{
		/// <summary>Copies what an appearance sets onto the control.</summary>
		public static void Apply(Control c, AppearanceObject a)
		{
			if (a.Options.UseBackColor && !a.BackColor.IsEmpty) c.BackColor = a.BackColor;
			if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) c.ForeColor = a.ForeColor;
			if (a.Options.UseFont && a.Font != null) c.Font = a.Font;
		}
		public static BorderStyle Border(BorderStyles s) { return s == BorderStyles.NoBorder ? BorderStyle.None : s == BorderStyles.Simple ? BorderStyle.FixedSingle : BorderStyle.Fixed3D; }
	}

	public class XtraForm : Form
	{
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public class XtraUserControl : UserControl
	{
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public static class XtraMessageBox
	{
		public static DialogResult Show(string text) { return MessageBox.Show(text); }
		public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton def) { return MessageBox.Show(text, caption, buttons, icon, def); }
		public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
		public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton def) { return MessageBox.Show(owner, text, caption, buttons, icon, def); }
	}

	public class LabelControl : Label
	{
		public LabelControl() { Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public LabelAutoSizeMode AutoSizeMode { get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; } set { AutoSize = value != LabelAutoSizeMode.None; } }
		public new BorderStyles BorderStyle { get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; } set { base.BorderStyle = Look.Border(value); } }
		public bool AllowHtmlString { get; set; }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	public class PanelControl : Panel
	{
		public PanelControl() { Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public new BorderStyles BorderStyle { get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; } set { base.BorderStyle = Look.Border(value); } }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	public class GroupControl : GroupBox
	{
		public GroupControl() { Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	public class BaseButton : Button
	{
		public BaseButton() { Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	public class SimpleButton : BaseButton
	{
		public ImageLocation ImageLocation { get; set; }
		public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
		public SuperToolTip SuperTip { get; set; }
	}

	/// <summary>A check box (or a radio button where its properties say so) whose EditValue is its checked state.</summary>
	public class CheckEdit : CheckBox, IOwnerEdit
	{
		public CheckEdit() { Properties = new RepositoryItemCheckEdit { OwnerEdit = this }; Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemCheckEdit Properties { get; }
		public AppearanceObject Appearance => Properties.Appearance;
		public event EventHandler EditValueChanged;
		public object EditValue { get { return Checked; } set { Checked = value is bool b ? b : Convert.ToBoolean(value); } }
		public object MenuManager { get; set; }
		void IOwnerEdit.PropertiesChanged()
		{
			Text = Properties.Caption;
			if (Properties.AutoWidth) AutoSize = true;
			AutoCheck = Properties.CheckStyle != CheckStyles.Radio;
		}
		protected override void OnCheckedChanged(EventArgs e)
		{
			// A checked radio edit clears the others of its group in the same parent.
			if (Checked && Properties.CheckStyle == CheckStyles.Radio && Parent != null)
				foreach (Control c in Parent.Controls)
					if (c != this && c is CheckEdit o && o.Properties.CheckStyle == CheckStyles.Radio && o.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
						o.Checked = false;
			base.OnCheckedChanged(e);
			EditValueChanged?.Invoke(this, e);
			Properties.RaiseEditValueChanged(this);
		}
		protected override void OnClick(EventArgs e)
		{
			// A radio edit is only turned on by a click.
			if (!AutoCheck) Checked = true;
			base.OnClick(e);
		}
	}

	/// <summary>A text box whose EditValue is its text.</summary>
	public class TextEdit : TextBox, IOwnerEdit
	{
		public TextEdit() : this(new RepositoryItemTextEdit()) { }
		internal TextEdit(RepositoryItemTextEdit properties) { PropertiesCore = properties; properties.OwnerEdit = this; properties.Appearance.Changed += (s, e) => Look.Apply(this, properties.Appearance); }
		internal RepositoryItemTextEdit PropertiesCore;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemTextEdit Properties => PropertiesCore;
		public event EventHandler EditValueChanged;
		public object EditValue { get { return Text; } set { Text = value?.ToString() ?? ""; } }
		public object MenuManager { get; set; }
		public SuperToolTip SuperTip { get; set; }
		public ToolTipController ToolTipController { get; set; }
		static readonly ToolTip tips = new ToolTip();
		public string ToolTip { get { return tips.GetToolTip(this); } set { tips.SetToolTip(this, value); } }
		public new BorderStyles BorderStyle { get { return Properties.BorderStyle; } set { Properties.BorderStyle = value; } }
		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); EditValueChanged?.Invoke(this, e); Properties.RaiseEditValueChanged(this); }
		void IOwnerEdit.PropertiesChanged() { OnPropertiesChanged(); }
		protected virtual void OnPropertiesChanged() { ReadOnly = PropertiesCore.ReadOnly; base.BorderStyle = Look.Border(PropertiesCore.BorderStyle); }
	}

	/// <summary>A text edit with buttons on its right; a click on one raises ButtonClick.</summary>
	public class ButtonEdit : TextEdit
	{
		public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }
		internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties) { properties.Buttons.Changed += (s, e) => LayoutButtons(); }
		public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)PropertiesCore;
		public event ButtonPressedEventHandler ButtonClick;
		public event ButtonPressedEventHandler ButtonPressed;
		public void PerformClick(EditorButton button) { OnClickButton(button); }
		protected virtual void OnClickButton(EditorButton button)
		{
			var e = new ButtonPressedEventArgs(button);
			ButtonPressed?.Invoke(this, e);
			ButtonClick?.Invoke(this, e);
		}
		protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); base.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor; }
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			foreach (EditorButton b in Properties.Buttons)
				if (b.Shortcut.Key != Keys.None && b.Shortcut.Key == e.KeyData) { OnClickButton(b); e.Handled = true; return; }
		}
		void LayoutButtons()
		{
			for (int i = Controls.Count - 1; i >= 0; i--) if (Controls[i].Tag is EditorButton) Controls[i].Dispose();
			foreach (EditorButton b in Properties.Buttons)
			{
				if (!b.Visible) continue;
				var btn = new Button { Tag = b, Dock = b.IsLeft ? DockStyle.Left : DockStyle.Right, Width = b.Width > 0 ? b.Width + 6 : 18, Enabled = b.Enabled, Image = b.Image, Text = b.Image == null ? (b.Kind == ButtonPredefines.Combo ? "v" : b.Kind == ButtonPredefines.Ellipsis ? "..." : b.Caption) : "", FlatStyle = FlatStyle.Flat, Cursor = Cursors.Default, TabStop = false };
				btn.FlatAppearance.BorderSize = 0;
				btn.Click += (s, e) => OnClickButton((EditorButton)((Control)s).Tag);
				Controls.Add(btn);
			}
		}
	}

	/// <summary>A button edit that offers the items of its properties in a drop-down list.</summary>
	public class ComboBoxEdit : ButtonEdit
	{
		int selectedIndex = -1;
		public ComboBoxEdit() : base(new RepositoryItemComboBox()) { }
		public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)PropertiesCore;
		public event EventHandler SelectedIndexChanged;
		public event EventHandler SelectedValueChanged;
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < -1 || value >= Properties.Items.Count) throw new ArgumentOutOfRangeException(nameof(value));
				if (value == selectedIndex) return;
				selectedIndex = value;
				Text = value < 0 ? "" : Properties.Items[value]?.ToString();
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
				SelectedValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		public object SelectedItem { get { return selectedIndex < 0 ? null : Properties.Items[selectedIndex]; } set { SelectedIndex = Properties.Items.IndexOf(value); } }
		public new object EditValue { get { return selectedIndex >= 0 ? Properties.Items[selectedIndex] : (object)Text; } set { int i = Properties.Items.IndexOf(value); if (i >= 0) SelectedIndex = i; else Text = value?.ToString() ?? ""; } }
		public void ShowPopup()
		{
			var menu = new ContextMenuStrip();
			for (int i = 0; i < Properties.Items.Count; i++)
			{
				int index = i;
				menu.Items.Add(Properties.Items[i]?.ToString()).Click += (s, e) => SelectedIndex = index;
			}
			menu.Show(this, new Point(0, Height));
		}
		protected override void OnClickButton(EditorButton button)
		{
			if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown) ShowPopup();
			else base.OnClickButton(button);
		}
		protected override void OnTextChanged(EventArgs e)
		{
			if (selectedIndex >= 0 && Text != Properties.Items[selectedIndex]?.ToString()) selectedIndex = -1;
			base.OnTextChanged(e);
		}
	}

	public class PictureEdit : PictureBox, IOwnerEdit
	{
		public PictureEdit() { Properties = new RepositoryItemPictureEdit { OwnerEdit = this }; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemPictureEdit Properties { get; }
		public event EventHandler EditValueChanged;
		public object EditValue { get { return Image; } set { Image = value as Image; EditValueChanged?.Invoke(this, EventArgs.Empty); } }
		public object MenuManager { get; set; }
		public SuperToolTip SuperTip { get; set; }
		ToolTipController toolTipController;
		public ToolTipController ToolTipController
		{
			get { return toolTipController; }
			set { toolTipController = value; value?.SetText(this, SuperTip != null && SuperTip.Items.Count > 0 ? SuperTip.Items[0].Text : null); }
		}
		void IOwnerEdit.PropertiesChanged()
		{
			SizeMode = Properties.SizeMode == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : Properties.SizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage;
			if (Properties.Appearance.Options.UseBackColor) BackColor = Properties.Appearance.BackColor;
			BorderStyle = Look.Border(Properties.BorderStyle);
		}
	}

	public class ProgressBarControl : ProgressBar, IOwnerEdit
	{
		public ProgressBarControl() { Properties = new RepositoryItemProgressBar { OwnerEdit = this }; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemProgressBar Properties { get; }
		public int Position { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
		public object EditValue { get { return Position; } set { Position = Convert.ToInt32(value); } }
		public new void PerformStep() { Position += Properties.Step; }
		public new void Increment(int value) { Position += value; }
		void IOwnerEdit.PropertiesChanged()
		{
			if (Properties.Maximum < Minimum) Minimum = Properties.Minimum;
			Maximum = Properties.Maximum; Minimum = Properties.Minimum; Step = Properties.Step;
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
	public enum CheckStyles { Standard, Radio, UserDefined }
	public enum TextEditStyles { Standard, HideTextEditor, DisableTextEditor }
	public enum ButtonPredefines { Ellipsis, Glyph, Combo, DropDown, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear }
	public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

	public class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
		{
			Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; Image = image; Shortcut = shortcut; ToolTip = toolTip; Tag = tag;
		}
		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; } = "";
		public int Width { get; set; } = -1;
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public bool IsLeft { get; set; }
		public Image Image { get; set; }
		public KeyShortcut Shortcut { get; set; }
		public string ToolTip { get; set; }
		public object Tag { get; set; }
		public int Index { get; internal set; }
	}

	public class EditorButtonCollection : System.Collections.ObjectModel.Collection<EditorButton>
	{
		public event EventHandler Changed;
		public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
		protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); Renumber(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); Renumber(); }
		protected override void ClearItems() { base.ClearItems(); Renumber(); }
		void Renumber() { for (int i = 0; i < Count; i++) this[i].Index = i; Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>The settings of an editor; an editor control owns one, and a tree list column may name one for its cells.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		internal Control OwnerEdit;
		int init;
		public string Name { get; set; }
		public event EventHandler EditValueChanged;
		public event EventHandler EditValueChanging;
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
		public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
		bool readOnly, autoHeight = true, allowFocused = true;
		BorderStyles borderStyle;
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; Changed(); } }
		public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; Changed(); } }
		public bool AllowFocused { get { return allowFocused; } set { allowFocused = value; Changed(); } }
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; Changed(); } }
		public void BeginInit() { init++; }
		public void EndInit() { if (--init == 0) Changed(); }
		protected void Changed() { if (init == 0) (OwnerEdit as IOwnerEdit)?.PropertiesChanged(); }
		internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
		public virtual DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfo() { return new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(this); }
		public virtual DevExpress.XtraEditors.Drawing.BaseEditPainter CreatePainter() { return new DevExpress.XtraEditors.Drawing.BaseEditPainter(); }
	}

	public class RepositoryItemTextEdit : RepositoryItem { }

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		TextEditStyles textEditStyle;
		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
		public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; Changed(); } }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		public System.Collections.Generic.List<object> Items { get; } = new System.Collections.Generic.List<object>();
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption = "";
		bool autoWidth;
		CheckStyles checkStyle;
		public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
		public bool AutoWidth { get { return autoWidth; } set { autoWidth = value; Changed(); } }
		public CheckStyles CheckStyle { get { return checkStyle; } set { checkStyle = value; Changed(); } }
		public int RadioGroupIndex { get; set; } = -1;
		public override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfo() { return new DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo(this); }
		public override DevExpress.XtraEditors.Drawing.BaseEditPainter CreatePainter() { return new DevExpress.XtraEditors.Drawing.CheckEditPainter(); }
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		PictureSizeMode sizeMode;
		public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; Changed(); } }
		public bool ShowMenu { get; set; } = true;
		public DefaultBoolean ShowZoomSubMenu { get; set; }
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
		int minimum, maximum = 100, step = 10;
		public int Minimum { get { return minimum; } set { minimum = value; Changed(); } }
		public int Maximum { get { return maximum; } set { maximum = value; Changed(); } }
		public int Step { get { return step; } set { step = value; Changed(); } }
		public bool ShowTitle { get; set; }
		public bool PercentView { get; set; } = true;
	}

	public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
	{
		public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
		/// <summary>Creates and adds the settings of the editor named (as "CheckEdit", "TextEdit").</summary>
		public RepositoryItem Add(string editorName)
		{
			RepositoryItem item;
			switch (editorName)
			{
				case "CheckEdit": item = new RepositoryItemCheckEdit(); break;
				case "ButtonEdit": item = new RepositoryItemButtonEdit(); break;
				case "ComboBoxEdit": item = new RepositoryItemComboBox(); break;
				case "PictureEdit": item = new RepositoryItemPictureEdit(); break;
				case "ProgressBarControl": item = new RepositoryItemProgressBar(); break;
				case "TextEdit": item = new RepositoryItemTextEdit(); break;
				default: throw new ArgumentException("Unknown editor " + editorName);
			}
			Add(item);
			return item;
		}
	}
}

namespace DevExpress.XtraEditors.ViewInfo
{
	public class BaseEditViewInfo
	{
		public BaseEditViewInfo(RepositoryItem item) { Item = item; }
		public RepositoryItem Item { get; }
		public object EditValue { get; set; }
		public Rectangle Bounds { get; set; }
		public virtual void CalcViewInfo(Graphics g) { }
	}

	public class CheckEditViewInfo : BaseEditViewInfo
	{
		public CheckEditViewInfo(RepositoryItem item) : base(item) { }
		public Rectangle CheckMarkRect { get; private set; }
		public override void CalcViewInfo(Graphics g) { int s = Math.Min(13, Math.Min(Bounds.Width, Bounds.Height)); CheckMarkRect = new Rectangle(Bounds.X, Bounds.Y + (Bounds.Height - s) / 2, s, s); }
	}
}

namespace DevExpress.XtraEditors.Drawing
{
	using DevExpress.Utils.Drawing;
	using DevExpress.XtraEditors.ViewInfo;

	public class ControlGraphicsInfoArgs
	{
		public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) { ViewInfo = viewInfo; Cache = cache; Bounds = bounds; }
		public BaseEditViewInfo ViewInfo { get; }
		public GraphicsCache Cache { get; }
		public Rectangle Bounds { get; }
		public Graphics Graphics => Cache.Graphics;
	}

	public class BaseEditPainter
	{
		public virtual void Draw(ControlGraphicsInfoArgs info) { }
	}

	/// <summary>Draws a check box in the state of the view info's EditValue.</summary>
	public class CheckEditPainter : BaseEditPainter
	{
		public override void Draw(ControlGraphicsInfoArgs info)
		{
			var vi = (CheckEditViewInfo)info.ViewInfo;
			var r = vi.CheckMarkRect.IsEmpty ? info.Bounds : vi.CheckMarkRect;
			ControlPaint.DrawCheckBox(info.Graphics, r, vi.EditValue is bool b && b ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
		}
	}
}
