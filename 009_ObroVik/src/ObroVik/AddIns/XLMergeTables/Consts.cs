using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLMergeTables
{
	[ComVisible(false)]
	internal static class Consts
	{
		/// <summary>The batch settings file, next to the add-in.</summary>
		internal const string SettingsFileName = "MergeTablesSettings.xml";

		/// <summary>
		/// Builds new licence-check properties on each call. The buy-now code is left at the enum's
		/// default, unlike the card view's check.
		/// </summary>
		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
			return properties;
		}
	}
}
