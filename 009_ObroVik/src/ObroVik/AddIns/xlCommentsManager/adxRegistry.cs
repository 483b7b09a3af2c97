/*
 * Exposes two boolean flags stored under AddinManager.OptionsKey; each get reads the registry with
 * true as the default, and each set writes the value immediately.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.xlCommentsManager;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlCommentsManager
{
	[ComVisible (false)]
	public class adxRegistry
	{
        public Boolean chFirstStart
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); }
        }
        // -----------------------------------------------------
        public Boolean FirstStart
		{
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
		}
    }
}
