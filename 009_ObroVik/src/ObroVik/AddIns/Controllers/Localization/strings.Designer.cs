namespace ObroVik.AddIns.Controllers
{
	using System.Globalization;
	using System.Resources;

	/// <summary>Texts of strings.resx.</summary>
	internal class strings
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("ObroVik.AddIns.Controllers.strings", typeof(strings).Assembly)); }
		}

		internal static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

		internal static string ButtonSelectRangeTooltip { get { return ResourceManager.GetString("ButtonSelectRangeTooltip", resourceCulture); } }

		internal static string ButtonExpandRangeTooltip { get { return ResourceManager.GetString("ButtonExpandRangeTooltip", resourceCulture); } }
	}
}
