// Stands in for DevExpress.XtraEditors (forms, labels, panels, check, text, button, combo, picture and progress editors, message box) as Windows Forms controls.
using System;
using System.Collections.Generic;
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
	public enum ImageLocation { Default, MiddleCenter }

	interface IOwnerEdit { void PropertiesChanged(); }

	static class Look
	{
		/// <summary>Copies what an appearance sets onto the control.</summary>
		public static void Apply(Control c, AppearanceObject a)
		{
			// A control that cannot be transparent keeps its colour.
			if (a.Options.UseBackColor && !a.BackColor.IsEmpty) try { c.BackColor = a.BackColor; } catch (ArgumentException) { }
			if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) c.ForeColor = a.ForeColor;
			if (a.Font != null) c.Font = a.Font;
		}
		public static BorderStyle Border(BorderStyles s) { return s == BorderStyles.NoBorder ? BorderStyle.None : s == BorderStyles.Simple ? BorderStyle.FixedSingle : BorderStyle.Fixed3D; }
	}

	public class XtraForm : Form
	{
		public XtraForm() { Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public Image BackgroundImageStore { get { return BackgroundImage; } set { BackgroundImage = value; } }
		public ImageLayout BackgroundImageLayoutStore { get { return BackgroundImageLayout; } set { BackgroundImageLayout = value; } }
	}

	public class XtraUserControl : UserControl
	{
		public XtraUserControl() { Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public static class XtraMessageBox
	{
		/// <summary>
		/// Shows the plain Windows message box, not the skinned one DevExpress draws.
		/// </summary>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
	}

	public class LabelControl : Label
	{
		public LabelControl() { AutoSize = true; Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		/// <summary>
		/// Vertical turns auto-size off here, where DevExpress wraps the text and grows the height.
		/// </summary>
		public LabelAutoSizeMode AutoSizeMode { get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; } set { AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; } }
		public new BorderStyles BorderStyle { get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; } set { base.BorderStyle = Look.Border(value); } }
		/// <summary>
		/// Only stored: tags in the text show as written, where DevExpress renders them when this
		/// is true.
		/// </summary>
		public bool AllowHtmlString { get; set; }
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		public PanelControl() { Appearance.Changed += (s, e) => Look.Apply(this, Appearance); }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public new BorderStyles BorderStyle { get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; } set { base.BorderStyle = Look.Border(value); } }
		/// <summary>
		/// Has no effect on drawing here, unlike DevExpress skins.
		/// </summary>
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public void BeginInit() { SuspendLayout(); }
		public void EndInit() { ResumeLayout(); }
	}

	public class GroupControl : GroupBox, ISupportInitialize
	{
		public void BeginInit() { SuspendLayout(); }
		public void EndInit() { ResumeLayout(); }
	}

	public class BaseButton : Button { }

	public class SimpleButton : BaseButton { }

	/// <summary>A check box (or a radio button where its properties say so) whose EditValue is its checked state.</summary>
	public class CheckEdit : CheckBox, IOwnerEdit
	{
		public CheckEdit() { Properties = new RepositoryItemCheckEdit { OwnerEdit = this }; Properties.Appearance.Changed += (s, e) => Look.Apply(this, Properties.Appearance); }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemCheckEdit Properties { get; }
		public object EditValue { get { return Checked; } set { Checked = Convert.ToBoolean(value); } }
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
	public class TextEdit : Control, IOwnerEdit
	{
		static readonly ToolTip tips = new ToolTip();
		protected readonly TextBox box = new TextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
		internal readonly RepositoryItemTextEdit PropertiesCore;
		internal TextEdit(RepositoryItemTextEdit properties)
		{
			PropertiesCore = properties; properties.OwnerEdit = this;
			properties.Appearance.Changed += (s, e) => Look.Apply(this, properties.Appearance);
			box.TextChanged += (s, e) => OnTextChanged(e);
			box.KeyDown += (s, e) => OnKeyDown(e);
			box.KeyUp += (s, e) => OnKeyUp(e);
			box.KeyPress += (s, e) => OnKeyPress(e);
			Controls.Add(box);
			Size = new Size(100, box.PreferredHeight);
		}
		public override string Text { get { return box.Text; } set { box.Text = value; } }
		public object EditValue { get { return Text; } set { Text = value?.ToString() ?? ""; } }
		public string ToolTip { get { return tips.GetToolTip(box); } set { tips.SetToolTip(box, value); } }
		public void SelectAll() { box.SelectAll(); }
		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); box.Focus(); }
		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); PropertiesCore.RaiseEditValueChanged(this); }
		void IOwnerEdit.PropertiesChanged() { OnPropertiesChanged(); }
		protected virtual void OnPropertiesChanged() { box.ReadOnly = PropertiesCore.ReadOnly; box.BorderStyle = Look.Border(PropertiesCore.BorderStyle == BorderStyles.Default ? BorderStyles.Simple : PropertiesCore.BorderStyle); }
	}

	/// <summary>A text edit with buttons on its side; a click on one, or its shortcut key, raises ButtonClick.</summary>
	public class ButtonEdit : TextEdit
	{
		public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }
		internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties) { properties.Buttons.Changed += (s, e) => LayoutButtons(); }
		public RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)PropertiesCore;
		public event ButtonPressedEventHandler ButtonClick;
		protected virtual void OnClickButton(EditorButton button) { ButtonClick?.Invoke(this, new ButtonPressedEventArgs()); }
		protected override void OnPropertiesChanged() { base.OnPropertiesChanged(); box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.DisableTextEditor; }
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
				var btn = new Button { Tag = b, Dock = b.IsLeft ? DockStyle.Left : DockStyle.Right, Width = b.Width > 0 ? b.Width + 8 : 20, Enabled = b.Enabled, Image = b.Image, Text = b.Image != null ? "" : b.Kind == ButtonPredefines.Combo ? "v" : b.Caption == "" ? "..." : b.Caption, Cursor = Cursors.Default, TabStop = false };
				buttonTips.SetToolTip(btn, b.ToolTip);
				btn.Click += (s, e) => OnClickButton((EditorButton)((Control)s).Tag);
				Controls.Add(btn);
			}
			box.BringToFront();
		}
		static readonly ToolTip buttonTips = new ToolTip();
	}

	/// <summary>A button edit that offers the items of its properties in a drop-down list.</summary>
	public class ComboBoxEdit : ButtonEdit
	{
		int selectedIndex = -1;
		public ComboBoxEdit() : base(new RepositoryItemComboBox()) { }
		public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)PropertiesCore;
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < -1 || value >= Properties.Items.Count) throw new ArgumentOutOfRangeException(nameof(value));
				selectedIndex = value;
				Text = value < 0 ? "" : Properties.Items[value]?.ToString();
			}
		}
		public new object EditValue { get { return selectedIndex >= 0 ? Properties.Items[selectedIndex] : Text; } set { int i = Properties.Items.IndexOf(value); if (i >= 0) SelectedIndex = i; else Text = value?.ToString() ?? ""; } }
		protected override void OnClickButton(EditorButton button)
		{
			if (button.Kind != ButtonPredefines.Combo) { base.OnClickButton(button); return; }
			var menu = new ContextMenuStrip();
			for (int i = 0; i < Properties.Items.Count; i++)
			{
				int index = i;
				menu.Items.Add(Properties.Items[i]?.ToString()).Click += (s, e) => SelectedIndex = index;
			}
			menu.Show(this, new Point(0, Height));
		}
		protected override void OnTextChanged(EventArgs e)
		{
			if (selectedIndex >= 0 && Text != Properties.Items[selectedIndex]?.ToString()) selectedIndex = -1;
			base.OnTextChanged(e);
		}
	}

	/// <summary>A picture box whose EditValue is its image; its super tip shows through its tool tip controller.</summary>
	public class PictureEdit : PictureBox, IOwnerEdit
	{
		ToolTipController toolTipController;
		public PictureEdit() { Properties = new RepositoryItemPictureEdit { OwnerEdit = this }; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemPictureEdit Properties { get; }
		public object EditValue { get { return Image; } set { Image = value as Image; } }
		public object MenuManager { get; set; }
		public SuperToolTip SuperTip { get; set; }
		/// <summary>
		/// The super tip is handed over only when the controller is set, so SuperTip must be set
		/// first; DevExpress shows it in either order.
		/// </summary>
		public ToolTipController ToolTipController { get { return toolTipController; } set { toolTipController = value; value?.SetSuperTip(this, SuperTip); } }
		void IOwnerEdit.PropertiesChanged()
		{
			if (Properties.Appearance.Options.UseBackColor) try { BackColor = Properties.Appearance.BackColor; } catch (ArgumentException) { }
			BorderStyle = Look.Border(Properties.BorderStyle);
		}
	}

	public class ProgressBarControl : ProgressBar, IOwnerEdit
	{
		public ProgressBarControl() { Properties = new RepositoryItemProgressBar { OwnerEdit = this }; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItemProgressBar Properties { get; }
		public int Position { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
		public new void PerformStep() { Position += Properties.Step; }
		void IOwnerEdit.PropertiesChanged()
		{
			if (Properties.Minimum > Maximum) Maximum = Properties.Maximum;
			Minimum = Properties.Minimum; Maximum = Properties.Maximum; Step = Properties.Step;
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple }
	public enum CheckStyles { Standard, Radio }
	public enum TextEditStyles { Standard, DisableTextEditor }
	public enum ButtonPredefines { Ellipsis, Glyph, Combo }

	public class EditorButton
	{
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
		{
			// Image location, appearance, tag, super tip and transparency are dropped, where
			// DevExpress keeps them on the button.
			Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; Image = image; Shortcut = shortcut; ToolTip = toolTip;
		}
		internal ButtonPredefines Kind { get; }
		internal string Caption { get; } = "";
		internal int Width { get; } = -1;
		internal bool Enabled { get; } = true;
		internal bool Visible { get; } = true;
		internal bool IsLeft { get; }
		internal Image Image { get; }
		internal KeyShortcut Shortcut { get; }
		internal string ToolTip { get; }
	}

	public class EditorButtonCollection : System.Collections.ObjectModel.Collection<EditorButton>
	{
		internal event EventHandler Changed;
		public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
		protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
	}

	/// <summary>
	/// Carries no Button, so a handler cannot tell which button was pressed, unlike DevExpress's
	/// e.Button.
	/// </summary>
	public class ButtonPressedEventArgs : EventArgs { }

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>The settings of an editor; an editor control owns one and shows its changes, and a tree list column may name one for its cells.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		internal Control OwnerEdit;
		int init;
		bool readOnly;
		BorderStyles borderStyle;
		public string Name { get; set; }
		public event EventHandler EditValueChanged;
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; Changed(); } }
		public bool AutoHeight { get; set; } = true;
		public bool AllowFocused { get; set; } = true;
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; Changed(); } }
		public void BeginInit() { init++; }
		public void EndInit() { if (--init == 0) Changed(); }
		protected void Changed() { if (init == 0) (OwnerEdit as IOwnerEdit)?.PropertiesChanged(); }
		internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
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
		public List<object> Items { get; } = new List<object>();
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
		public ViewInfo.BaseEditViewInfo CreateViewInfo() { return new ViewInfo.CheckEditViewInfo(this); }
		public Drawing.CheckEditPainter CreatePainter() { return new Drawing.CheckEditPainter(); }
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		/// <summary>
		/// Only stored: no context menu appears, where DevExpress offers one when this is true.
		/// </summary>
		public bool ShowMenu { get; set; } = true;
		public DefaultBoolean ShowZoomSubMenu { get; set; }
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
		int minimum, maximum = 100, step = 10;
		public int Minimum { get { return minimum; } set { minimum = value; Changed(); } }
		public int Maximum { get { return maximum; } set { maximum = value; Changed(); } }
		public int Step { get { return step; } set { step = value; Changed(); } }
		/// <summary>
		/// Only stored: no percentage text is drawn, where DevExpress shows one when this is true.
		/// </summary>
		public bool PercentView { get; set; }
	}

	public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
	{
		public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
		/// <summary>Creates and adds the settings of the editor named.</summary>
		public RepositoryItem Add(string editorName)
		{
			// Only CheckEdit is known here and any other name throws, where DevExpress creates the
			// editor registered under that name.
			if (editorName != "CheckEdit") throw new ArgumentException("Unknown editor " + editorName);
			var item = new RepositoryItemCheckEdit();
			Add(item);
			return item;
		}
	}
}

