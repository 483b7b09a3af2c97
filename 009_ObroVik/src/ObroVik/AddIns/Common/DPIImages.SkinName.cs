namespace ObroVik.AddIns.Common
{
	internal static partial class DPIImages
	{
		/// <summary>
		/// The suite's skin (the one its modules' designers give their look and feel).
		/// </summary>
		internal const string SkinName = "Ixnenex_Blue1";
	}
}
