namespace ObroVik.AddIns.xlTransposeTable {
    /// <summary>The transform tools' images (TooltipRes.resx holds blank placeholders).</summary>
    internal class TooltipRes {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ObroVik.AddIns.xlTransposeTable.TooltipRes", typeof(TooltipRes).Assembly);
                return resourceMan;
            }
        }
        internal static global::System.Drawing.Bitmap transform_group { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("transform_group"); } }
    }
}
