namespace AddIns.Templates.Properties
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// The templates' own pictures, looked up by name (a wizard's background is "{skin}_wizard_big_bg").
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("AddIns.Templates.Properties.Resources", typeof(Resources).Assembly)); }
		}

		internal static CultureInfo Culture { get; set; }
	}
}
