namespace ObroVik.AddIns.Common.XL
{
	/// <summary>
	/// The suite (the collection) as its tools name it to the uninstall and trial forms.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class CollectionInfoPro
	{
		public static readonly string ProductUninstallCode = IxnenexAddinBuyNowUrlCode.CollectionForExcelPro.ToString();
	}
}