namespace DevExpress.XtraEditors.ViewInfo
{
	public class BaseEditViewInfo
	{
		internal BaseEditViewInfo(RepositoryItem item) { }
		public object EditValue { get; set; }
		public Rectangle Bounds { get; set; }
	}

	public class CheckEditViewInfo : BaseEditViewInfo
	{
		internal CheckEditViewInfo(RepositoryItem item) : base(item) { }
		internal Rectangle CheckMarkRect;
		public void CalcViewInfo(Graphics g) { int s = Math.Min(13, Math.Min(Bounds.Width, Bounds.Height)); CheckMarkRect = new Rectangle(Bounds.X, Bounds.Y + (Bounds.Height - s) / 2, s, s); }
	}
}

namespace DevExpress.XtraEditors.Drawing
{
	using DevExpress.Utils.Drawing;
	using DevExpress.XtraEditors.ViewInfo;

	public class ControlGraphicsInfoArgs
	{
		public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) { ViewInfo = viewInfo; Cache = cache; Bounds = bounds; }
		internal BaseEditViewInfo ViewInfo { get; }
		public GraphicsCache Cache { get; }
		internal Rectangle Bounds { get; }
	}

	/// <summary>Draws a check box in the state of the view info's EditValue.</summary>
	public class CheckEditPainter
	{
		public void Draw(ControlGraphicsInfoArgs info)
		{
			var vi = (CheckEditViewInfo)info.ViewInfo;
			var r = vi.CheckMarkRect.IsEmpty ? info.Bounds : vi.CheckMarkRect;
			ControlPaint.DrawCheckBox(info.Cache.Graphics, r, vi.EditValue is bool b && b ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
		}
	}
}
