using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlSplitTableWizard
{
	[ComVisible(false)]
	internal static class Consts
	{
		/// <summary>The licence properties the wizard's check reads: the suite's key, this tool's texts.</summary>
		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
			return properties;
		}
	}

	/// <summary>The columns of the wizard's scenario list.</summary>
	internal static class Constants
	{
		internal static class eColumnIndex
		{
			internal enum colEnum { colScenarioName }
		}
	}
}
