/*
 * Adds a card-view command to an Excel add-in ribbon and runs its wizard. The constructor
 * registers the instance with the shared button manager, stores it as the static instance, takes
 * the host events and module, and subscribes to add-in initialization. When the host passes a
 * ribbon box with the expected id, a large button is created once and its click starts the wizard
 * through runWizard. showWizard shows the dialog, executes the card view on OK and records an
 * Execute or Cancel statistic. EnableButtons from the button manager toggles the button and can
 * reveal hidden ribbon parts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using ObroVik.MSO;
using AddIns.Templates.Statistic;
using System.Diagnostics.CodeAnalysis;

namespace ObroVik.AddIns.xlCardView
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1311:StaticReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1124:DoNotUseRegions", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1137:ElementsShouldHaveTheSameIndentation", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1600:ElementsMustBeDocumented", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1601:PartialElementsMustBeDocumented", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Ixnenex code style")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Ixnenex code style")]
    internal partial class AddinManager : ObroVik.AddIns.Common.IModule
    {
        // Set by the constructor, so Getinstance returns null until an AddinManager is built and
        // the most recently constructed one afterwards.
        private static AddinManager instance;
        internal ADXAddinModule Module;
        private ADXRibbonButton ribbonButton;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonTab ribbonTab;
        // Keeps GetRibbonBox from adding a second button if the host hands over the matching box
        // more than once.
        private bool ribbonCreated = false;

        private ADXExcelAppEvents events;
        private CardViewWizard wizard;

        // Filled on the first read of Logger and reused by every later call.
        private static ObroVik.AddIns.Common.Logger logger = null;
        // These flags are constants; because IsAutoBackupEnabled is false, the backup step in
        // showWizard never runs.
        internal static bool IsCollection
        {
            get { return true; }
        }

        internal static bool IsBusinessVersion 
        {
            get { return false; }
        }        

        internal static bool IsAutoBackupEnabled
        {
            get { return false; }
        }

        public static ObroVik.AddIns.Common.Logger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = new ObroVik.AddIns.Common.Logger(
                        ObroVik.AddIns.xlCardView.Localization.strings.ProductName,
                        Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                        IsCollection, true, false);
                }
                return logger;
            }
        }

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        public static string OptionsKey
        {
            // Builds the options registry key from the product name and the user settings name,
            // computed again on each read.
            get { return ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(ObroVik.AddIns.xlCardView.Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }   
        }

        internal int GetHostMajorVersion()
        {
            return Module.HostMajorVersion;
        }

        private string xlStartAddress = string.Empty;

        internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule)
        {
            // Registering here lets the shared manager call EnableButtons on this instance, even
            // before the ribbon button exists.
            ObroVik.AddIns.Common.EnableButtonsManager.Add(this);
            instance = this;
            events = mainModule.GetEvents();
            Module = mainModule.Instance;
            // The handler only runs when the host raises initialization, so the user control is
            // requested after the module is ready.
            Module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(onModule_AddinInitialize);
        }

        private void showWizard(IntPtr activeWindow)
        {
            Logger.AddMessage("showWizard()");

            CardView cardView = new CardView();
            wizard = new CardViewWizard(cardView);
            // The owner handle parents the modal dialog, and the same result decides both
            // execution and the recorded statistic.
            DialogResult dialogResult = wizard.ShowDialogEx(activeWindow, true);

            if (dialogResult == DialogResult.OK && cardView != null)
            {
                // When backup is enabled and CreateBackup returns false, the method returns before
                // executing and before the statistic line, so that run is not counted.
                if (IsAutoBackupEnabled && !ObroVik.AddIns.Common.AutoBackup.CreateBackup((IWin32Window)null, ObroVik.AddIns.xlCardView.Localization.ui.ribbonButton,
                    AddinImages.create_cards_all_16_64, ObroVik.AddIns.xlCardView.Localization.strings.ProductNameShort))
                {
                    return;
                }

                // The range chosen in the wizard is passed to Execute, and the card view is
                // disposed only after this OK path.
                cardView.Execute(wizard.SelectRangeControllerItem);
                cardView.Dispose();
                Logger.AddMessage("showWizard() Dispose");
            }

            // Any result other than OK, such as closing the dialog, is counted as Cancel.
            global::AddIns.Templates.Statistic.Statistic.Increase(Addin.CardView, dialogResult == DialogResult.OK ? IncreaseType.Execute : IncreaseType.Cancel);
        }

        // Enabling makes any hidden tab, group or button visible and then sets Enabled; disabling
        // changes only Enabled and leaves visibility as it is. The null checks cover calls made
        // before GetRibbonBox has created the button.
        private void enableRibbon(bool enabled)
        {
            if (enabled)
            {
                if (ribbonTab != null && !ribbonTab.Visible)
                {
                    ribbonTab.Visible = true;
                }

                if (ribbonGroup != null && !ribbonGroup.Visible)
                {
                    ribbonGroup.Visible = true;
                }

                if (ribbonButton != null && !ribbonButton.Visible)
                {
                    ribbonButton.Visible = true;
                }
            }

            if (ribbonButton != null)
            {
                ribbonButton.Enabled = enabled;
            }
        }

        // The returned control is discarded; the call is made for its side effect on the module.
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            (Module as ObroVik.AddIns.Common.IMainModule).GetUserControl(); // invoke UI control
        }

        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            runWizard();
        }

        #region Implementation of IModule.EnableButtons
        // Explicit interface implementation, so the button manager reaches enableRibbon only
        // through IModule.
        void ObroVik.AddIns.Common.IModule.EnableButtons(bool enable)
        {
            enableRibbon(enable);
        }
        #endregion Implementation of IModule.EnableButtons

        #region IModule
        // Tabs and groups are ignored; the button is attached only through the box handed to
        // GetRibbonBox.
        public void GetRibbonTab(ADXRibbonTab tab) { }
        public void GetRibbonGroup(ADXRibbonGroup group) { }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Example: a box with any other id, or a null box, adds nothing and leaves
            // ribbonCreated false, so a later matching box can still create the button.
            if (! ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupTransform_Box1")
            {
                ribbonButton = new ADXRibbonButton(Module.GetContainer());
                box.Controls.Add(ribbonButton);

                ribbonButton.Caption = ObroVik.AddIns.xlCardView.Localization.ui.ribbonButton;
                ribbonButton.Id = "TabIxnenexTools_GroupTransform_ButtonCardView";
                ribbonButton.Size = ADXRibbonXControlSize.Large;
                ribbonButton.ScreenTip = ObroVik.AddIns.xlCardView.Localization.ui.ribbonButtonScreenTip;
                ribbonButton.SuperTip = ObroVik.AddIns.xlCardView.Localization.ui.ribbonButtonSuperTipR2017;
                ribbonButton.ImageTransparentColor = Color.Transparent;
                ribbonButton.Glyph = AddinImages.create_cards_all_16_64;                
                // Limits the button to the Excel workbook ribbon.
                ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                // A click calls onRibbonButton_Click, which only calls runWizard.
                ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
                ribbonButton.KeyTip = "HRT";
                ribbonCreated = true;
            }
        }

        // Context menus and undo need no action from this module, so both members are empty.
        public void PopulateRibbonContextMenus(ADXAddinModule addinModule) { }
        public void Undo(string operationId) { }
        #endregion IModule
    }
}
