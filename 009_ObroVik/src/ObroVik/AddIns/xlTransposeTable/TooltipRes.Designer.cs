namespace ObroVik.AddIns.xlTransposeTable {
    /// <summary>Transpose Range's resources under the tool's namespace: the group image the module reads (_TalraRen/Transpose_Range/TooltipRes.resx).</summary>
    internal class TooltipRes {
        internal static System.Drawing.Icon transform_group {
            get { return (System.Drawing.Icon)_TalraRen.Transpose_Range.TooltipRes.ResourceManager.GetObject("transform_group"); }
        }
    }
}
