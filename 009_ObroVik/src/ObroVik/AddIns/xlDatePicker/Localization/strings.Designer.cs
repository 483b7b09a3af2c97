namespace ObroVik.AddIns.xlDatePicker.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.ToolBox.DatePicker.Localization.strings", typeof(strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }

        internal static string DateCalculator {
            get {
                return ResourceManager.GetString("DateCalculator", resourceCulture);
            }
        }

        internal static string DatePicker {
            get {
                return ResourceManager.GetString("DatePicker", resourceCulture);
            }
        }

        internal static string IxneNexHomePage {
            get {
                return ResourceManager.GetString("IxneNexHomePage", resourceCulture);
            }
        }

        internal static string OneMonthView {
            get {
                return ResourceManager.GetString("OneMonthView", resourceCulture);
            }
        }

        internal static string ProductAboutTitle {
            get {
                return ResourceManager.GetString("ProductAboutTitle", resourceCulture);
            }
        }

        internal static string ProductBuyPage {
            get {
                return ResourceManager.GetString("ProductBuyPage", resourceCulture);
            }
        }

        internal static string ProductCompanyName {
            get {
                return ResourceManager.GetString("ProductCompanyName", resourceCulture);
            }
        }

        internal static string ProductHelpLink {
            get {
                return ResourceManager.GetString("ProductHelpLink", resourceCulture);
            }
        }

        internal static string ProductHomePage {
            get {
                return ResourceManager.GetString("ProductHomePage", resourceCulture);
            }
        }

        internal static string ProductKeyPrefix {
            get {
                return ResourceManager.GetString("ProductKeyPrefix", resourceCulture);
            }
        }

        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }

        internal static string ProductNameShort {
            get {
                return ResourceManager.GetString("ProductNameShort", resourceCulture);
            }
        }

        internal static string ProductProtKey {
            get {
                return ResourceManager.GetString("ProductProtKey", resourceCulture);
            }
        }

        internal static string PutResultToCell {
            get {
                return ResourceManager.GetString("PutResultToCell", resourceCulture);
            }
        }

        internal static string ReadOnly {
            get {
                return ResourceManager.GetString("ReadOnly", resourceCulture);
            }
        }

        internal static string ShowResultInCalendar {
            get {
                return ResourceManager.GetString("ShowResultInCalendar", resourceCulture);
            }
        }

        internal static string ShowTodaysDate {
            get {
                return ResourceManager.GetString("ShowTodaysDate", resourceCulture);
            }
        }

        internal static string TwoMonthView {
            get {
                return ResourceManager.GetString("TwoMonthView", resourceCulture);
            }
        }

        internal static string UserSettingsRegistryName {
            get {
                return ResourceManager.GetString("UserSettingsRegistryName", resourceCulture);
            }
        }
    }
}
