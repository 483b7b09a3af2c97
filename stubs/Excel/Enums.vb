' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): its enumerations with the values of Excel's type library.
Namespace Microsoft.Office.Interop.Excel
	Public Enum XlApplicationInternational : xlCountryCode = 1 : xlCountrySetting = 2 : xlDecimalSeparator = 3 : xlThousandsSeparator = 4 : xlListSeparator = 5 : xlUpperCaseRowLetter = 6 : xlUpperCaseColumnLetter = 7 : xlLowerCaseRowLetter = 8 : xlLowerCaseColumnLetter = 9 : xlLeftBracket = 10 : xlRightBracket = 11 : xlLeftBrace = 12 : xlRightBrace = 13 : xlColumnSeparator = 14 : xlRowSeparator = 15 : xlAlternateArraySeparator = 16 : xlDateSeparator = 17 : xlTimeSeparator = 18 : xlYearCode = 19 : xlMonthCode = 20 : xlDayCode = 21 : xlHourCode = 22 : xlMinuteCode = 23 : xlSecondCode = 24 : xlCurrencyCode = 25 : xlGeneralFormatName = 26 : xlCurrencyDigits = 27 : xlCurrencyNegative = 28 : xlNoncurrencyDigits = 29 : xlMonthNameChars = 30 : xlWeekdayNameChars = 31 : xlDateOrder = 32 : xl24HourClock = 33 : xlNonEnglishFunctions = 34 : xlMetric = 35 : xlCurrencySpaceBefore = 36 : xlCurrencyBefore = 37 : xlCurrencyMinusSign = 38 : xlCurrencyTrailingZeros = 39 : xlCurrencyLeadingZeros = 40 : xlMonthLeadingZero = 41 : xlDayLeadingZero = 42 : xl4DigitYears = 43 : xlMDY = 44 : xlTimeLeadingZero = 45 : End Enum
	Public Enum XlArrangeStyle : xlArrangeStyleCascade = 7 : xlArrangeStyleHorizontal = -4128 : xlArrangeStyleTiled = 1 : xlArrangeStyleVertical = -4166 : End Enum
	Public Enum XlAutoFillType : xlFillDefault = 0 : xlFillCopy = 1 : xlFillSeries = 2 : xlFillFormats = 3 : xlFillValues = 4 : xlFillDays = 5 : xlFillWeekdays = 6 : xlFillMonths = 7 : xlFillYears = 8 : xlLinearTrend = 9 : xlGrowthTrend = 10 : End Enum
	Public Enum XlAutoFilterOperator : xlAnd = 1 : xlOr = 2 : xlTop10Items = 3 : xlBottom10Items = 4 : xlTop10Percent = 5 : xlBottom10Percent = 6 : xlFilterValues = 7 : xlFilterCellColor = 8 : xlFilterFontColor = 9 : xlFilterIcon = 10 : xlFilterDynamic = 11 : End Enum
	Public Enum XlBorderWeight : xlHairline = 1 : xlThin = 2 : xlMedium = -4138 : xlThick = 4 : End Enum
	Public Enum XlBordersIndex : xlDiagonalDown = 5 : xlDiagonalUp = 6 : xlEdgeLeft = 7 : xlEdgeTop = 8 : xlEdgeBottom = 9 : xlEdgeRight = 10 : xlInsideVertical = 11 : xlInsideHorizontal = 12 : End Enum
	Public Enum XlBuiltInDialog : xlDialogOpen = 1 : xlDialogSaveAs = 5 : xlDialogPageSetup = 7 : xlDialogPrint = 8 : xlDialogSaveWorkbook = 145 : xlDialogChartWizard = 288 : End Enum
	Public Enum XlCalculation : xlCalculationAutomatic = -4105 : xlCalculationManual = -4135 : xlCalculationSemiautomatic = 2 : End Enum
	Public Enum XlCellType : xlCellTypeAllFormatConditions = -4172 : xlCellTypeAllValidation = -4174 : xlCellTypeBlanks = 4 : xlCellTypeComments = -4144 : xlCellTypeConstants = 2 : xlCellTypeFormulas = -4123 : xlCellTypeLastCell = 11 : xlCellTypeSameFormatConditions = -4173 : xlCellTypeSameValidation = -4175 : xlCellTypeVisible = 12 : End Enum
	Public Enum XlColorIndex : xlColorIndexAutomatic = -4105 : xlColorIndexNone = -4142 : End Enum
	Public Enum XlCVError : xlErrNull = 2000 : xlErrDiv0 = 2007 : xlErrValue = 2015 : xlErrRef = 2023 : xlErrName = 2029 : xlErrNum = 2036 : xlErrNA = 2042 : End Enum
	Public Enum XlDeleteShiftDirection : xlShiftToLeft = -4159 : xlShiftUp = -4162 : End Enum
	Public Enum XlDirection : xlDown = -4121 : xlToLeft = -4159 : xlToRight = -4161 : xlUp = -4162 : End Enum
	Public Enum XlEnableSelection : xlNoRestrictions = 0 : xlNoSelection = -4142 : xlUnlockedCells = 1 : End Enum
	Public Enum XlErrorChecks : xlEvaluateToError = 1 : xlTextDate = 2 : xlNumberAsText = 3 : xlInconsistentFormula = 4 : xlOmittedCells = 5 : xlUnlockedFormulaCells = 6 : xlEmptyCellReferences = 7 : xlListDataValidation = 8 : xlInconsistentListFormula = 9 : End Enum
	Public Enum XlFileFormat : xlSYLK = 2 : xlCSV = 6 : xlDIF = 9 : xlTemplate = 17 : xlAddIn = 18 : xlTextMac = 19 : xlTextWindows = 20 : xlTextMSDOS = 21 : xlCSVMac = 22 : xlCSVWindows = 23 : xlCSVMSDOS = 24 : xlTextPrinter = 36 : xlUnicodeText = 42 : xlExcel9795 = 43 : xlHtml = 44 : xlWebArchive = 45 : xlXMLSpreadsheet = 46 : xlExcel12 = 50 : xlOpenXMLWorkbook = 51 : xlWorkbookDefault = 51 : xlOpenXMLWorkbookMacroEnabled = 52 : xlOpenXMLTemplateMacroEnabled = 53 : xlOpenXMLTemplate = 54 : xlOpenXMLAddIn = 55 : xlExcel8 = 56 : xlOpenDocumentSpreadsheet = 60 : xlCSVUTF8 = 62 : xlCurrentPlatformText = -4158 : xlWorkbookNormal = -4143 : End Enum
	Public Enum XlFindLookIn : xlComments = -4144 : xlFormulas = -4123 : xlValues = -4163 : End Enum
	Public Enum XlHAlign : xlHAlignCenter = -4108 : xlHAlignCenterAcrossSelection = 7 : xlHAlignDistributed = -4117 : xlHAlignFill = 5 : xlHAlignGeneral = 1 : xlHAlignJustify = -4130 : xlHAlignLeft = -4131 : xlHAlignRight = -4152 : End Enum
	Public Enum XlVAlign : xlVAlignBottom = -4107 : xlVAlignCenter = -4108 : xlVAlignDistributed = -4117 : xlVAlignJustify = -4130 : xlVAlignTop = -4160 : End Enum
	Public Enum XlInsertFormatOrigin : xlFormatFromLeftOrAbove = 0 : xlFormatFromRightOrBelow = 1 : End Enum
	Public Enum XlInsertShiftDirection : xlShiftDown = -4121 : xlShiftToRight = -4161 : End Enum
	Public Enum XlLineStyle : xlContinuous = 1 : xlDash = -4115 : xlDashDot = 4 : xlDashDotDot = 5 : xlDot = -4118 : xlDouble = -4119 : xlLineStyleNone = -4142 : xlSlantDashDot = 13 : End Enum
	Public Enum XlLink : xlExcelLinks = 1 : xlOLELinks = 2 : xlPublishers = 5 : xlSubscribers = 6 : End Enum
	Public Enum XlLinkInfo : xlUpdateState = 1 : xlEditionDate = 2 : xlLinkInfoStatus = 3 : End Enum
	Public Enum XlListObjectSourceType : xlSrcExternal = 0 : xlSrcRange = 1 : xlSrcXml = 2 : xlSrcQuery = 3 : xlSrcModel = 4 : End Enum
	Public Enum XlLookAt : xlWhole = 1 : xlPart = 2 : End Enum
	Public Enum XlMousePointer : xlDefault = -4143 : xlNorthwestArrow = 1 : xlWait = 2 : xlIBeam = 3 : End Enum
	Public Enum XlPageOrientation : xlPortrait = 1 : xlLandscape = 2 : End Enum
	Public Enum XlPaperSize : xlPaperLetter = 1 : xlPaperLetterSmall = 2 : xlPaperTabloid = 3 : xlPaperLedger = 4 : xlPaperLegal = 5 : xlPaperStatement = 6 : xlPaperExecutive = 7 : xlPaperA3 = 8 : xlPaperA4 = 9 : xlPaperA4Small = 10 : xlPaperA5 = 11 : xlPaperB4 = 12 : xlPaperB5 = 13 : xlPaperFolio = 14 : xlPaperQuarto = 15 : xlPaper10x14 = 16 : xlPaper11x17 = 17 : xlPaperNote = 18 : xlPaperEnvelope9 = 19 : xlPaperEnvelope10 = 20 : xlPaperEnvelope11 = 21 : xlPaperEnvelope12 = 22 : xlPaperEnvelope14 = 23 : xlPaperCsheet = 24 : xlPaperDsheet = 25 : xlPaperEsheet = 26 : xlPaperEnvelopeDL = 27 : xlPaperEnvelopeC5 = 28 : xlPaperEnvelopeC3 = 29 : xlPaperEnvelopeC4 = 30 : xlPaperEnvelopeC6 = 31 : xlPaperEnvelopeC65 = 32 : xlPaperEnvelopeB4 = 33 : xlPaperEnvelopeB5 = 34 : xlPaperEnvelopeB6 = 35 : xlPaperEnvelopeItaly = 36 : xlPaperEnvelopeMonarch = 37 : xlPaperEnvelopePersonal = 38 : xlPaperFanfoldUS = 39 : xlPaperFanfoldStdGerman = 40 : xlPaperFanfoldLegalGerman = 41 : xlPaperUser = 256 : End Enum
	Public Enum XlPasteSpecialOperation : xlPasteSpecialOperationAdd = 2 : xlPasteSpecialOperationDivide = 5 : xlPasteSpecialOperationMultiply = 4 : xlPasteSpecialOperationNone = -4142 : xlPasteSpecialOperationSubtract = 3 : End Enum
	Public Enum XlPasteType : xlPasteAll = -4104 : xlPasteAllExceptBorders = 7 : xlPasteAllUsingSourceTheme = 13 : xlPasteColumnWidths = 8 : xlPasteComments = -4144 : xlPasteFormats = -4122 : xlPasteFormulas = -4123 : xlPasteFormulasAndNumberFormats = 11 : xlPasteValidation = 6 : xlPasteValues = -4163 : xlPasteValuesAndNumberFormats = 12 : xlPasteAllMergingConditionalFormats = 14 : End Enum
	Public Enum XlPattern : xlPatternAutomatic = -4105 : xlPatternChecker = 9 : xlPatternCrissCross = 16 : xlPatternDown = -4121 : xlPatternGray16 = 17 : xlPatternGray25 = -4124 : xlPatternGray50 = -4125 : xlPatternGray75 = -4126 : xlPatternGray8 = 18 : xlPatternGrid = 15 : xlPatternHorizontal = -4128 : xlPatternLightDown = 13 : xlPatternLightHorizontal = 11 : xlPatternLightUp = 14 : xlPatternLightVertical = 12 : xlPatternNone = -4142 : xlPatternSemiGray75 = 10 : xlPatternSolid = 1 : xlPatternUp = -4162 : xlPatternVertical = -4166 : xlPatternLinearGradient = 4000 : xlPatternRectangularGradient = 4001 : End Enum
	Public Enum XlPlacement : xlMoveAndSize = 1 : xlMove = 2 : xlFreeFloating = 3 : End Enum
	Public Enum XlRangeValueDataType : xlRangeValueDefault = 10 : xlRangeValueXMLSpreadsheet = 11 : xlRangeValueMSPersistXML = 12 : End Enum
	Public Enum XlReferenceStyle : xlA1 = 1 : xlR1C1 = -4150 : End Enum
	Public Enum XlReferenceType : xlAbsolute = 1 : xlAbsRowRelColumn = 2 : xlRelRowAbsColumn = 3 : xlRelative = 4 : End Enum
	Public Enum XlSaveAsAccessMode : xlNoChange = 1 : xlShared = 2 : xlExclusive = 3 : End Enum
	Public Enum XlSaveConflictResolution : xlUserResolution = 1 : xlLocalSessionChanges = 2 : xlOtherSessionChanges = 3 : End Enum
	Public Enum XlSearchDirection : xlNext = 1 : xlPrevious = 2 : End Enum
	Public Enum XlSearchOrder : xlByRows = 1 : xlByColumns = 2 : End Enum
	Public Enum XlSheetType : xlChart = -4109 : xlDialogSheet = -4116 : xlExcel4IntlMacroSheet = 4 : xlExcel4MacroSheet = 3 : xlWorksheet = -4167 : End Enum
	Public Enum XlSheetVisibility : xlSheetHidden = 0 : xlSheetVeryHidden = 2 : xlSheetVisible = -1 : End Enum
	Public Enum XlSortDataOption : xlSortNormal = 0 : xlSortTextAsNumbers = 1 : End Enum
	Public Enum XlSortMethod : xlPinYin = 1 : xlStroke = 2 : End Enum
	Public Enum XlSortOrder : xlAscending = 1 : xlDescending = 2 : End Enum
	Public Enum XlSortOrientation : xlSortColumns = 1 : xlSortRows = 2 : End Enum
	Public Enum XlSpecialCellsValue : xlNumbers = 1 : xlTextValues = 2 : xlLogical = 4 : xlErrors = 16 : End Enum
	Public Enum XlWindowState : xlMaximized = -4137 : xlMinimized = -4140 : xlNormal = -4143 : End Enum
	Public Enum XlWindowView : xlNormalView = 1 : xlPageBreakPreview = 2 : xlPageLayoutView = 3 : End Enum
	Public Enum XlYesNoGuess : xlGuess = 0 : xlYes = 1 : xlNo = 2 : End Enum
End Namespace
