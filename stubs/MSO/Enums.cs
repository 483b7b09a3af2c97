// Stand-in for the add-in framework's enumerations (ObroVik.MSO). The files spell some members
// in several ways; each spelling names the same value.
namespace ObroVik.MSO
{
	[System.Flags]
	public enum ADXRibbons
	{
		msrExcelWorkbook = 1, adxRibbonXL = 1, adxrbExcelWorkbook = 1, adxrmExcelWorkbook = 1, adxRibbonExcelWorkbook = 1,
		adxRibbonWorkbook = 1, adxrbExcel = 1, msoRibbonExcel = 1, Excel = 1, ADXRibbon_Excel_VersionIndependent = 1, ADXRibbon_XL = 1,
		BuiltInExcelInstance = 1, msoRibbonGroupOnInspector = 2, adxrAllAvailableRibbons = 3
	}

	public enum ADXRibbonXControlSize
	{
		Regular = 0, ControlSizeRegular = 0, ADXRibbonXControlSizeRegular = 0, adxRibbonXControlSizeRegular = 0, xcsMedium = 0,
		Large = 1, ControlSizeLarge = 1, ADXRibbonXControlSizeLarge = 1, RibbonControlSizeLarge = 1, RibbonXControlSizeLarge = 1,
		adxRcsLarge = 1, adxRibbonXControlLarge = 1, adxRibbonXControlSizeLarge = 1, xcsLarge = 1, xrcsLarge = 1
	}

	public enum ADXRibbonXItemSize { Normal = 0, ItemSizeNormal = 0, Large = 1, RibbonControlSizeLarge = 1, RibbonItemSizeLarge = 1, adxRibbonXItemSizeLarge = 1 }

	public enum ADXRibbonXBoxStyle { RibbonXBoxStyleHorizontal, RibbonXBoxStyleVertical }

	public enum ADXMsoButtonStyle { adxMsoButtonAutomatic, adxMsoButtonIcon, adxMsoButtonCaption, adxMsoButtonIconAndCaption }

	public enum ADXMsoButtonState { adxMsoButtonUp, adxMsoButtonDown }

	public enum ADXMsoComboStyle { adxMsoComboNormal, adxMsoComboLabel }

	public enum ADXOfficeHostApp { ohaExcel }

	public enum ADXOfficeVersion { OV_2007 = 12, OV_2010 = 14, OV_2013 = 15, OV_2016 = 16 }

	public enum ADXStartMode { FirstRun, Normal }

	public enum ADXxlCVError { CvNull = 2000, CvDiv0 = 2007, CvValue = 2015, xlCVErrValue = 2015, CvRef = 2023, xlCVErrRef = 2023, CvName = 2029, CvNum = 2036, CvNA = 2042 }

	public enum ADXTargetRegistryHive { trh32Bits, trh64Bits }

	public enum ADXRibbonControlPropertyType { Visible, rcptVisible = Visible, Enabled, Caption, Pressed }

	[System.Flags]
	public enum ADXMsiInstallerUILevels { msiUILevelBasic = 3, msiUILevelHideCancel = 32, msiUILevelEndDialog = 128 }

	public enum ADXClickTwiceUpdateCancelledReasons { UserClicked }
}

namespace ObroVik.XL
{
	public enum ADXExcelTaskPanePosition
	{
		Right, ADXTaskPanePosition_Right = Right, xlPaneRight = Right, edsRight = Right, adxMsoCTPDockPositionRight = Right,
		Left, adxExcelTaskPanePositionLeft = Left, adxMsoCTPDockPositionLeft = Left,
		Bottom, adExcelTaskPanePositionBottom = Bottom, Top, Unknown, GoogleMap = Unknown, adxAtpSystemRange = Unknown
	}

	[System.Flags]
	public enum ADXExcelAllowedDropPositions
	{
		ExcelDoesntCare = 0,
		Left = 1, ADXDropPosition_Left = 1, adxAdpLeft = 1, adxExcelAllowedDropPositionLeft = 1, edsLeft = 1,
		Right = 2, ADXDropPosition_Right = 2, adxAdpRight = 2, adxExcelAllowedDropPositionRight = 2, edsRight = 2,
		Top = 4, adoTop = 4, Bottom = 8, adoBottom = 8
	}

	public enum ADXExcelSplitter { Standard, None }

	public enum ADXRegionBorderStyle
	{
		Standard, None, ADXRegionBorderStyle_None = None, adRegionBorderNone = None, adxNoRegionBorder = None,
		adxRbsNone = None, adxRegionBorderStyleNone = None, ebsNone = None
	}

	public enum ADXRegionState { Hidden, Visible, Docked = Visible, TaskPaneShown = Visible, rgsInTaskPane = Visible, Floating, InWindowDeactivate, advanced }

	public enum ADXKeyFilterAction
	{
		Continue, DefaultAction = Continue, Pass = Continue, PassToHost = Continue, Excel = Continue,
		Local, CancelAndProcessData = Local, TranslateAccelerator, AllVirtualKeys
	}
}
