/*
 * Builds the date picker's thread-info properties by creating an AdxThreadInfoProperties and
 * initializing it with a thread type, two resource managers, the executing assembly, an image and
 * a default buy-now code.
 */
using System;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>
	/// Date Picker constants.
	/// </summary>
	internal class Consts
	{
		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties props = new AdxThreadInfoProperties();
			Type t = typeof(AdxProColThread.ProColPersonalThread25Class);
			props.Init(t, Localization.strings.ResourceManager, 
				_TalraRen.Localization.strings.ResourceManager, System.Reflection.Assembly.GetExecutingAssembly(),
				_TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
			return props;
		}
	}
}
