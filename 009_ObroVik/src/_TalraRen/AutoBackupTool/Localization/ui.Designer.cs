namespace _TalraRen.AutoBackupTool.Localization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ui {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ui() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.AutoBackupTool.Localization.ui", typeof(ui).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AlertPaneDescription {
            get {
                return ResourceManager.GetString("AlertPaneDescription", resourceCulture);
            }
        }
        
        internal static string AlertPaneDescriptionCaption {
            get {
                return ResourceManager.GetString("AlertPaneDescriptionCaption", resourceCulture);
            }
        }
        
        internal static string AlertPaneDescriptionHeader {
            get {
                return ResourceManager.GetString("AlertPaneDescriptionHeader", resourceCulture);
            }
        }
        
        internal static string AlertPaneDescriptionRow1 {
            get {
                return ResourceManager.GetString("AlertPaneDescriptionRow1", resourceCulture);
            }
        }
        
        internal static string AlertPaneDescriptionRow2 {
            get {
                return ResourceManager.GetString("AlertPaneDescriptionRow2", resourceCulture);
            }
        }
        
        internal static string AlertPaneDescriptionRow3 {
            get {
                return ResourceManager.GetString("AlertPaneDescriptionRow3", resourceCulture);
            }
        }
        
        internal static string AutoBackupPanelCaption {
            get {
                return ResourceManager.GetString("AutoBackupPanelCaption", resourceCulture);
            }
        }
        
        internal static string BeforeOperationColumnCaption {
            get {
                return ResourceManager.GetString("BeforeOperationColumnCaption", resourceCulture);
            }
        }
        
        internal static string DateTimeColumnCaption {
            get {
                return ResourceManager.GetString("DateTimeColumnCaption", resourceCulture);
            }
        }
        
        internal static string ManualBackup {
            get {
                return ResourceManager.GetString("ManualBackup", resourceCulture);
            }
        }
        
        internal static string OpenBackupButtonToolTip {
            get {
                return ResourceManager.GetString("OpenBackupButtonToolTip", resourceCulture);
            }
        }
        
        internal static string OpenOriginalWorkbookButtonCaption {
            get {
                return ResourceManager.GetString("OpenOriginalWorkbookButtonCaption", resourceCulture);
            }
        }
        
        internal static string RestoreButtonCaption {
            get {
                return ResourceManager.GetString("RestoreButtonCaption", resourceCulture);
            }
        }
        
        internal static string SaveAsButtonCaption {
            get {
                return ResourceManager.GetString("SaveAsButtonCaption", resourceCulture);
            }
        }
        
        internal static string SeeAllBackupsText {
            get {
                return ResourceManager.GetString("SeeAllBackupsText", resourceCulture);
            }
        }
        
        internal static string SeeAllBackupsToolTip {
            get {
                return ResourceManager.GetString("SeeAllBackupsToolTip", resourceCulture);
            }
        }
    }
}
