using System;
using System.Windows.Forms;

namespace _TalraRen.AutoBackupTool
{
    /// <summary>
    /// Every property reads and writes its own named value under AddinManager.OptionsKey, so
    /// renaming a value name orphans what users already saved and brings back the default.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class adxRegistry
    {
        /// <summary>
        /// Returns the value of Number to back up from the Registry
        /// </summary>
        public int spinEdit1Value
        {
            get
            {
                // A missing value yields 1, so a fresh install backs up one item until the user
                // changes the spin edit; no range check is made on read or write.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "spinEdit1Value", 1);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "spinEdit1Value", value);
            }
        }

        /// <summary>
        /// Returns the value of Back up After from the Registry
        /// </summary>
        public bool checkEdit1
        {
            get
            {
                // The default false keeps backups after an interval switched off until the user
                // turns them on.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkEdit1", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkEdit1", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Back up Worksheet radio button from the Registry
        /// </summary>
        public bool chBackUpWorksheet
        {
            get
            {
                // This radio button defaults to true, while nothing here clears a sibling option
                // when it is set, so the form must keep the group consistent.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chBackUpWorksheet", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chBackUpWorksheet", value);
            }
        }

        /// <summary>
        /// Returns the value of Back up Spin Edit(minute/ hour/ day) from the Registry
        /// </summary>
        public int spinEdit2Value
        {
            get
            {
                // The unit (minute, hour or day) is not stored with this number; a value of 1 only
                // means one of whatever unit the form shows.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "spinEdit2Value", 1);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "spinEdit2Value", value);
            }
        }

        /// <summary>
        /// Returns the value of Back up Automatically from the Registry
        /// </summary>
        public bool checkEdit2
        {
            get
            {
                // Automatic backup starts disabled on a new profile because the default is false.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkEdit2", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkEdit2", value);
            }
        }

        /// <summary>
        /// Returns the expanded/collapsed state of the Backup  NavBar Group from the Registry
        /// </summary>
        public bool navBarGroup1
        {
            get
            {
                // The Backup group opens expanded by default and the About group collapsed, so
                // first launch shows the backup options.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "navBarGroup1", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "navBarGroup1", value);
            }
        }
        
        /// <summary>
        /// Returns the expanded/collapsed state of the About NavBar Group from the Registry
        /// </summary>
        public bool navBarGroup2
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "navBarGroup2", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "navBarGroup2", value);
            }
        }
        
        /// <summary>
        /// Returns the value of Random dialog box Number of Rows from the Registry
        /// </summary>
        public bool chNumberOfRows
        {
            get
            {
                // Number of Rows and Percentage form a pair whose defaults (true and false) pick
                // row count; the setters do not enforce that only one is true.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chNumberOfRows", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chNumberOfRows", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Percentage of Total Rows Random dialog box check box from the Registry
        /// </summary>
        public bool chPercentage
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chPercentage", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chPercentage", value);
            }
        }
        
        /// <summary>
        /// Returns the value of Percentage edit box from the Registry
        /// </summary>
        public decimal edRandPercentValue
        {
            get
            {
                // The percentage is kept as a decimal with a default of 10, so a first run selects
                // 10 percent of the total rows when percentage mode is chosen.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetDecimalValue(AddinManager.OptionsKey, "edRandPercentValue", 10);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetDecimalValue(AddinManager.OptionsKey, "edRandPercentValue", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Number of Rows to Find in Random dialog box from the Registry
        /// </summary>
        public int edRandRowsValue
        {
            get
            {
                // Default of 5 rows applies when the value has never been saved; zero or negative
                // numbers are stored as given.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "edRandRowsValue", 5);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "edRandRowsValue", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Select Columns from the Registry
        /// </summary>
        public bool chSelColumns
        {
            get
            {
                // Columns, Rows and Cells selection are independent flags with defaults false,
                // true and false, so rows are the starting choice.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chSelColumns", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chSelColumns", value);
            }
        }
        
        /// <summary>
        /// Returns the value of Select Rows from the Registry
        /// </summary>
        public bool chSelRows
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chSelRows", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chSelRows", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Select Sells from the Registry
        /// </summary>
        public bool chSelSells
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chSelSells", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chSelSells", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Edit Sort (alphabetically A to Z/ z to a) from the Registry
        /// </summary>
        public bool chEditSort1
        {
            get
            {
                // The four sort modes are separate flags; defaults make date order the only one
                // set, and the class never clears the others when one is set.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEditSort1", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEditSort1", value);
            }
        }

        /// <summary>
        /// Returns the value of the Edit Sort (by date old-> a new/ new->old) from the Registry
        /// </summary>
        public bool chEditSort2
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEditSort2", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEditSort2", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Edit Sort (By Color. First the Cell Color, Then the Font Color) from the Registry
        /// </summary>
        public bool chEditSort3
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEditSort3", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEditSort3", value);
            }
        }
        
        /// <summary>
        /// Returns the value of the Edit Sort (By Color. First the Font Color, Then the Cell Color) from the Registry
        /// </summary>
        public bool chEditSort4
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEditSort4", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEditSort4", value);
            }
        }
        
        /// <summary>
        /// Returns the user's last choice as to whether to duplicate merge cells during sorting from the Registry
        /// </summary>
        public bool chEditSort5
        {
            get
            {
                // The merged-cell choice defaults to false, so merged cells are not duplicated
                // unless the user asked for it last time.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEditSort5", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEditSort5", value);
            }
        }
        
        /// <summary>
        /// Returns if the Always ask about Backup check box is checked or not
        /// </summary>
        public bool AlwaysAskAboutBackup1
        {
            get
            {
                // Both prompts default to true so users are asked before a backup and about
                // subtotals until they tick the box off.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup1", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutBackup1", value);
            }
        }
        
        /// <summary>
        /// Returns if the Always ask about Subtotals check box is checked or not
        /// </summary>
        public bool AlwaysAskAboutSubtotals
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutSubtotals", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AlwaysAskAboutSubtotals", value);
            }
        }
        
        /// <summary>
        /// Returns the value to check if the Check Updates at Startup check box is checked or not
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get
            {
                // Update checks at startup are on unless the user has saved false.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value);
            }
        }
        
        /// <summary>
        /// Returns the value to check if the Update when Ok clicked check box is checked or not
        /// </summary>
        public bool UpdateWhenOkClicked
        {
            get
            {
                // Defaults to false, so clicking Ok does not trigger an update on its own.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value);
            }
        }
        
        /// <summary>
        /// Returns the value to check if the Check for Beta and Release versions check box is checked or not
        /// </summary>
        public bool CheckOnlyRelease
        {
            get
            {
                // Defaults to true, so update checks consider only release builds until the user
                // opts in to betas.
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value);
            }
        }
    }
}
