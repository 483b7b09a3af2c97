/*
 * Exposes add-in options as typed properties, each backed by one named value under
 * AddinManager.OptionsKey through adxRegSettings. Nothing is cached: every get reads the stored
 * value and every set writes it at once, so separate instances see the same values. Each getter
 * passes a default alongside the name, and setters store whatever value they are given, with no
 * range checks and no comparison with the current value.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.XL;
using AddIns;
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using Ixnenex.Common;
using AddIns.Templates.Statistic;

namespace ObroVik.AddIns.xlQuickTools {
  [ComVisible(false)]
  public class adxRegistry {
    
    /// <summary>
    /// Defaults to true; stored separately from chFirstStart, so each flag is cleared on its own.
    /// </summary>
    public bool FirstStart {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "FirstStart", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value);
      }
    }

    public bool chFirstStart {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "chFirstStart", true);
      }
      set { adxRegSettings.RegSetBoolValue(
                    AddinManager.OptionsKey, "chFirstStart", value);
      }
    }

    /// <summary>
    /// Defaults to true, while UpdateWhenOkClicked below defaults to false.
    /// </summary>
    public bool CheckForUpdatesAtStartup {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true);
      }
      set { adxRegSettings.RegSetBoolValue(
                    AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value);
      }
    }

    public bool UpdateWhenOkClicked {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "UpdateWhenOkClicked", false);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value);
      }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    public bool CheckOnlyRelease {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "CheckOnlyRelease", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value);
      }
    }

    /// <summary>
    /// Defaults to 32767; setting it stores the number unchanged, zero or negative included.
    /// </summary>
    public int MaxValuesCountToFilter {
      get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "MaxValuesCountToFilter", 32767);
      }
      set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "MaxValuesCountToFilter", value);
      }
    }

    /// <summary>
    /// This and the next three form values default to 0 and are stored as separate integers, so a
    /// caller can't tell a stored 0 from a missing value.
    /// </summary>
    public int AssistantFormWidth
    {
      get
      {
        return adxRegSettings.RegGetIntValue(
                      AddinManager.OptionsKey, "AssistantFormWidth", 0);
      }
      set { adxRegSettings.RegSetIntValue(
                    AddinManager.OptionsKey, "AssistantFormWidth", value);
      }
    }

    public int AssistantFormHeight {
      get { return adxRegSettings.RegGetIntValue(
                    AddinManager.OptionsKey, "AssistantFormHeight", 0);
      }
      set { adxRegSettings.RegSetIntValue(
                    AddinManager.OptionsKey, "AssistantFormHeight", value);
      }
    }

    public int AssistantFormX {
      get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "AssistantFormX", 0);
      }
      set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "AssistantFormX", value);
      }
    }

    public int AssistantFormY {
      get { return adxRegSettings.RegGetIntValue(
                    AddinManager.OptionsKey, "AssistantFormY", 0);
      }
      set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "AssistantFormY", value);
      }
    }
    
    /// <summary>
    /// Defaults to true, as does SelectionClipboardRelative; the two are independent values.
    /// </summary>
    public bool SelectionClipboardFullPath {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "SelectionClipboardFullPath", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SelectionClipboardFullPath", value);
      }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    public bool ShowBackupInfo {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "ShowBackupInfo", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowBackupInfo", value);
      }
    }

    public bool SelectionClipboardRelative {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "SelectionClipboardRelative", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SelectionClipboardRelative", value);
      }
    }

    /// <summary>
    /// Defaults to true, while its information message flag below defaults to false, unlike
    /// TrackerInformationMessage.
    /// </summary>
    public bool TheSameSelection {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "TheSameSelection", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TheSameSelection", value);
      }
    }

    public bool TheSameSelectionInformationMessage {
      get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "TheSameSelectionInformationMessage", false);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TheSameSelectionInformationMessage", value);
      }
    }

    /// <summary>
    /// Defaults to true, as does TrackerInformationMessage.
    /// </summary>
    public bool TrackerActivated {
      get { return adxRegSettings.RegGetBoolValue(
                    AddinManager.OptionsKey, "TrackerActivated", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TrackerActivated", value);
      }
    }

    public bool TrackerInformationMessage {
      get
      {
        return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "TrackerInformationMessage", true);
      }
      set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TrackerInformationMessage", value);
      }
    }
    
    /// <summary>
    /// Defaults to null rather than an empty array, so readers must handle null when nothing is
    /// stored.
    /// </summary>
    public string[] CalculationRecents {
      get { return adxRegSettings.RegGetStringsValue(
                    AddinManager.OptionsKey, "CalculationRecents", null);
      }
      set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "CalculationRecents", value);
      }
    }
  }
}
