// Stand-in for the add-in framework's ribbon controls (ObroVik.MSO): tabs, groups, boxes, buttons,
// split buttons, menus, check boxes, galleries, labels, separators, edit boxes, drop-downs. They
// hold their properties and their Controls; a host walks them and calls DoAction to click one.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace ObroVik.MSO
{
	public interface IRibbonControl
	{
		string Id { get; }
		string Tag { get; }
		object Context { get; }
	}

	public interface IRibbonUI
	{
		void Invalidate();
		void InvalidateControl(string controlId);
	}

	public interface IADXRibbonComponent { bool Enabled { get; set; } }

	public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
	public delegate void ADXRibbonOnActionChange_EventHandler(object sender, IRibbonControl Control, string text);
	public delegate void ADXRibbonOnActionSelected_EventHandler(object sender, IRibbonControl Control, string selectedId, int selectedIndex);
	public delegate void ADXRibbonPropertyChanging_EventHandler(object sender, ADXRibbonPropertyChangingEventArgs e);
	public delegate void ADXRibbonCreateMenu_EventHandler(object sender, ADXRibbonCreateMenuEventArgs e);

	public class ADXRibbonControlCollection : Collection<ADXRibbonCustomControl>
	{
		readonly ADXRibbonCustomControl owner;
		public ADXRibbonControlCollection(ADXRibbonCustomControl owner) { this.owner = owner; }
		protected override void InsertItem(int index, ADXRibbonCustomControl item) { item.Parent = owner; base.InsertItem(index, item); }
	}

	/// <summary>Base of every ribbon control.</summary>
	public class ADXRibbonCustomControl : Component, IRibbonControl, IADXRibbonComponent
	{
		ADXRibbonControlCollection controls;
		bool visible = true, enabled = true, pressed;
		string caption;

		public ADXRibbonCustomControl() { }
		public ADXRibbonCustomControl(IContainer container) { container?.Add(this); }

		public string Id { get; set; }
		public bool Shared { get; set; }
		public int Image { get; set; } = -1;
		public string IdMso { get; set; }
		public string Tag { get; set; } = string.Empty;
		public object Context { get; set; }
		public ADXRibbonCustomControl Parent { get; internal set; }
		public ADXRibbons Ribbons { get; set; }
		public string KeyTip { get; set; }
		public string ScreenTip { get; set; }
		public string SuperTip { get; set; }
		public string Description { get; set; }
		public object Glyph { get; set; }
		public int ImageIndex { get; set; } = -1;
		public object ImageList { get; set; }
		public Color ImageTransparentColor { get; set; }
		public string ImageMso { get; set; }
		public ADXRibbonXControlSize Size { get; set; }
		public string SizeString { get; set; }
		public bool ShowCaption { get; set; } = true;
		public string Caption { get { return caption; } set { caption = Changing(ADXRibbonControlPropertyType.Caption, value); } }
		public bool Visible { get { return visible; } set { visible = Changing(ADXRibbonControlPropertyType.Visible, value); } }
		public bool Enabled { get { return enabled; } set { enabled = Changing(ADXRibbonControlPropertyType.Enabled, value); } }
		public bool Pressed { get { return pressed; } set { pressed = Changing(ADXRibbonControlPropertyType.Pressed, value); } }
		public string Text { get; set; }
		public ADXRibbonControlCollection Controls { get { return controls ?? (controls = new ADXRibbonControlCollection(this)); } }

		/// <summary>Raised before a property changes; the handler may change the value.</summary>
		public event ADXRibbonPropertyChanging_EventHandler PropertyChanging;
		public event ADXRibbonOnAction_EventHandler OnClick;

		T Changing<T>(ADXRibbonControlPropertyType type, T value)
		{
			if (PropertyChanging == null) return value;
			var e = new ADXRibbonPropertyChangingEventArgs(this, type, value);
			PropertyChanging(this, e);
			return (T)e.Value;
		}

		/// <summary>The host's click on an enabled control: toggles a toggle control, opens a menu (OnCreate), then raises OnClick.</summary>
		public bool DoAction()
		{
			if (!Enabled) return false;
			if (this is ADXRibbonCheckBox || (this as ADXRibbonButton)?.ToggleButton == true) Pressed = !Pressed;
			// An exception of the handler goes to the add-in module's OnError, as the framework does.
			try { (this as ADXRibbonMenu)?.DoCreate(); OnClick?.Invoke(this, this, Pressed); }
			catch (Exception ex) { if (ADXAddinModule.CurrentInstance == null || !ADXAddinModule.CurrentInstance.RaiseError(ex)) throw; }
			return true;
		}
	}

	/// <summary>An item of a drop-down, combo box or gallery.</summary>
	public class ADXRibbonItem : ADXRibbonCustomControl { public ADXRibbonItem() { } public ADXRibbonItem(IContainer c) : base(c) { } }

	public class ADXRibbonTab : ADXRibbonCustomControl { public ADXRibbonTab() { } public ADXRibbonTab(IContainer c) : base(c) { } }
	public class ADXRibbonGroup : ADXRibbonCustomControl
	{
		public ADXRibbonGroup() { } public ADXRibbonGroup(IContainer c) : base(c) { }
		public ADXRibbonXItemSize ItemSize { get; set; }
		public bool CenterVertically { get; set; }
	}
	public class ADXRibbonBox : ADXRibbonCustomControl
	{
		public ADXRibbonBox() { } public ADXRibbonBox(IContainer c) : base(c) { }
		public ADXRibbonXBoxStyle BoxStyle { get; set; }
	}
	public class ADXRibbonButton : ADXRibbonCustomControl
	{
		public ADXRibbonButton() { } public ADXRibbonButton(IContainer c) : base(c) { }
		public bool ToggleButton { get; set; }
	}
	public class ADXRibbonSplitButton : ADXRibbonButton { public ADXRibbonSplitButton() { } public ADXRibbonSplitButton(IContainer c) : base(c) { } }
	public class ADXRibbonMenu : ADXRibbonCustomControl
	{
		public ADXRibbonMenu() { } public ADXRibbonMenu(IContainer c) : base(c) { }
		public ADXRibbonXItemSize ItemSize { get; set; }
		/// <summary>Raised when a dynamic menu is opened.</summary>
		public event ADXRibbonCreateMenu_EventHandler OnCreate;
		public void DoCreate() { OnCreate?.Invoke(this, new ADXRibbonCreateMenuEventArgs(this)); }
	}
	public class ADXRibbonCheckBox : ADXRibbonCustomControl { public ADXRibbonCheckBox() { } public ADXRibbonCheckBox(IContainer c) : base(c) { } }
	public class ADXRibbonLabel : ADXRibbonCustomControl { public ADXRibbonLabel() { } public ADXRibbonLabel(IContainer c) : base(c) { } }
	public class ADXRibbonSeparator : ADXRibbonCustomControl { public ADXRibbonSeparator() { } public ADXRibbonSeparator(IContainer c) : base(c) { } }
	public class ADXRibbonMenuSeparator : ADXRibbonCustomControl { public ADXRibbonMenuSeparator() { } public ADXRibbonMenuSeparator(IContainer c) : base(c) { } }
	public class ADXRibbonGallery : ADXRibbonCustomControl { public ADXRibbonGallery() { } public ADXRibbonGallery(IContainer c) : base(c) { } }
	public class ADXRibbonEditBox : ADXRibbonCustomControl
	{
		public ADXRibbonEditBox() { } public ADXRibbonEditBox(IContainer c) : base(c) { }
		public int MaxLength { get; set; }
		public event ADXRibbonOnActionChange_EventHandler OnChange;
		public void DoChange(string text) { Text = text; OnChange?.Invoke(this, this, text); }
	}
	public class ADXRibbonComboBox : ADXRibbonEditBox
	{
		public ADXRibbonComboBox() { } public ADXRibbonComboBox(IContainer c) : base(c) { }
		public ADXRibbonControlCollection Items { get { return Controls; } }
	}
	public class ADXRibbonDropDown : ADXRibbonCustomControl
	{
		public ADXRibbonDropDown() { } public ADXRibbonDropDown(IContainer c) : base(c) { }
		public int SelectedItemIndex { get; set; }
		public string SelectedItemId { get; set; }
		public event ADXRibbonOnActionSelected_EventHandler OnAction;
		public void DoSelect(int index)
		{
			SelectedItemIndex = index;
			SelectedItemId = index >= 0 && index < Items.Count ? Items[index].Id : null;
			OnAction?.Invoke(this, this, SelectedItemId, index);
		}
		public ADXRibbonControlCollection Items { get { return Controls; } }
	}
	public class ADXRibbonContextMenu : ADXRibbonCustomControl
	{
		public ADXRibbonContextMenu() { } public ADXRibbonContextMenu(IContainer c) : base(c) { }
		public System.Collections.Specialized.StringCollection ContextMenuNames { get; } = new System.Collections.Specialized.StringCollection();
	}
	public delegate void ADXRibbonCommand_EventHandler(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e);
	/// <summary>Repurposes a built-in command; OnAction may cancel it.</summary>
	public class ADXRibbonCommand : ADXRibbonCustomControl
	{
		public ADXRibbonCommand() { } public ADXRibbonCommand(IContainer c) : base(c) { }
		public event ADXRibbonCommand_EventHandler OnAction;
		/// <summary>The host runs the command; true when the built-in action should still run.</summary>
		public bool DoCommand() { var e = new ADXCancelEventArgs(); OnAction?.Invoke(this, this, Pressed, e); return !e.Cancel; }
	}

	public class ADXRibbonPropertyChangingEventArgs : EventArgs
	{
		public ADXRibbonPropertyChangingEventArgs(IRibbonControl control, ADXRibbonControlPropertyType type, object value) { Control = control; PropertyType = type; Value = value; }
		public IRibbonControl Control { get; }
		public ADXRibbonControlPropertyType PropertyType { get; }
		public object Value { get; set; }
	}

	public class ADXRibbonCreateMenuEventArgs : EventArgs
	{
		public ADXRibbonCreateMenuEventArgs(ADXRibbonMenu menu) { Menu = menu; }
		public ADXRibbonMenu Menu { get; }
	}
}
