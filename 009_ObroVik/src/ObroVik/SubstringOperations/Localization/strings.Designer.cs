namespace ObroVik.SubstringOperations.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Substring_Operations.Localization.strings", typeof(strings).Assembly);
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

        internal static string ProductHelpLinkAdd {
            get {
                return ResourceManager.GetString("ProductHelpLinkAdd", resourceCulture);
            }
        }

        internal static string ProductHelpLinkExtract {
            get {
                return ResourceManager.GetString("ProductHelpLinkExtract", resourceCulture);
            }
        }

        internal static string ProductHelpLinkRemove {
            get {
                return ResourceManager.GetString("ProductHelpLinkRemove", resourceCulture);
            }
        }

        internal static string ProductHelpLinkRemoveRows {
            get {
                return ResourceManager.GetString("ProductHelpLinkRemoveRows", resourceCulture);
            }
        }

        internal static string ProductHelpLinkReplace {
            get {
                return ResourceManager.GetString("ProductHelpLinkReplace", resourceCulture);
            }
        }

        internal static string ProductNameExtractSubstrings {
            get {
                return ResourceManager.GetString("ProductNameExtractSubstrings", resourceCulture);
            }
        }

        internal static string ProductNameRemoveSubstrings {
            get {
                return ResourceManager.GetString("ProductNameRemoveSubstrings", resourceCulture);
            }
        }

        internal static string ProductNameShort {
            get {
                return ResourceManager.GetString("ProductNameShort", resourceCulture);
            }
        }

        internal static string ProductNameShortAddSubstrings {
            get {
                return ResourceManager.GetString("ProductNameShortAddSubstrings", resourceCulture);
            }
        }

        internal static string ProductNameShortExtractSubstrings {
            get {
                return ResourceManager.GetString("ProductNameShortExtractSubstrings", resourceCulture);
            }
        }

        internal static string ProductNameShortRemoveRowsBySubstrings {
            get {
                return ResourceManager.GetString("ProductNameShortRemoveRowsBySubstrings", resourceCulture);
            }
        }

        internal static string ProductNameShortRemoveSubstrings {
            get {
                return ResourceManager.GetString("ProductNameShortRemoveSubstrings", resourceCulture);
            }
        }

        internal static string ProductNameShortReplaceSubstrings {
            get {
                return ResourceManager.GetString("ProductNameShortReplaceSubstrings", resourceCulture);
            }
        }
    }
}
