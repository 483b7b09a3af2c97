/*
 * Exposes this add-in's saved options as properties backed directly by the registry. Every getter
 * reads, and every setter writes, a named value under AddinManager.OptionsKey through
 * adxRegSettings, and nothing is cached in the object. Because of that, separate instances see the
 * same values, and a write shows up in the next read at once. Getters pass a default as the third
 * argument: true for every flag, and 0 for every integer except SpecialTypes.
 */
namespace ObroVik.AddIns.xlSelectSpecialCells
{
  using ObroVik.MSO;
  using ObroVik.XL;
  using Microsoft.Office.Interop.Excel;
  using System.Windows.Forms;
  using System.Runtime.InteropServices;

  /// <summary>
  ///   ADX registry keeper
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class adxRegistry
  {

    #region Registry keys

    /// <summary>
    /// Stored under its own value name, apart from FirstStart, so setting one leaves the other
    /// unchanged.
    /// </summary>
    public bool chFirstStart
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value);
      }
    }

    public bool FirstStart
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value);
      }
    }

    /// <summary>
    /// Nothing to initialise, since all state lives in the registry.
    /// </summary>
    public adxRegistry()
    {
    }

    public bool TypesExpanded
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "TypesExpanded", true);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "TypesExpanded", value);
      }
    }

    public bool ValuesExpanded
    {
      get
      {
        // The value name is "ValueExpanded", without the s of the property name; changing it would
        // stop reading settings already stored.
        return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ValueExpanded", true);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ValueExpanded", value);
      }
    }

    public bool FormatExpanded
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FormatExpanded", true);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FormatExpanded", value);
      }
    }

    /// <summary>
    /// This class makes no range check, so callers that use this as a list index must validate what
    /// comes back.
    /// </summary>
    public int TypesIndex
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "TypesIndex", 0);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "TypesIndex", value);
      }
    }

    public int ValuesIndex
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "ValuesIndex", 0);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "ValuesIndex", value);
      }
    }

    public int SpecialTypes
    {
      get
      {
        // The only integer whose default is not 0; it is passed as 23.
        return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SpecialTypes", 23);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SpecialTypes", value);
      }
    }

    /// <summary>
    /// Read and written as a plain int; this class attaches no meaning to its values.
    /// </summary>
    public int FormatMethods
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "FormatMethods", 0);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "FormatMethods", value);
      }
    }

    public int ValuesMethod
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "ValuesMethod", 0);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "ValuesMethod", value);
      }
    }

    /// <summary>
    /// Kept apart from ValuesMethod under its own value name, so the two settings are saved and
    /// restored independently.
    /// </summary>
    public int ValuesType
    {
      get
      {
        return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "ValuesType", 0);
      }
      set
      {
        ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "ValuesType", value);
      }
    }

    #endregion
  }

}
