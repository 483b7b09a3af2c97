' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): chart sheets and dialog sheets, the kinds of sheet
' besides worksheets that a workbook's Sheets may hold. The stand-in's workbooks hold worksheets only.
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel
	<ComImport, Guid("000208D6-0000-0000-C000-000000000046")>
	Public Interface _Chart
		Property Name As String
		Property Visible As XlSheetVisibility
	End Interface

	<ComImport, Guid("000208AF-0000-0000-C000-000000000046")>
	Public Interface DialogSheet
		Property Name As String
		Property Visible As XlSheetVisibility
	End Interface
End Namespace
