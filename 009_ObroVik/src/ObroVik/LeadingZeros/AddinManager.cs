/*
 * Connects the leading-zeros command to the host add-in. The constructor registers the instance
 * with EnableButtonsManager, makes it reachable through Getinstance, takes the Excel events and
 * the add-in module from the main module, and subscribes to the module's four lifecycle events.
 * When the host offers ribbon boxes, GetRibbonBox creates one large button in a single named box.
 * A click on that button runs the activation check and then passes control to
 * FormatOperationsModule.doLeadingZerro. Settings come from an adxRegistry object that is created
 * on first use.
 */
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.LeadingZeros.Localization;
using ObroVik.MSO;
using System;
using System.Drawing;
using System.Reflection;
using global::AddIns.Templates.Statistic;
using ObroVik.AddIns.XL;

namespace ObroVik.LeadingZeros
{
	/// <summary>
	/// Getinstance returns null until this constructor has run, and after that it returns the most
	/// recently constructed instance.
	/// </summary>
	internal class AddinManager : IModule
	{

		/// <summary>
		/// Taken from mainModule.Instance in the constructor; it supplies the container for the
		/// ribbon button and raises the lifecycle events.
		/// </summary>
		private ADXAddinModule module = null;

		internal ADXExcelAppEvents events = null;
		private static AddinManager instance = null;
        
        private ADXRibbonButton rbLeadingZerosByNumberOfDigits = null;
		private ADXRibbonButton rbLeadingZerosByMaxLength = null;
        
        /// <summary>
        /// Stays false until the button has been added, so GetRibbonBox builds it at most once
        /// however many boxes are offered.
        /// </summary>
        private bool ribbonCreated = false;
        
		private adxRegistry _addinSettings = null;
		/// <summary>
		/// AddinOptions
		/// </summary>
		public adxRegistry addinSettings
		{
			get
			{
				// The object is created on the first read and reused afterwards; chBackup and
				// FormatOperationsModule.createBackup both read through it.
				if (_addinSettings == null)
				{
					_addinSettings = new adxRegistry();
				}
				return _addinSettings;
			}
		}

		/// <summary>
		/// These flags have fixed values; IsCollection is passed to the Logger constructor below.
		/// </summary>
		internal static bool IsCollection
		{
			get
			{
				return true;
			}
		}

		internal static bool IsAutoBackupEnabled
		{
			get
			{
				return false;
			}
		}

		internal static bool IsBusinessVersion
		{
			get
			{
				return false;
			}
		}
		
		private static Logger logger = null;
                
        // Logger
        public static Logger Logger
        {
            get
            {
                // The first access creates the logger with the product name and the executing
                // assembly's version; every later access returns the same object.
                if (logger == null)
                    logger = new Logger(strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                return logger;
            }
        }
        
        /// <summary>
        /// Undo does nothing for this module.
        /// </summary>
        void IModule.Undo(String operationId)
        {
        }
        
        public void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            // If the activation check fails, the click has no effect.
            if (!checkActivate()) return;
			FormatOperationsModule.doLeadingZerro();
        }
        
		internal static AddinManager Getinstance()
		{
			return instance;
		}


		public static string OptionsKey
		{
			get
			{
				return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
			}
		}
	
		public bool chBackup
		{
			get
			{
				return this.addinSettings.chBackup;
			}
		}

		// returns reference to ADDIN MODULE
		internal ADXAddinModule Module
		{
			get
			{
				return this.module;
			}
		}
		
		internal AddinManager(IMainModule mainModule)
		{
            // Registration makes EnableButtons calls from EnableButtonsManager reach this
            // instance.
            EnableButtonsManager.Add(this);
			instance = this;
			
			
			events = mainModule.GetEvents();
			
			module = mainModule.Instance;
			// All four handlers are attached, but only the initialize handler does any work.
			module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
			module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
			module.AddinBeginShutdown += new ADXEvents_EventHandler(this.onModule_AddinBeginShutdown);
			module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
		}

		private bool checkActivate() 
		{
			AdxThreadInfoCheck tic = new AdxThreadInfoCheck(true);
			bool bActivated = tic.Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());
			return bActivated;
		}

		private void onModule_AddinInitialize(System.Object sender, System.EventArgs e)
		{
			(module as IMainModule).GetUserControl();
		}

		private void onModule_AddinStartupComplete(System.Object sender, System.EventArgs e)
		{
		}

		private void onModule_AddinBeginShutdown(object sender, EventArgs e)
		{
		}

		private void onModule_AddinFinalize(System.Object sender, System.EventArgs e)
		{
		}
        
        void IModule.EnableButtons(bool enable)
        {
         	enableButtons(enable);
        }
        
        /// <summary>
        /// The null checks are needed because the button fields stay null until GetRibbonBox has
        /// created them.
        /// </summary>
        void enableButtons(bool enabled)
        {
        	if (rbLeadingZerosByNumberOfDigits != null)
        		rbLeadingZerosByNumberOfDigits.Enabled = enabled;
        	if (rbLeadingZerosByMaxLength != null)
        		rbLeadingZerosByMaxLength.Enabled = enabled;
        }

		public void GetRibbonTab(ADXRibbonTab tab)
        {
		}

		public void GetRibbonGroup(ADXRibbonGroup group)
		{
        }
		
        public void GetRibbonBox(ADXRibbonBox box)
        {
            // A null box or a box with any other Id leaves ribbonCreated false, so a later call
            // can still create the button in the matching box.
            if (!ribbonCreated)
            {
                if(box != null)
                    if(box.Id == "TabIxnenexTools_GroupUtilities_BoxFill")
            {
					

			    rbLeadingZerosByMaxLength = new ADXRibbonButton(module.GetContainer());
			    box.Controls.Add(rbLeadingZerosByMaxLength);
			    rbLeadingZerosByMaxLength.Caption = Localization.ui.rbLeadingZerosCaption;
			    rbLeadingZerosByMaxLength.Id = "TabIxnenexData_GroupFill_ButtonLeadingZerosByMaxLength";
			    rbLeadingZerosByMaxLength.Size = ADXRibbonXControlSize.Large;
			    rbLeadingZerosByMaxLength.ScreenTip = strings.ProductNameShort;
			    rbLeadingZerosByMaxLength.SuperTip = Localization.ui.rbLeadingZerosSuperTip;
				rbLeadingZerosByMaxLength.KeyTip = "LZM";
			    rbLeadingZerosByMaxLength.ImageTransparentColor = Color.Transparent;
                
				rbLeadingZerosByMaxLength.Glyph = AddinImages.leading_zeroes_all_16_64;
                // The button is limited to the workbook ribbon.
                rbLeadingZerosByMaxLength.Ribbons = ADXRibbons.msrExcelWorkbook;
                rbLeadingZerosByMaxLength.OnClick += new ADXRibbonOnAction_EventHandler(this.OnRibbonButtonClick);
                
                ribbonCreated = true;
            }
            }
        }

		public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
		{
		}
    }
}
