namespace CompareWorksheets.Localization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.CompareWorksheets.Localization.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string OwnOneDriveError {
            get {
                return ResourceManager.GetString("OwnOneDriveError", resourceCulture);
            }
        }

        internal static string ProductAboutTitle {
            get {
                return ResourceManager.GetString("ProductAboutTitle", resourceCulture);
            }
        }

        internal static string ProductAboutTitleBatch {
            get {
                return ResourceManager.GetString("ProductAboutTitleBatch", resourceCulture);
            }
        }

        internal static string ProductAboutTitleWorkbooks {
            get {
                return ResourceManager.GetString("ProductAboutTitleWorkbooks", resourceCulture);
            }
        }

        internal static string ProductBackupFolder {
            get {
                return ResourceManager.GetString("ProductBackupFolder", resourceCulture);
            }
        }

        internal static string ProductBuyPage {
            get {
                return ResourceManager.GetString("ProductBuyPage", resourceCulture);
            }
        }

        internal static string ProductHelpLink {
            get {
                return ResourceManager.GetString("ProductHelpLink", resourceCulture);
            }
        }

        internal static string ProductHelpLinkMultiple {
            get {
                return ResourceManager.GetString("ProductHelpLinkMultiple", resourceCulture);
            }
        }

        internal static string ProductHelpLinkTwoWorkbooks {
            get {
                return ResourceManager.GetString("ProductHelpLinkTwoWorkbooks", resourceCulture);
            }
        }

        internal static string ProductHelpLinkTwoWorkbooksStep2 {
            get {
                return ResourceManager.GetString("ProductHelpLinkTwoWorkbooksStep2", resourceCulture);
            }
        }

        internal static string ProductHomePage {
            get {
                return ResourceManager.GetString("ProductHomePage", resourceCulture);
            }
        }

        internal static string ProductHomePageMultiple {
            get {
                return ResourceManager.GetString("ProductHomePageMultiple", resourceCulture);
            }
        }

        internal static string ProductHomePageTwoWorkbooks {
            get {
                return ResourceManager.GetString("ProductHomePageTwoWorkbooks", resourceCulture);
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

        internal static string ProductNameShortBatch {
            get {
                return ResourceManager.GetString("ProductNameShortBatch", resourceCulture);
            }
        }

        internal static string ProductNameShortWorkbooks {
            get {
                return ResourceManager.GetString("ProductNameShortWorkbooks", resourceCulture);
            }
        }

        internal static string ProductProtKey {
            get {
                return ResourceManager.GetString("ProductProtKey", resourceCulture);
            }
        }
    }
}
