namespace ObroVik.SubstringOperations.Localization {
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
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Substring_Operations.Localization.ui", typeof(ui).Assembly);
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

        internal static string AddSubstringsPositionAfter {
            get {
                return ResourceManager.GetString("AddSubstringsPositionAfter", resourceCulture);
            }
        }

        internal static string AddSubstringsPositionAtTheBeginning {
            get {
                return ResourceManager.GetString("AddSubstringsPositionAtTheBeginning", resourceCulture);
            }
        }

        internal static string AddSubstringsPositionAtTheEnd {
            get {
                return ResourceManager.GetString("AddSubstringsPositionAtTheEnd", resourceCulture);
            }
        }

        internal static string AddSubstringsPositionBefore {
            get {
                return ResourceManager.GetString("AddSubstringsPositionBefore", resourceCulture);
            }
        }

        internal static string ClickToExpandCurrentColumn {
            get {
                return ResourceManager.GetString("ClickToExpandCurrentColumn", resourceCulture);
            }
        }

        internal static string ClickToExpandTwoAdjacentColumns {
            get {
                return ResourceManager.GetString("ClickToExpandTwoAdjacentColumns", resourceCulture);
            }
        }

        internal static string checkBoxCaseSensitive {
            get {
                return ResourceManager.GetString("checkBoxCaseSensitive", resourceCulture);
            }
        }

        internal static string checkBoxComma {
            get {
                return ResourceManager.GetString("checkBoxComma", resourceCulture);
            }
        }

        internal static string checkBoxCustom {
            get {
                return ResourceManager.GetString("checkBoxCustom", resourceCulture);
            }
        }

        internal static string checkBoxExtractWithDelimeters {
            get {
                return ResourceManager.GetString("checkBoxExtractWithDelimeters", resourceCulture);
            }
        }

        internal static string checkBoxLineBreak {
            get {
                return ResourceManager.GetString("checkBoxLineBreak", resourceCulture);
            }
        }

        internal static string checkBoxRemoveWithDelimeters {
            get {
                return ResourceManager.GetString("checkBoxRemoveWithDelimeters", resourceCulture);
            }
        }

        internal static string checkBoxReplaceWholeWordsOnly {
            get {
                return ResourceManager.GetString("checkBoxReplaceWholeWordsOnly", resourceCulture);
            }
        }

        internal static string checkBoxReplaceWholeWordsOnlyTip {
            get {
                return ResourceManager.GetString("checkBoxReplaceWholeWordsOnlyTip", resourceCulture);
            }
        }

        internal static string checkBoxSemicolon {
            get {
                return ResourceManager.GetString("checkBoxSemicolon", resourceCulture);
            }
        }

        internal static string checkBoxSpace {
            get {
                return ResourceManager.GetString("checkBoxSpace", resourceCulture);
            }
        }

        internal static string delimiterNoDelimiter {
            get {
                return ResourceManager.GetString("delimiterNoDelimiter", resourceCulture);
            }
        }

        internal static string laPosition {
            get {
                return ResourceManager.GetString("laPosition", resourceCulture);
            }
        }

        internal static string laSelectSourceColumnRange {
            get {
                return ResourceManager.GetString("laSelectSourceColumnRange", resourceCulture);
            }
        }

        internal static string laSelectSubstringsRange {
            get {
                return ResourceManager.GetString("laSelectSubstringsRange", resourceCulture);
            }
        }

        internal static string laSourceColumnRange {
            get {
                return ResourceManager.GetString("laSourceColumnRange", resourceCulture);
            }
        }

        internal static string laSplitWith {
            get {
                return ResourceManager.GetString("laSplitWith", resourceCulture);
            }
        }

        internal static string laSubstringsRange {
            get {
                return ResourceManager.GetString("laSubstringsRange", resourceCulture);
            }
        }

        internal static string rbButtonAddSubstringsOkButtonText {
            get {
                return ResourceManager.GetString("rbButtonAddSubstringsOkButtonText", resourceCulture);
            }
        }

        internal static string rbButtonAddSubstringsSuperTip {
            get {
                return ResourceManager.GetString("rbButtonAddSubstringsSuperTip", resourceCulture);
            }
        }

        internal static string rbButtonAddSubstringsText {
            get {
                return ResourceManager.GetString("rbButtonAddSubstringsText", resourceCulture);
            }
        }

        internal static string rbButtonExtractSubstringsOkButtonText {
            get {
                return ResourceManager.GetString("rbButtonExtractSubstringsOkButtonText", resourceCulture);
            }
        }

        internal static string rbButtonExtractSubstringsSuperTip {
            get {
                return ResourceManager.GetString("rbButtonExtractSubstringsSuperTip", resourceCulture);
            }
        }

        internal static string rbButtonExtractSubstringsText {
            get {
                return ResourceManager.GetString("rbButtonExtractSubstringsText", resourceCulture);
            }
        }

        internal static string rbButtonRemoveRowsBySubstringsOkButtonText {
            get {
                return ResourceManager.GetString("rbButtonRemoveRowsBySubstringsOkButtonText", resourceCulture);
            }
        }

        internal static string rbButtonRemoveRowsBySubstringsSuperTip {
            get {
                return ResourceManager.GetString("rbButtonRemoveRowsBySubstringsSuperTip", resourceCulture);
            }
        }

        internal static string rbButtonRemoveRowsBySubstringsText {
            get {
                return ResourceManager.GetString("rbButtonRemoveRowsBySubstringsText", resourceCulture);
            }
        }

        internal static string rbButtonRemoveSubstringsOkButtonText {
            get {
                return ResourceManager.GetString("rbButtonRemoveSubstringsOkButtonText", resourceCulture);
            }
        }

        internal static string rbButtonRemoveSubstringsSuperTip {
            get {
                return ResourceManager.GetString("rbButtonRemoveSubstringsSuperTip", resourceCulture);
            }
        }

        internal static string rbButtonRemoveSubstringsText {
            get {
                return ResourceManager.GetString("rbButtonRemoveSubstringsText", resourceCulture);
            }
        }

        internal static string rbButtonReplaceSubstringsOkButtonText {
            get {
                return ResourceManager.GetString("rbButtonReplaceSubstringsOkButtonText", resourceCulture);
            }
        }

        internal static string rbButtonReplaceSubstringsSuperTip {
            get {
                return ResourceManager.GetString("rbButtonReplaceSubstringsSuperTip", resourceCulture);
            }
        }

        internal static string rbButtonReplaceSubstringsText {
            get {
                return ResourceManager.GetString("rbButtonReplaceSubstringsText", resourceCulture);
            }
        }

        internal static string rbButtonText {
            get {
                return ResourceManager.GetString("rbButtonText", resourceCulture);
            }
        }

        internal static string rbButtonTextSuperTip {
            get {
                return ResourceManager.GetString("rbButtonTextSuperTip", resourceCulture);
            }
        }
    }
}
