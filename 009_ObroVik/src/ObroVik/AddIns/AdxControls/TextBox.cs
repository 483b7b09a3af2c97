using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	internal static class ErrorModes
	{
		/// <summary>True for the modes that mark the text as wrong.</summary>
		internal static bool IsError(TextBoxErrorMode mode)
		{
			// Any mode not listed here counts as an error, so a mode missing from this list marks
			// the text wrong.
			switch (mode)
			{
				case TextBoxErrorMode.None: case TextBoxErrorMode.Default: case TextBoxErrorMode.DefaultErrorMode: case TextBoxErrorMode.NoError:
				case TextBoxErrorMode.Valid: case TextBoxErrorMode.Ok: case TextBoxErrorMode.ReadOnly: case TextBoxErrorMode.Black:
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// The light red background that the error modes show, shared by TextBox and ComboBox.
		/// </summary>
		internal static readonly Color ErrorBackColor = Color.FromArgb(255, 228, 228);
	}

	/// <summary>
	/// Text box of the suite. ErrorMode marks wrong text (a light red background); with
	/// AutoResetErrorMode the mark goes as soon as the text changes. TextChanging can refuse a change
	/// typed by the user; AllowOnlyNumbers refuses anything but digits and a decimal separator.
	/// </summary>
	public class TextBox : System.Windows.Forms.TextBox
	{
		private TextBoxErrorMode errorMode;
		/// <summary>
		/// This is the color that comes back when the error mark goes. It follows every BackColor
		/// set from outside.
		/// </summary>
		private Color normalBackColor = SystemColors.Window;
		/// <summary>
		/// This is true only while ErrorMode sets the color, so OnBackColorChanged never takes the
		/// error color as the normal one.
		/// </summary>
		private bool settingErrorColor;
		private string lastText = string.Empty;

		public bool AllowOnlyNumbers { get; set; }
		public bool AutoResetErrorMode { get; set; }
		public bool AutoScroll { get; set; }
		public string NullValue { get; set; }
		public string Placeholder { get; set; }
		public bool ShowButtonsOnlyFocused { get; set; }
		public bool UseDefaultStyle { get; set; }
		public List<Button> Buttons { get; } = new List<Button>();
		public event TextChangingEventHandler TextChanging;

		public System.Windows.Forms.TextBox InnerTextBox
		{
			get { return this; }
		}

		public TextBoxErrorMode ErrorMode
		{
			get { return errorMode; }
			set
			{
				errorMode = value;
				settingErrorColor = true;
				BackColor = ErrorModes.IsError(value) ? ErrorModes.ErrorBackColor : normalBackColor;
				settingErrorColor = false;
			}
		}

		public bool IsError
		{
			get { return ErrorModes.IsError(errorMode); }
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// A color a caller sets becomes the normal color, even while the error mark shows.
			if (!settingErrorColor)
				normalBackColor = BackColor;
			base.OnBackColorChanged(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Control characters such as Backspace and Ctrl+C always pass. Besides digits, only
			// '-' and the current culture's decimal separator pass. Text set in code is not
			// checked.
			if (AllowOnlyNumbers && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
				&& e.KeyChar.ToString() != CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator && e.KeyChar != '-')
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// The Text != lastText test keeps the restore below from raising TextChanging again,
			// because setting Text re-enters this method.
			if (TextChanging != null && Text != lastText)
			{
				TextChangingEventArgs args = new TextChangingEventArgs(Text);
				TextChanging(this, args);
				if (args.Cancel)
				{
					// This re-enters OnTextChanged, which stores lastText and raises TextChanged
					// for the restored text. The return keeps the refused text from raising it.
					Text = lastText;
					return;
				}
			}
			lastText = Text;
			// Any change clears the mark, including a change made in code.
			if (AutoResetErrorMode && IsError)
				ErrorMode = TextBoxErrorMode.None;
			base.OnTextChanged(e);
		}

		public void SetTooltip(string text)
		{
			Utils.SetTooltip(this, text);
		}
	}

	public class RichTextBox : System.Windows.Forms.RichTextBox { }

	/// <summary>The edit part of a ComboBox as the callers reach it.</summary>
	public class ComboBoxTextBox
	{
		private readonly ComboBox owner;
		internal ComboBoxTextBox(ComboBox owner) { this.owner = owner; }

		public int SelectionStart { get { return owner.SelectionStart; } set { owner.SelectionStart = value; } }
		public int SelectionLength { get { return owner.SelectionLength; } set { owner.SelectionLength = value; } }
		public bool AcceptsReturn { get; set; }
		public bool Focused { get { return owner.Focused; } }

		/// <summary>A read-only edit part takes no typing: the user picks from the list, the program sets its text.</summary>
		public bool ReadOnly { get; set; }
	}

	/// <summary>Combo box of the suite, with the error marking and text rules of the TextBox.</summary>
	public partial class ComboBox : System.Windows.Forms.ComboBox
	{
		private TextBoxErrorMode errorMode;
		private Color normalBackColor = SystemColors.Window;
		private bool settingErrorColor;
		private string lastText = string.Empty;
		private ComboBoxTextBox innerTextBox;

		public bool AllowOnlyNumbers { get; set; }
		public bool AllowPopupWhenTextChanged { get; set; }
		public bool AutoResetErrorMode { get; set; }
		public int DescriptionWidthPercent { get; set; }
		public bool IsDropDown { get; set; }
		public bool IsSymbolsTyping { get; set; }
		/// <summary>
		/// MaxDropDownItems takes only 1 to 100, so the value is clamped first: 0 becomes 1 and 500
		/// becomes 100.
		/// </summary>
		public int MaxPopupItemsCount { get { return MaxDropDownItems; } set { MaxDropDownItems = Math.Max(1, Math.Min(100, value)); } }
		public char PasswordChar { get; set; }
		public string Placeholder { get; set; }
		public bool ShowDescription { get; set; }
		public bool ShowDropButton { get; set; }
		public bool ShowImages { get; set; }
		public bool UseDefaultStyle { get; set; }
		/// <summary>Set while the owner changes the text itself: the text the combo restores stays as it was.</summary>
		public bool DontChangeOldTextToRestore { get; set; }
		public bool IsPopupOpened { get { return DroppedDown; } }
		private ButtonsCollection buttons;
		/// <summary>Buttons shown at the right end of the box.</summary>
		public ButtonsCollection Buttons { get { return buttons ?? (buttons = new ButtonsCollection(this)); } }
		public event FitlerItemsEventHandler FilterItem;
		public event GetImageEventHandler GetImage;
		public event TextChangingEventHandler TextChanging;
		public event EventHandler ValueChanged;

		/// <summary>
		/// This is the caller's list. base.Items is brought in line with it by SyncItems, not on
		/// every change.
		/// </summary>
		private List<object> items = new List<object>();

		/// <summary>The list items; the drop-down shows them from the next time it opens or an item is selected.</summary>
		public new List<object> Items
		{
			get { return items; }
			set
			{
				items = value ?? new List<object>();
				SyncItems();
			}
		}

		public new int SelectedIndex
		{
			// The lists are synced first so the index refers to the current items.
			get { SyncItems(); return base.SelectedIndex; }
			set { SyncItems(); base.SelectedIndex = value; }
		}

		public new object SelectedItem
		{
			get { SyncItems(); return base.SelectedItem; }
			set { SyncItems(); base.SelectedItem = value; }
		}

		private void SyncItems()
		{
			// Items are compared one by one with Equals. The base list is rebuilt only when the
			// count or an item differs.
			bool same = base.Items.Count == items.Count;
			for (int i = 0; same && i < items.Count; i++)
				same = Equals(base.Items[i], items[i]);
			if (same)
				return;
			// The typed text is saved across the rebuild and put back, except in DropDownList,
			// where the text can only be an item's.
			string text = Text;
			BeginUpdate();
			base.Items.Clear();
			base.Items.AddRange(items.ToArray());
			EndUpdate();
			if (DropDownStyle != ComboBoxStyle.DropDownList)
				Text = text;
		}

		public ComboBoxTextBox InnerTextBox
		{
			get { return innerTextBox ?? (innerTextBox = new ComboBoxTextBox(this)); }
		}

		/// <summary>The characters of the text, each once, in the order typed (the symbols-typing mode).</summary>
		public List<string> Symbols
		{
			get
			{
				List<string> list = new List<string>();
				// Each character appears once, in order of first appearance: "abca" gives a, b, c.
				foreach (char c in Text)
					if (!list.Contains(c.ToString()))
						list.Add(c.ToString());
				return list;
			}
		}

		public object Value
		{
			get { return SelectedItem ?? Text; }
			set
			{
				// A value that is in the list gets selected. Anything else becomes the text, and
				// null becomes the empty string.
				if (value != null && items.Contains(value))
					SelectedItem = value;
				else
					Text = value == null ? string.Empty : value.ToString();
			}
		}

		public TextBoxErrorMode ErrorMode
		{
			get { return errorMode; }
			set
			{
				errorMode = value;
				settingErrorColor = true;
				BackColor = ErrorModes.IsError(value) ? ErrorModes.ErrorBackColor : normalBackColor;
				settingErrorColor = false;
			}
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			if (!settingErrorColor)
				normalBackColor = BackColor;
			base.OnBackColorChanged(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// && binds before ||, so with ReadOnly every key is refused, control characters too.
			// The numbers mode lets only digits and control characters through, with no separator
			// or minus sign.
			if (AllowOnlyNumbers && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) || InnerTextBox.ReadOnly)
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Delete raises no KeyPress, so a read-only edit part blocks it here.
			if (InnerTextBox.ReadOnly && e.KeyCode == Keys.Delete)
				e.Handled = true;
			base.OnKeyDown(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (TextChanging != null && Text != lastText)
			{
				TextChangingEventArgs args = new TextChangingEventArgs(Text);
				TextChanging(this, args);
				if (args.Cancel)
				{
					Text = lastText;
					return;
				}
			}
			lastText = Text;
			if (AutoResetErrorMode && ErrorModes.IsError(errorMode))
				ErrorMode = TextBoxErrorMode.None;
			base.OnTextChanged(e);
			// This is raised after TextChanged. A refused change raises it only for the restored
			// text.
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		protected override void OnDropDown(EventArgs e)
		{
			// Filtering starts from the full list. Items removed last time come back, because
			// base.Items then differs from items.
			SyncItems();
			if (FilterItem != null)
			{
				// The loop runs over items, not base.Items, so the removals below do not disturb
				// it.
				foreach (object item in items)
				{
					FitlerItemEventArgs args = new FitlerItemEventArgs(item) { SearchText = Text };
					FilterItem(this, args);
					if (!args.Accept)
						base.Items.Remove(item);
				}
			}
			base.OnDropDown(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			if (e.Index < 0)
				return;
			e.DrawBackground();
			int x = e.Bounds.X;
			if (ShowImages && GetImage != null)
			{
				GetImageEventArgs args = new GetImageEventArgs(base.Items[e.Index], e.Index);
				GetImage(this, args);
				if (args.Image != null)
				{
					// The image is drawn square at the row height, and the text is moved past it:
					// a 16-pixel row puts the text 18 pixels to the right.
					e.Graphics.DrawImage(args.Image, x, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
					x += e.Bounds.Height + 2;
				}
			}
			TextRenderer.DrawText(e.Graphics, GetItemText(base.Items[e.Index]), e.Font, new Point(x, e.Bounds.Y), e.ForeColor);
		}

		public void SetTooltip(string text)
		{
			Utils.SetTooltip(this, text);
		}
	}

	/// <summary>Number box with up/down buttons; ValueChanging can refuse a new value.</summary>
	public class Spinner : NumericUpDown
	{
		public bool SelectAllOnFocus { get; set; }
		public bool UseDefaultStyle { get; set; }
		public event ValueChangingEventHandler ValueChanging;
		/// <summary>The up-down box that takes the keys.</summary>
		public NumericUpDown InnerSpinner { get { return this; } }

		public Spinner()
		{
			// The full decimal range means nothing is clamped until a caller narrows it.
			Maximum = decimal.MaxValue;
			Minimum = decimal.MinValue;
		}

		public bool AllowDecimalValues
		{
			get { return DecimalPlaces > 0; }
			set { DecimalPlaces = value ? 2 : 0; }
		}

		public int SelectionStart
		{
			get
			{
				// The caret lives in the inner TextBox child. The result is 0 when there is none.
				foreach (Control c in Controls)
					if (c is System.Windows.Forms.TextBox)
						return ((System.Windows.Forms.TextBox)c).SelectionStart;
				return 0;
			}
		}

		public new decimal Value
		{
			get { return base.Value; }
			set
			{
				// An equal value raises no ValueChanging.
				if (value == base.Value)
					return;
				ValueChangingEventArgs e = new ValueChangingEventArgs(base.Value, value);
				if (ValueChanging != null)
					ValueChanging(this, e);
				if (!e.Cancel)
					base.Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(e.NewValue)));
			}
		}

		public override void UpButton()
		{
			// The comparison comes before the addition, because Value + Increment can overflow
			// near decimal.MaxValue. With Maximum 10 and Increment 3, 8 goes to 10. The change
			// goes through Value, so ValueChanging can refuse it.
			Value = Value > Maximum - Increment ? Maximum : Value + Increment;
		}

		public override void DownButton()
		{
			// The same holds at the lower end: with Minimum 0 and Increment 3, 2 goes to 0.
			Value = Value < Minimum + Increment ? Minimum : Value - Increment;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (SelectAllOnFocus)
				Select(0, Text.Length);
		}
	}

	/// <summary>
	/// This keeps the owner's child controls in step: adding docks a control at the right and adds
	/// it to the owner, and removing takes it out.
	/// </summary>
	public class ButtonsCollection : System.Collections.ObjectModel.Collection<Control>
	{
		private readonly Control owner;
		internal ButtonsCollection(Control owner) { this.owner = owner; }

		protected override void InsertItem(int index, Control item)
		{
			base.InsertItem(index, item);
			item.Dock = DockStyle.Right;
			owner.Controls.Add(item);
		}

		protected override void RemoveItem(int index)
		{
			// The control is removed from the owner before the collection, while this[index] still
			// refers to it.
			owner.Controls.Remove(this[index]);
			base.RemoveItem(index);
		}
	}
}
