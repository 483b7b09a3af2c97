namespace ObroVik.AddIns.XL
{
	/// <summary>Error codes of EAdxExcelUtilsException (ErrorCode) that the compare tool tells apart.</summary>
	public enum EErrorCode { EmptySelection = 1 }
	public enum EAdxExcelUtilsErrorMode { WithSelectRange_WrongSelection = 2 }
}
