using System;
using System.Reflection;
using ObroVik.AddIns.Common;
using ObroVik.TextToDatetime.Localization;

namespace ObroVik.TextToDatetime {
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Consts {
		/// <summary>
		/// The licence check's thread info: the tool's strings first, the suite's strings and picture second.
		/// </summary>
		public static AdxThreadInfoProperties GetThreadInfoProperties() {
			AdxThreadInfoProperties info = new AdxThreadInfoProperties();
			Type type = typeof(AdxProColThread.ProColPersonalThread25Class);
			info.Init(type, strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager,
				Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.None);
			return info;
		}
	}
}
