// Stands in for DevExpress.LookAndFeel, DevExpress.Skins and the skin assemblies (DevExpress.UserSkins): a skin is a name the code sets and reads back.
using System;
using System.ComponentModel;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
	public class UserLookAndFeel
	{
		string skinName = "DevExpress Style";
		internal UserLookAndFeel() { }
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
		public event EventHandler StyleChanged;
		public bool UseDefaultLookAndFeel { get; set; } = true;
		public string SkinName
		{
			get { return UseDefaultLookAndFeel && this != Default ? Default.SkinName : skinName; }
			set { if (skinName == value) return; skinName = value; StyleChanged?.Invoke(this, EventArgs.Empty); }
		}
		public void SetSkinStyle(string name) { SkinName = name; }
	}

	/// <summary>Sets the skin of every control that keeps to the default look.</summary>
	public class DefaultLookAndFeel : Component
	{
		public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
		public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
	}
}

namespace DevExpress.Skins
{
	public class Skin
	{
		internal Skin(string name) { Name = name; }
		internal string Name { get; }
	}

	public class SkinManager
	{
		public static SkinManager Default { get; } = new SkinManager();
		public void RegisterAssembly(Assembly assembly) { }
	}

	public static class CommonSkins
	{
		public static Skin GetSkin(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { return new Skin(lookAndFeel.SkinName); }
	}
}

namespace DevExpress.UserSkins
{
	public class ABSkin2015 { }
	public class IxnenexSP { }
}
