namespace _TalraRen {
    /// <summary>The suite's images (AddinImages.resx holds blank placeholders).</summary>
    internal class AddinImages {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("_TalraRen.AddinImages", typeof(AddinImages).Assembly);
                return resourceMan;
            }
        }
        internal static global::System.Drawing.Icon backups_all { get { return (global::System.Drawing.Icon)ResourceManager.GetObject("backups_all"); } }
        internal static global::System.Drawing.Bitmap buy_now_percent_all_16_64 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("buy_now_percent_all_16_64"); } }
        internal static global::System.Drawing.Bitmap help_all_16_64 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("help_all_16_64"); } }
        internal static global::System.Drawing.Bitmap key_all_16_64 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("key_all_16_64"); } }
        internal static global::System.Drawing.Bitmap options_all_16_64 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("options_all_16_64"); } }
        internal static global::System.Drawing.Bitmap rg_calculate_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_calculate_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_date_and_time_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_date_and_time_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_dedupe_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_dedupe_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_manage_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_manage_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_merge_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_merge_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_search_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_search_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_text_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_text_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_transform_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_transform_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_ultimate_suite_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_ultimate_suite_all_16_32"); } }
        internal static global::System.Drawing.Bitmap rg_utilities_all_16_32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rg_utilities_all_16_32"); } }
        internal static global::System.Drawing.Bitmap xl_suite { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("xl_suite"); } }
        internal static global::System.Drawing.Bitmap mb_warning_96 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mb_warning_96"); } }
        internal static global::System.Drawing.Bitmap mb_warning_120 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mb_warning_120"); } }
        internal static global::System.Drawing.Bitmap mb_warning_144 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mb_warning_144"); } }
        internal static global::System.Drawing.Bitmap mb_warning_168 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mb_warning_168"); } }
        internal static global::System.Drawing.Bitmap mb_warning_192 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mb_warning_192"); } }
    }
}
