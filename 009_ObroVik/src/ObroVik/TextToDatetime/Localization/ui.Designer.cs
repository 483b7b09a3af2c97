namespace ObroVik.TextToDatetime.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ui {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ui() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.TextToDatetime.Localization.ui", typeof(ui).Assembly);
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

        internal static string rbCaption {
            get {
                return ResourceManager.GetString("rbCaption", resourceCulture);
            }
        }

        internal static string rbSuperTip {
            get {
                return ResourceManager.GetString("rbSuperTip", resourceCulture);
            }
        }

        internal static string labelSelectRange {
            get {
                return ResourceManager.GetString("labelSelectRange", resourceCulture);
            }
        }

        internal static string buttonOK {
            get {
                return ResourceManager.GetString("buttonOK", resourceCulture);
            }
        }

        internal static string laPleaseSelectTheBaseDateFormat {
            get {
                return ResourceManager.GetString("laPleaseSelectTheBaseDateFormat", resourceCulture);
            }
        }

        internal static string checkBoxExcludeTime {
            get {
                return ResourceManager.GetString("checkBoxExcludeTime", resourceCulture);
            }
        }

        internal static string checkBoxMarkNotConvertedCells {
            get {
                return ResourceManager.GetString("checkBoxMarkNotConvertedCells", resourceCulture);
            }
        }

        internal static string chUseTheSelectedDateOrderAsDefaultSetting {
            get {
                return ResourceManager.GetString("chUseTheSelectedDateOrderAsDefaultSetting", resourceCulture);
            }
        }

        internal static string sequenceMDY {
            get {
                return ResourceManager.GetString("sequenceMDY", resourceCulture);
            }
        }

        internal static string sequenceDMY {
            get {
                return ResourceManager.GetString("sequenceDMY", resourceCulture);
            }
        }

        internal static string sequenceYDM {
            get {
                return ResourceManager.GetString("sequenceYDM", resourceCulture);
            }
        }

        internal static string sequenceYMD {
            get {
                return ResourceManager.GetString("sequenceYMD", resourceCulture);
            }
        }
    }
}
