namespace ObroVik.AddIns.xlDatePicker.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ui {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ui() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.ToolBox.DatePicker.Localization.ui", typeof(ui).Assembly);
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

        internal static string After {
            get {
                return ResourceManager.GetString("After", resourceCulture);
            }
        }

        internal static string Before {
            get {
                return ResourceManager.GetString("Before", resourceCulture);
            }
        }

        internal static string ButtonClose {
            get {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }

        internal static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }

        internal static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }

        internal static string Full {
            get {
                return ResourceManager.GetString("Full", resourceCulture);
            }
        }

        internal static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        internal static string Months {
            get {
                return ResourceManager.GetString("Months", resourceCulture);
            }
        }

        internal static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }

        internal static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }

        internal static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }

        internal static string Weeks {
            get {
                return ResourceManager.GetString("Weeks", resourceCulture);
            }
        }

        internal static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }

        internal static string Years {
            get {
                return ResourceManager.GetString("Years", resourceCulture);
            }
        }

        internal static string contextMenuSelectDate {
            get {
                return ResourceManager.GetString("contextMenuSelectDate", resourceCulture);
            }
        }

        internal static string ribbonButtonCaption {
            get {
                return ResourceManager.GetString("ribbonButtonCaption", resourceCulture);
            }
        }

        internal static string ribbonButtonScreenTip {
            get {
                return ResourceManager.GetString("ribbonButtonScreenTip", resourceCulture);
            }
        }

        internal static string ribbonButtonSuperTip {
            get {
                return ResourceManager.GetString("ribbonButtonSuperTip", resourceCulture);
            }
        }

        internal static string ribbonGroupCaption {
            get {
                return ResourceManager.GetString("ribbonGroupCaption", resourceCulture);
            }
        }
    }
}
