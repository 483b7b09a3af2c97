/*
 * Holds shared static settings for the leading-zeros feature: comparison limits, the highlight
 * colors for applied and changed cells, and the separator strings. GetThreadInfoProperties builds
 * a new info object on every call. It initializes that object with the thread type, this
 * assembly's and the shared library's resource managers, the executing assembly and an image.
 */
using System;
using System.Drawing;
using ObroVik.LeadingZeros.Localization;
using ObroVik.AddIns.Common;
using System.Reflection;
using _TalraRen;
namespace ObroVik.LeadingZeros {
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Consts {
		internal static int maxNumberDifferentChars = 1;
		internal static int minLenComparerString = 1;
		internal static Color colorOfAppliedCell = Color.FromArgb(69, 130, 191);
		internal static Color colorOfChangedCell = Color.Red;

		internal static string Space = " ";
		internal static string Linebreak = "Line Break";
		internal static string Comma = ",";
		internal static string Semicolon = ";";

		public static AdxThreadInfoProperties GetThreadInfoProperties(){
			AdxThreadInfoProperties info = new AdxThreadInfoProperties();
			Type type = typeof(AdxProColThread.ProColPersonalThread25Class);
			info.Init(type, strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager,
				Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, IxnenexAddinBuyNowUrlCode.None);
			return info;
		}
	}
}
