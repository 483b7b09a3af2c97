/*
 * Connects the text-to-date/time feature to the Excel add-in host. The constructor takes the main
 * module's Excel events and add-in module, registers this object with EnableButtonsManager, stores
 * it as the static instance and hooks the module lifecycle events. When the host offers ribbon
 * boxes, GetRibbonBox adds one large button to the matching box, at most once per instance, and
 * wires its click to OnRibbonButtonClick. A click runs the activation check first and only then
 * calls TextToDateTimeOperationsModule.doConvert. Settings, logger and registry key are exposed as
 * properties, and EnableButtons toggles whichever ribbon buttons exist.
 */
using adxloc;

using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using ObroVik.TextToDatetime;


using System;
using System.ComponentModel;
using System.Drawing;

using Newtonsoft.Json.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ObroVik.TextToDatetime
{
  /// <summary>
  ///   Add-in Express Module class
  /// </summary>
  internal class AddinManager : ObroVik.AddIns.Common.IModule
  {
    #region Designer generated code

    /// <summary>
    /// Add-in module taken from the main module in the constructor; it raises the lifecycle events
    /// and supplies the container for ribbon controls.
    /// </summary>
    private ObroVik.MSO.ADXAddinModule module;
    /// <summary>
    /// Excel application events handed over by the main module in the constructor.
    /// </summary>
    internal ObroVik.MSO.ADXExcelAppEvents events;
    /// <summary>
    /// Most recently constructed AddinManager, returned by Getinstance; null until a constructor
    /// has run.
    /// </summary>
    private static AddinManager instance;

    #endregion
    #region Private fields


    /// <summary>
    /// Ribbon buttons stay null until created, so enableButtons checks each one before touching it.
    /// </summary>
    private ObroVik.MSO.ADXRibbonButton rbLeadingZerosByNumberOfDigits;
    private ObroVik.MSO.ADXRibbonButton rbLeadingZerosByMaxLength;
    #endregion


    void ObroVik.AddIns.Common.IModule.Undo(string operationId)
    {
      // Do nothing, this method is present to satisfy the IModule interface.
    }

  #region Add-in Express automatic code

    #region on_Ribbon_ButtonClick.
    /// <summary>
    /// Click handler wired in GetRibbonBox; when checkActivate returns false the click ends without
    /// converting anything.
    /// </summary>
    public void OnRibbonButtonClick(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
    {
      if (!checkActivate())
        return;

      TextToDateTimeOperationsModule.doConvert();
    }


    #endregion

    /// <summary>
    /// Returns the static instance set by the constructor, or null if no AddinManager has been
    /// constructed yet.
    /// </summary>
    internal static AddinManager Getinstance() { return instance;  }

    #region expressUIkit code

    /// <summary>
    /// Created on first read and reused after that; chBackup reads its value through this object.
    /// </summary>
    public adxRegistry addinSettings
    {
      get
      {
        if (_addinSettings == null)
          _addinSettings = new adxRegistry();

        return _addinSettings;
      }
    }

		/// <summary>
		/// Shared by all instances and created on first read from the product name, the executing
		/// assembly's version and IsCollection; the last two arguments are fixed values.
		/// </summary>
		public static ObroVik.AddIns.Common.Logger Logger
		{
			get
			{
                if (logger == null)
                {
                    logger = new ObroVik.AddIns.Common.Logger(
                      ObroVik.TextToDatetime.Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                      IsCollection, true, false
                    );
                }
				return logger;
			}
		}

		/// <summary>
		/// These flags are constants: collection build on, auto backup off, business version off.
		/// </summary>
		internal static bool IsCollection
        {
            get { return (true); }
        }

        internal static bool IsAutoBackupEnabled
        {
            get { return (false); }
        }

        internal static bool IsBusinessVersion
        {
            get { return (false); }
        }

        /// <summary>
        /// Computed again on every read from the product name and the user settings name; nothing
        /// is cached.
        /// </summary>
        public static string OptionsKey
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(
                    ObroVik.TextToDatetime.Localization.strings.ProductName,
                    _TalraRen.Localization.strings.UserSettingsRegistryName
                );
            }
        }

        public bool chBackup
        {
            get { return addinSettings.chBackup; }
        }

        adxRegistry _addinSettings;
        private static Logger logger;

        /// <summary>
        /// Registers with EnableButtonsManager and becomes the static instance, then subscribes to
        /// the four module lifecycle events; only the initialize handler does any work.
        /// </summary>
        internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule)
        {
            EnableButtonsManager.Add(this);
            instance = this;

            events = mainModule.GetEvents();
            module = mainModule.Instance;
            module.AddinInitialize +=new ADXEvents_EventHandler(onModule_AddinInitialize);
            module.AddinStartupComplete +=new ADXEvents_EventHandler(onModule_AddinStartupComplete);
            module.AddinBeginShutdown +=new ADXEvents_EventHandler(onModule_AddinBeginShutdown);
            module.AddinFinalize +=new ADXEvents_EventHandler(onModule_AddinFinalize);
        }

        internal ObroVik.MSO.ADXAddinModule Module
        {
            get { return module; }
        }
        #region module event handlers

        /// <summary>
        /// Builds a new check object on every call and returns its Execute result for the thread
        /// info properties and the statistic instance.
        /// </summary>
        private bool checkActivate()
        {
          return new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance());
        }

        /// <summary>
        /// On initialize asks the main module for its user control; the return value is discarded.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
          (module as ObroVik.AddIns.Common.IMainModule).GetUserControl();
        }
        private void onModule_AddinStartupComplete(object sender, System.EventArgs e)
        {
        }

        private void onModule_AddinBeginShutdown(object sender, System.EventArgs e)
        {
        }

        private void onModule_AddinFinalize(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region IModule Members

        void IModule.EnableButtons(bool enable)
        {
          enableButtons(enable);
        }

        /// <summary>
        /// Applies the same enabled state to each button that has been created and skips any that
        /// are still null.
        /// </summary>
        private void enableButtons(bool enabled)
        {

          if (rbLeadingZerosByNumberOfDigits != null)
          {
            rbLeadingZerosByNumberOfDigits.Enabled = enabled;
          }

          if (rbLeadingZerosByMaxLength != null)
          {
            rbLeadingZerosByMaxLength.Enabled = enabled;
          }
        }
        #endregion
		/// <summary>
		/// Set once the button exists, so later GetRibbonBox calls do not add a second copy.
		/// </summary>
		private bool ribbonCreated = false;

		#region ADXRibbon_.. events

		public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
		{
		}
        
		public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
		{
		}

        public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box)
		{
            // Only the box with this exact id gets the button, and only on the first such call;
            // null and other boxes are ignored.
            if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupDateTime_Box1")
            {
                // The button is created in the module's container and added to the box before its
                // caption, id, size, tips and image are set.
                rbLeadingZerosByMaxLength = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                box.Controls.Add(rbLeadingZerosByMaxLength);
                rbLeadingZerosByMaxLength.Caption = ObroVik.TextToDatetime.Localization.ui.rbCaption;
                rbLeadingZerosByMaxLength.Id = "TabIxnenexTools_GroupDateTime_ButtonDateTimeCalculator2";
                rbLeadingZerosByMaxLength.Size = ObroVik.MSO.ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
                rbLeadingZerosByMaxLength.ScreenTip = ObroVik.TextToDatetime.Localization.strings.ProductNameShort;
                rbLeadingZerosByMaxLength.SuperTip = ObroVik.TextToDatetime.Localization.ui.rbSuperTip;
                rbLeadingZerosByMaxLength.KeyTip = "DTC";
                rbLeadingZerosByMaxLength.ImageTransparentColor = System.Drawing.Color.Transparent;
                rbLeadingZerosByMaxLength.Glyph = ObroVik.TextToDatetime.AddinImages.text_to_datetime_16_64;
                rbLeadingZerosByMaxLength.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonExcelWorkbook;
                // Clicks go to OnRibbonButtonClick, which runs the activation check before
                // converting.
                rbLeadingZerosByMaxLength.OnClick += (OnRibbonButtonClick);

                ribbonCreated = true;
            }
		}
	
		public void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule)
		{
		}

    #endregion
    #endregion
  #endregion
  }
}
