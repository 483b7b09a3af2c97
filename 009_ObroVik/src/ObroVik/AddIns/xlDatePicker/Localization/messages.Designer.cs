namespace ObroVik.AddIns.xlDatePicker.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal messages() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.ToolBox.DatePicker.Localization.messages", typeof(messages).Assembly);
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

        internal static string AddDaysWeeksMonthsYears {
            get {
                return ResourceManager.GetString("AddDaysWeeksMonthsYears", resourceCulture);
            }
        }

        internal static string CalculateDate {
            get {
                return ResourceManager.GetString("CalculateDate", resourceCulture);
            }
        }

        internal static string ClickToSelect {
            get {
                return ResourceManager.GetString("ClickToSelect", resourceCulture);
            }
        }

        internal static string CloseConfirm {
            get {
                return ResourceManager.GetString("CloseConfirm", resourceCulture);
            }
        }

        internal static string DatePickerIsNowActive {
            get {
                return ResourceManager.GetString("DatePickerIsNowActive", resourceCulture);
            }
        }

        internal static string DisplayDateInCalendar {
            get {
                return ResourceManager.GetString("DisplayDateInCalendar", resourceCulture);
            }
        }

        internal static string InsertResultToCell {
            get {
                return ResourceManager.GetString("InsertResultToCell", resourceCulture);
            }
        }

        internal static string OutOfValidRange {
            get {
                return ResourceManager.GetString("OutOfValidRange", resourceCulture);
            }
        }

        internal static string SwitchToDatePicker {
            get {
                return ResourceManager.GetString("SwitchToDatePicker", resourceCulture);
            }
        }
    }
}
