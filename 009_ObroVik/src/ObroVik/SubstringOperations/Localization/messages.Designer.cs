namespace ObroVik.SubstringOperations.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal messages() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Substring_Operations.Localization.messages", typeof(messages).Assembly);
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

        internal static string msgCannotOverlap {
            get {
                return ResourceManager.GetString("msgCannotOverlap", resourceCulture);
            }
        }

        internal static string msgPromptDialogSelectSourceFirstRange {
            get {
                return ResourceManager.GetString("msgPromptDialogSelectSourceFirstRange", resourceCulture);
            }
        }

        internal static string msgPromptDialogSelectSourceParamsRange {
            get {
                return ResourceManager.GetString("msgPromptDialogSelectSourceParamsRange", resourceCulture);
            }
        }

        internal static string msgSubstringRangeShouldBeTwoColumns {
            get {
                return ResourceManager.GetString("msgSubstringRangeShouldBeTwoColumns", resourceCulture);
            }
        }
    }
}
