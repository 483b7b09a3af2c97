namespace _TalraRen.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.Localization.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IxneNexHomePage {
            get {
                return ResourceManager.GetString("IxneNexHomePage", resourceCulture);
            }
        }
        
        internal static string BusinessProductAboutCaption {
            get {
                return ResourceManager.GetString("BusinessProductAboutCaption", resourceCulture);
            }
        }
        
        internal static string BusinessProductAboutTitle {
            get {
                return ResourceManager.GetString("BusinessProductAboutTitle", resourceCulture);
            }
        }
        
        internal static string BusinessProductActivationWizardTitle {
            get {
                return ResourceManager.GetString("BusinessProductActivationWizardTitle", resourceCulture);
            }
        }
        
        internal static string BusinessProductCollection_StateSuffixName {
            get {
                return ResourceManager.GetString("BusinessProductCollection_StateSuffixName", resourceCulture);
            }
        }
        
        internal static string BusinessProductKeyPrefix {
            get {
                return ResourceManager.GetString("BusinessProductKeyPrefix", resourceCulture);
            }
        }
        
        internal static string BusinessProductName {
            get {
                return ResourceManager.GetString("BusinessProductName", resourceCulture);
            }
        }
        
        internal static string BusinessProductNameShort {
            get {
                return ResourceManager.GetString("BusinessProductNameShort", resourceCulture);
            }
        }
        
        internal static string BusinessTerminalProductAboutCaption {
            get {
                return ResourceManager.GetString("BusinessTerminalProductAboutCaption", resourceCulture);
            }
        }
        
        internal static string BusinessTerminalProductAboutTitle {
            get {
                return ResourceManager.GetString("BusinessTerminalProductAboutTitle", resourceCulture);
            }
        }
        
        internal static string BusinessTerminalProductActivationWizardTitle {
            get {
                return ResourceManager.GetString("BusinessTerminalProductActivationWizardTitle", resourceCulture);
            }
        }
        
        internal static string BusinessTerminalProductCollection_StateSuffixName {
            get {
                return ResourceManager.GetString("BusinessTerminalProductCollection_StateSuffixName", resourceCulture);
            }
        }
        
        internal static string BusinessTerminalProductKeyPrefix {
            get {
                return ResourceManager.GetString("BusinessTerminalProductKeyPrefix", resourceCulture);
            }
        }
        
        internal static string BusinessTerminalProductName {
            get {
                return ResourceManager.GetString("BusinessTerminalProductName", resourceCulture);
            }
        }
        
        internal static string BusinessTerminalProductNameShort {
            get {
                return ResourceManager.GetString("BusinessTerminalProductNameShort", resourceCulture);
            }
        }
        
        internal static string CrashRegistryName {
            get {
                return ResourceManager.GetString("CrashRegistryName", resourceCulture);
            }
        }
        
        internal static string ProductAboutCaption {
            get {
                return ResourceManager.GetString("ProductAboutCaption", resourceCulture);
            }
        }
        
        internal static string ProductAboutTitle {
            get {
                return ResourceManager.GetString("ProductAboutTitle", resourceCulture);
            }
        }
        
        internal static string ProductActivationWizardTitle {
            get {
                return ResourceManager.GetString("ProductActivationWizardTitle", resourceCulture);
            }
        }
        
        internal static string ProductBuyPage {
            get {
                return ResourceManager.GetString("ProductBuyPage", resourceCulture);
            }
        }
        
        internal static string ProductCollection_StateSuffixName {
            get {
                return ResourceManager.GetString("ProductCollection_StateSuffixName", resourceCulture);
            }
        }
        
        internal static string ProductCompanyName {
            get {
                return ResourceManager.GetString("ProductCompanyName", resourceCulture);
            }
        }
        
        internal static string ProductDownloaderFileName {
            get {
                return ResourceManager.GetString("ProductDownloaderFileName", resourceCulture);
            }
        }
        
        internal static string ProductDownloadPage {
            get {
                return ResourceManager.GetString("ProductDownloadPage", resourceCulture);
            }
        }
        
        internal static string ProductForumsLink {
            get {
                return ResourceManager.GetString("ProductForumsLink", resourceCulture);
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
        
        internal static string ProductHomePage_Old {
            get {
                return ResourceManager.GetString("ProductHomePage_Old", resourceCulture);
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
        
        internal static string ProductSpecialOffer {
            get {
                return ResourceManager.GetString("ProductSpecialOffer", resourceCulture);
            }
        }
        
        internal static string ProductUpdatesUrl {
            get {
                return ResourceManager.GetString("ProductUpdatesUrl", resourceCulture);
            }
        }
        
        internal static string StatisticVersion {
            get {
                return ResourceManager.GetString("StatisticVersion", resourceCulture);
            }
        }
        
        internal static string TerminalUsersProductAboutCaption {
            get {
                return ResourceManager.GetString("TerminalUsersProductAboutCaption", resourceCulture);
            }
        }
        
        internal static string TerminalUsersProductAboutTitle {
            get {
                return ResourceManager.GetString("TerminalUsersProductAboutTitle", resourceCulture);
            }
        }
        
        internal static string TerminalUsersProductActivationWizardTitle {
            get {
                return ResourceManager.GetString("TerminalUsersProductActivationWizardTitle", resourceCulture);
            }
        }
        
        internal static string TerminalUsersProductCollection_StateSuffixName {
            get {
                return ResourceManager.GetString("TerminalUsersProductCollection_StateSuffixName", resourceCulture);
            }
        }
        
        internal static string TerminalUsersProductKeyPrefix {
            get {
                return ResourceManager.GetString("TerminalUsersProductKeyPrefix", resourceCulture);
            }
        }
        
        internal static string TerminalUsersProductName {
            get {
                return ResourceManager.GetString("TerminalUsersProductName", resourceCulture);
            }
        }
        
        internal static string TerminalUsersProductNameShort {
            get {
                return ResourceManager.GetString("TerminalUsersProductNameShort", resourceCulture);
            }
        }
        
        internal static string UserSettingsRegistryName {
            get {
                return ResourceManager.GetString("UserSettingsRegistryName", resourceCulture);
            }
        }
    }
}
