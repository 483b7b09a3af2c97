namespace ObroVik.AddIns.xlRandomFill {
	/// <summary>Strongly typed access to AddinImages.resx: the picture of the ribbon button, the pane and the messages.</summary>
	internal class AddinImages {
		private static global::System.Resources.ResourceManager resourceMan;
		internal static global::System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("_TalraRen.Random_Fill.AddinImages", typeof(AddinImages).Assembly));
		internal static global::System.Drawing.Bitmap random_generator_all_16_64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("random_generator_all_16_64");
	}
}
