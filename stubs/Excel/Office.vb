' Stands in for the Office object model that Excel hands out (Microsoft.Office.Core): enumerations and language settings.
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Core
	Public Enum MsoTriState : msoTrue = -1 : msoFalse = 0 : msoCTrue = 1 : msoMixed = -2 : msoTriStateToggle = -3 : End Enum
	Public Enum MsoAppLanguageID : msoLanguageIDInstall = 1 : msoLanguageIDUI = 2 : msoLanguageIDHelp = 3 : msoLanguageIDExeMode = 4 : msoLanguageIDUIPrevious = 5 : End Enum
	Public Enum MsoControlType : msoControlButton = 1 : msoControlEdit = 2 : msoControlDropdown = 3 : msoControlComboBox = 4 : msoControlPopup = 10 : End Enum
	Public Enum MsoFileDialogType : msoFileDialogOpen = 1 : msoFileDialogSaveAs = 2 : msoFileDialogFilePicker = 3 : msoFileDialogFolderPicker = 4 : End Enum
	Public Enum MsoPictureColorType : msoPictureMixed = -2 : msoPictureAutomatic = 1 : msoPictureGrayscale = 2 : msoPictureBlackAndWhite = 3 : msoPictureWatermark = 4 : End Enum
	Public Enum MsoShapeType : msoShapeTypeMixed = -2 : msoAutoShape = 1 : msoCallout = 2 : msoChart = 3 : msoComment = 4 : msoFreeform = 5 : msoGroup = 6 : msoEmbeddedOLEObject = 7 : msoFormControl = 8 : msoLine = 9 : msoLinkedOLEObject = 10 : msoLinkedPicture = 11 : msoOLEControlObject = 12 : msoPicture = 13 : msoPlaceholder = 14 : msoTextEffect = 15 : msoMedia = 16 : msoTextBox = 17 : End Enum
	Public Enum MsoAutoShapeType : msoShapeMixed = -2 : msoShapeRectangle = 1 : msoShapeRoundedRectangle = 5 : msoShapeOval = 9 : End Enum

	<ComImport, Guid("000C0353-0000-0000-C000-000000000046")>
	Public Interface LanguageSettings
		ReadOnly Property LanguageID(Id As MsoAppLanguageID) As Integer
	End Interface

	''' <summary>Language settings of the stand-in: the current UI culture.</summary>
	Public Class LanguageSettingsObj
		Implements LanguageSettings
		Public ReadOnly Property LanguageID(Id As MsoAppLanguageID) As Integer Implements LanguageSettings.LanguageID
			Get
				Return Globalization.CultureInfo.CurrentUICulture.LCID
			End Get
		End Property
	End Class
End Namespace
