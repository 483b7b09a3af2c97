// Stand-in for the add-in framework's command bars, context menus, keyboard shortcuts and their
// controls (ObroVik.MSO). They hold their properties and raise Click / Change / Action when the host calls them.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace ObroVik.MSO
{
	public delegate void ADXClick_EventHandler(object sender);
	public delegate void ADXChange_EventHandler(object sender);
	public delegate void ADXAction_EventHandler(object sender);

	public class ADXCommandBarControl : Component
	{
		ADXCommandBarControlCollection controls;
		public ADXCommandBarControl() { }
		public ADXCommandBarControl(IContainer container) { container?.Add(this); }
		public string Caption { get; set; }
		public int UpdateCounter { get; set; }
		public int AfterID { get; set; }
		public string Tag { get; set; }
		public string DescriptionText { get; set; }
		public string TooltipText { get; set; }
		public int Id { get; set; } = 1;
		public string ControlTag { get; set; }
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public bool BeginGroup { get; set; }
		public bool Temporary { get; set; }
		public int Before { get; set; }
		public int Image { get; set; } = -1;
		public object ImageList { get; set; }
		public Color ImageTransparentColor { get; set; }
		public object Glyph { get; set; }
		public ADXMsoButtonStyle Style { get; set; }
		public ADXMsoButtonState State { get; set; }
		public ADXCommandBarControlCollection Controls { get { return controls ?? (controls = new ADXCommandBarControlCollection()); } }
	}

	public class ADXCommandBarControlCollection : Collection<ADXCommandBarControl> { }

	public class ADXCommandBarButton : ADXCommandBarControl
	{
		public ADXCommandBarButton() { }
		public ADXCommandBarButton(IContainer container) : base(container) { }
		public event ADXClick_EventHandler Click;
		/// <summary>The host's click.</summary>
		public void DoClick() { if (Enabled) Click?.Invoke(this); }
	}

	public class ADXCommandBarPopup : ADXCommandBarControl
	{
		public ADXCommandBarPopup() { }
		public ADXCommandBarPopup(IContainer container) : base(container) { }
	}

	public class ADXCommandBarEdit : ADXCommandBarControl
	{
		public ADXCommandBarEdit() { }
		public ADXCommandBarEdit(IContainer container) : base(container) { }
		public string Text { get; set; }
		public int Width { get; set; }
		public event ADXChange_EventHandler Change;
		public void DoChange(string text) { Text = text; Change?.Invoke(this); }
	}

	public class ADXCommandBarComboBox : ADXCommandBarEdit
	{
		public ADXCommandBarComboBox() { }
		public ADXCommandBarComboBox(IContainer container) : base(container) { }
		public System.Collections.Specialized.StringCollection Items { get; } = new System.Collections.Specialized.StringCollection();
		public new ADXMsoComboStyle Style { get; set; }
	}

	public class ADXCommandBarDropDownList : ADXCommandBarComboBox
	{
		public ADXCommandBarDropDownList() { }
		public ADXCommandBarDropDownList(IContainer container) : base(container) { }
	}

	public class ADXCommandBar : Component
	{
		ADXCommandBarControlCollection controls;
		public ADXCommandBar() { }
		public ADXCommandBar(IContainer container) { container?.Add(this); }
		public string CommandBarName { get; set; }
		public int UpdateCounter { get; set; }
		public ADXOfficeHostApp SupportedApp { get; set; }
		public bool UseForRibbon { get; set; }
		public string CommandBarTag { get; set; }
		public bool Temporary { get; set; }
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public ADXOfficeHostApp SupportedApps { get; set; }
		public ADXCommandBarControlCollection Controls { get { return controls ?? (controls = new ADXCommandBarControlCollection()); } }
	}

	public class ADXMainMenu : ADXCommandBar
	{
		public ADXMainMenu() { }
		public ADXMainMenu(IContainer container) : base(container) { }
	}

	public class ADXContextMenu : ADXCommandBar
	{
		public ADXContextMenu() { }
		public ADXContextMenu(IContainer container) : base(container) { }
	}

	public class ADXKeyboardShortcut : Component
	{
		public ADXKeyboardShortcut() { }
		public ADXKeyboardShortcut(IContainer container) { container?.Add(this); }
		public string ShortcutText { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }
		public bool Enabled { get; set; } = true;
		public event ADXAction_EventHandler Action;
		/// <summary>The host's key press.</summary>
		public void DoAction() { if (Enabled) Action?.Invoke(this); }
	}
}
