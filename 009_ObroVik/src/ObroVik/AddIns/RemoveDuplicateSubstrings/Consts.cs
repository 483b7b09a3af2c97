namespace ObroVik.AddIns.RemoveDuplicateSubstrings
{
	using System;
	using System.Reflection;
	using ObroVik.AddIns.Common;

	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class Consts
	{
		/// <summary>
		/// The properties of the licence and thread-info checks for this tool; a new instance on every call.
		/// </summary>
		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class),
							Localization.strings.ResourceManager,
							_TalraRen.Localization.strings.ResourceManager,
							Assembly.GetExecutingAssembly(),
							_TalraRen.AddinImages.xl_suite,
							default(IxnenexAddinBuyNowUrlCode));
			return properties;
		}
	}
}
