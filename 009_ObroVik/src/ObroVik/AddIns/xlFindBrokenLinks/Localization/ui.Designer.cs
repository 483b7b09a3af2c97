namespace ObroVik.AddIns.xlFindBrokenLinks.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings (the window's texts).
    /// </summary>
    internal class ui {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.ToolBox.Find_Broken_Links.Localization.ui", typeof(ui).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string FormName {
            get {
                return ResourceManager.GetString("FormName", resourceCulture);
            }
        }

        internal static string FormNameSelectLocation {
            get {
                return ResourceManager.GetString("FormNameSelectLocation", resourceCulture);
            }
        }

        internal static string ProgBarCaptionFill {
            get {
                return ResourceManager.GetString("ProgBarCaptionFill", resourceCulture);
            }
        }

        internal static string ProgBarCaptionFillTree {
            get {
                return ResourceManager.GetString("ProgBarCaptionFillTree", resourceCulture);
            }
        }

        internal static string RibbonTabSingleNameShort {
            get {
                return ResourceManager.GetString("RibbonTabSingleNameShort", resourceCulture);
            }
        }

        internal static string adxRibbonButton1Caption {
            get {
                return ResourceManager.GetString("adxRibbonButton1Caption", resourceCulture);
            }
        }

        internal static string adxRibbonButton1ScreenTip {
            get {
                return ResourceManager.GetString("adxRibbonButton1ScreenTip", resourceCulture);
            }
        }

        internal static string adxRibbonButton1SuperTip {
            get {
                return ResourceManager.GetString("adxRibbonButton1SuperTip", resourceCulture);
            }
        }

        internal static string adxRibbonGroup1Caption {
            get {
                return ResourceManager.GetString("adxRibbonGroup1Caption", resourceCulture);
            }
        }

        internal static string btnCancelText {
            get {
                return ResourceManager.GetString("btnCancelText", resourceCulture);
            }
        }

        internal static string btnFindLinksText {
            get {
                return ResourceManager.GetString("btnFindLinksText", resourceCulture);
            }
        }

        internal static string btnOKText {
            get {
                return ResourceManager.GetString("btnOKText", resourceCulture);
            }
        }

        internal static string chEditBrokenOnlyCaption {
            get {
                return ResourceManager.GetString("chEditBrokenOnlyCaption", resourceCulture);
            }
        }

        internal static string contextItemChangePath {
            get {
                return ResourceManager.GetString("contextItemChangePath", resourceCulture);
            }
        }

        internal static string contextItemChangeSheet {
            get {
                return ResourceManager.GetString("contextItemChangeSheet", resourceCulture);
            }
        }

        internal static string contextItemChangeWorkbook {
            get {
                return ResourceManager.GetString("contextItemChangeWorkbook", resourceCulture);
            }
        }

        internal static string contextItemOpenSource {
            get {
                return ResourceManager.GetString("contextItemOpenSource", resourceCulture);
            }
        }

        internal static string labelSelectLocationText {
            get {
                return ResourceManager.GetString("labelSelectLocationText", resourceCulture);
            }
        }

        internal static string linkTypeAll {
            get {
                return ResourceManager.GetString("linkTypeAll", resourceCulture);
            }
        }

        internal static string linkTypeFile {
            get {
                return ResourceManager.GetString("linkTypeFile", resourceCulture);
            }
        }

        internal static string linkTypeReference {
            get {
                return ResourceManager.GetString("linkTypeReference", resourceCulture);
            }
        }

        internal static string linkTypeThisDocument {
            get {
                return ResourceManager.GetString("linkTypeThisDocument", resourceCulture);
            }
        }

        internal static string treeListColumn2Caption {
            get {
                return ResourceManager.GetString("treeListColumn2Caption", resourceCulture);
            }
        }

        internal static string treeListColumnAddressCaption {
            get {
                return ResourceManager.GetString("treeListColumnAddressCaption", resourceCulture);
            }
        }

        internal static string treeListColumnPathCaption {
            get {
                return ResourceManager.GetString("treeListColumnPathCaption", resourceCulture);
            }
        }
    }
}
