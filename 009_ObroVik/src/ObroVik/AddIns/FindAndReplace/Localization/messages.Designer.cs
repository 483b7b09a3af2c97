namespace ObroVik.AddIns.FindAndReplace.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_TalraRen.Find_and_Replace.Localization.messages", typeof(messages).Assembly);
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
        
        internal static string msgFinalWorkbooks {
            get {
                return ResourceManager.GetString("msgFinalWorkbooks", resourceCulture);
            }
        }
        
        internal static string msgNotValueChanged1 {
            get {
                return ResourceManager.GetString("msgNotValueChanged1", resourceCulture);
            }
        }
        
        internal static string msgNotValueChangedFormat {
            get {
                return ResourceManager.GetString("msgNotValueChangedFormat", resourceCulture);
            }
        }
        
        internal static string msgProtectedCell {
            get {
                return ResourceManager.GetString("msgProtectedCell", resourceCulture);
            }
        }
        
        internal static string msgProtectedCells {
            get {
                return ResourceManager.GetString("msgProtectedCells", resourceCulture);
            }
        }
        
        internal static string msgRefreshContent {
            get {
                return ResourceManager.GetString("msgRefreshContent", resourceCulture);
            }
        }
    }
}
