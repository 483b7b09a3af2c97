namespace ObroVik.AddIns.xlSelectByColor {
    /// <summary>Select by Color's images, the names its manager and the module read (AddinImages.resx: blank placeholders).</summary>
    internal class AddinImages {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.SelectByColor.AddinImages", typeof(AddinImages).Assembly);
                return resourceMan;
            }
        }

        private static System.Drawing.Icon Icon(string name) { return (System.Drawing.Icon)ResourceManager.GetObject(name); }

        internal static System.Drawing.Icon select_all_16_64 { get { return Icon("select_all_16_64"); } }
        internal static System.Drawing.Icon select_by_value_color_group { get { return Icon("select_by_value_color_group"); } }
        internal static System.Drawing.Icon all_cells_with_the_same_value_all_16_64 { get { return Icon("all_cells_with_the_same_value_all_16_64"); } }
        internal static System.Drawing.Icon all_cells_with_the_same_background_all_16_64 { get { return Icon("all_cells_with_the_same_background_all_16_64"); } }
        internal static System.Drawing.Icon all_cells_with_the_same_font_color_all_16_64 { get { return Icon("all_cells_with_the_same_font_color_all_16_64"); } }
    }
}
