' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): the in-memory Application, its Workbooks (new, open from and save to CSV) and the application events.
Imports System.Collections
Imports Microsoft.Office.Interop.Excel.StandIn
Imports System.Collections.Generic
Imports System.Globalization
Imports System.IO
Imports System.Linq
Imports System.Runtime.InteropServices
Imports System.Text
Imports D = System.Runtime.CompilerServices.DynamicAttribute

Namespace Microsoft.Office.Interop.Excel
	Public Delegate Sub AppEvents_NewWorkbookEventHandler(Wb As Workbook)
	Public Delegate Sub AppEvents_SheetSelectionChangeEventHandler(Sh As Object, Target As Range)
	Public Delegate Sub AppEvents_SheetBeforeDoubleClickEventHandler(Sh As Object, Target As Range, ByRef Cancel As Boolean)
	Public Delegate Sub AppEvents_SheetBeforeRightClickEventHandler(Sh As Object, Target As Range, ByRef Cancel As Boolean)
	Public Delegate Sub AppEvents_SheetActivateEventHandler(Sh As Object)
	Public Delegate Sub AppEvents_SheetDeactivateEventHandler(Sh As Object)
	Public Delegate Sub AppEvents_SheetCalculateEventHandler(Sh As Object)
	Public Delegate Sub AppEvents_SheetChangeEventHandler(Sh As Object, Target As Range)
	Public Delegate Sub AppEvents_WorkbookOpenEventHandler(Wb As Workbook)
	Public Delegate Sub AppEvents_WorkbookActivateEventHandler(Wb As Workbook)
	Public Delegate Sub AppEvents_WorkbookDeactivateEventHandler(Wb As Workbook)
	Public Delegate Sub AppEvents_WorkbookBeforeCloseEventHandler(Wb As Workbook, ByRef Cancel As Boolean)
	Public Delegate Sub AppEvents_WorkbookBeforeSaveEventHandler(Wb As Workbook, SaveAsUI As Boolean, ByRef Cancel As Boolean)
	Public Delegate Sub AppEvents_WorkbookNewSheetEventHandler(Wb As Workbook, Sh As Object)
	Public Delegate Sub AppEvents_WindowActivateEventHandler(Wb As Workbook, Wn As Window)
	Public Delegate Sub AppEvents_WindowDeactivateEventHandler(Wb As Workbook, Wn As Window)

	<ComImport, Guid("00024413-0000-0000-C000-000000000046")>
	Public Interface AppEvents_Event
		Event NewWorkbook As AppEvents_NewWorkbookEventHandler
		Event SheetSelectionChange As AppEvents_SheetSelectionChangeEventHandler
		Event SheetBeforeDoubleClick As AppEvents_SheetBeforeDoubleClickEventHandler
		Event SheetBeforeRightClick As AppEvents_SheetBeforeRightClickEventHandler
		Event SheetActivate As AppEvents_SheetActivateEventHandler
		Event SheetDeactivate As AppEvents_SheetDeactivateEventHandler
		Event SheetCalculate As AppEvents_SheetCalculateEventHandler
		Event SheetChange As AppEvents_SheetChangeEventHandler
		Event WorkbookOpen As AppEvents_WorkbookOpenEventHandler
		Event WorkbookActivate As AppEvents_WorkbookActivateEventHandler
		Event WorkbookDeactivate As AppEvents_WorkbookDeactivateEventHandler
		Event WorkbookBeforeClose As AppEvents_WorkbookBeforeCloseEventHandler
		Event WorkbookBeforeSave As AppEvents_WorkbookBeforeSaveEventHandler
		Event WorkbookNewSheet As AppEvents_WorkbookNewSheetEventHandler
		Event WindowActivate As AppEvents_WindowActivateEventHandler
		Event WindowDeactivate As AppEvents_WindowDeactivateEventHandler
	End Interface

	<ComImport, Guid("000208D5-0000-0000-C000-000000000046")>
	Public Interface _Application
		ReadOnly Property Application As Application
		<D> ReadOnly Property Parent As <D> Object
		ReadOnly Property Workbooks As Workbooks
		ReadOnly Property ActiveWorkbook As Workbook
		<D> ReadOnly Property ActiveSheet As <D> Object
		ReadOnly Property ActiveCell As Range
		<D> ReadOnly Property Selection As <D> Object
		ReadOnly Property ActiveWindow As Window
		ReadOnly Property Windows As Windows
		ReadOnly Property Sheets As Sheets
		ReadOnly Property Worksheets As Sheets
		ReadOnly Property Cells As Range
		ReadOnly Property Rows As Range
		ReadOnly Property Columns As Range
		ReadOnly Property Names As Names
		ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
		Property ScreenUpdating As Boolean
		Property DisplayAlerts As Boolean
		Property SheetsInNewWorkbook As Integer
		Property EnableEvents As Boolean
		Property Interactive As Boolean
		Property Visible As Boolean
		Property UserControl As Boolean
		Property Calculation As XlCalculation
		ReadOnly Property Ready As Boolean
		Property Cursor As XlMousePointer
		Property ReferenceStyle As XlReferenceStyle
		<D> Property StatusBar As <D> Object
		Property DecimalSeparator As String
		Property ThousandsSeparator As String
		Property UseSystemSeparators As Boolean
		ReadOnly Property Version As String
		ReadOnly Property Build As Integer
		ReadOnly Property Name As String
		<D> Property Caption As <D> Object
		ReadOnly Property Hwnd As Integer
		<D> ReadOnly Property International(Optional Index As Object = Nothing) As <D> Object
		Function Intersect(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range
		Function Union(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range
		Sub Quit()
		<D> Property CutCopyMode As <D> Object
		ReadOnly Property AddIns As AddIns
		Property PrintCommunication As Boolean
		Property DefaultFilePath As String
		Function GetSaveAsFilename(Optional InitialFilename As Object = Nothing, Optional FileFilter As Object = Nothing, Optional FilterIndex As Object = Nothing, Optional Title As Object = Nothing, Optional ButtonText As Object = Nothing) As <D> Object
		ReadOnly Property CommandBars As Microsoft.Office.Core.CommandBars
		ReadOnly Property Dialogs As Dialogs
		ReadOnly Property WorksheetFunction As WorksheetFunction
		ReadOnly Property LanguageSettings As Microsoft.Office.Core.LanguageSettings
		ReadOnly Property FileDialog(fileDialogType As Microsoft.Office.Core.MsoFileDialogType) As Microsoft.Office.Core.FileDialog
		Function ConvertFormula(Formula As Object, FromReferenceStyle As XlReferenceStyle, Optional ToReferenceStyle As Object = Nothing, Optional ToAbsolute As Object = Nothing, Optional RelativeTo As Object = Nothing) As <D> Object
		Function Evaluate(Name As Object) As <D> Object
		Function InputBox(Prompt As String, Optional Title As Object = Nothing, Optional [Default] As Object = Nothing, Optional Left As Object = Nothing, Optional Top As Object = Nothing, Optional HelpFile As Object = Nothing, Optional HelpContextID As Object = Nothing, Optional Type As Object = Nothing) As <D> Object
		Function Run(Optional Macro As Object = Nothing, Optional Arg1 As Object = Nothing, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing) As <D> Object
		Function RegisterXLL(Filename As String) As Boolean
		Sub OnUndo(Text As String, Procedure As String)
	End Interface

	<ComImport, Guid("000208D5-0000-0000-C000-000000000047"), CoClass(GetType(ApplicationClass))>
	Public Interface Application
		Inherits _Application, AppEvents_Event
	End Interface

	''' <summary>The in-memory Excel application. The host raises its events through the Raise... methods.</summary>
	Public Class ApplicationClass
		Implements Application
		Public ReadOnly Books As New List(Of Workbook)
		Public ActiveBook As Workbook
		Private ReadOnly _wbs As WorkbooksObj

		''' <summary>Starts as Excel does: opens the add-in workbooks of the OPEN entries of Excel's options (switches such as /R, then the path, quoted or not).</summary>
		Public Sub New()
			_wbs = New WorkbooksObj(Me)
			Using key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\Microsoft\Office\" & Version & "\Excel\Options")
				Dim i = 0
				Do While key IsNot Nothing AndAlso TypeOf key.GetValue(If(i = 0, "OPEN", "OPEN" & i)) Is String
					OpenAddinWorkbook(RegularExpressions.Regex.Match(CStr(key.GetValue(If(i = 0, "OPEN", "OPEN" & i))), "^(/\w+\s+)*""?(.*?)""?$").Groups(2).Value)
					i += 1
				Loop
			End Using
		End Sub

		Public Event NewWorkbook As AppEvents_NewWorkbookEventHandler Implements AppEvents_Event.NewWorkbook
		Public Event SheetSelectionChange As AppEvents_SheetSelectionChangeEventHandler Implements AppEvents_Event.SheetSelectionChange
		Public Event SheetBeforeDoubleClick As AppEvents_SheetBeforeDoubleClickEventHandler Implements AppEvents_Event.SheetBeforeDoubleClick
		Public Event SheetBeforeRightClick As AppEvents_SheetBeforeRightClickEventHandler Implements AppEvents_Event.SheetBeforeRightClick
		Public Event SheetActivate As AppEvents_SheetActivateEventHandler Implements AppEvents_Event.SheetActivate
		Public Event SheetDeactivate As AppEvents_SheetDeactivateEventHandler Implements AppEvents_Event.SheetDeactivate
		Public Event SheetCalculate As AppEvents_SheetCalculateEventHandler Implements AppEvents_Event.SheetCalculate
		Public Event SheetChange As AppEvents_SheetChangeEventHandler Implements AppEvents_Event.SheetChange
		Public Event WorkbookOpen As AppEvents_WorkbookOpenEventHandler Implements AppEvents_Event.WorkbookOpen
		Public Event WorkbookActivate As AppEvents_WorkbookActivateEventHandler Implements AppEvents_Event.WorkbookActivate
		Public Event WorkbookDeactivate As AppEvents_WorkbookDeactivateEventHandler Implements AppEvents_Event.WorkbookDeactivate
		Public Event WorkbookBeforeClose As AppEvents_WorkbookBeforeCloseEventHandler Implements AppEvents_Event.WorkbookBeforeClose
		Public Event WorkbookBeforeSave As AppEvents_WorkbookBeforeSaveEventHandler Implements AppEvents_Event.WorkbookBeforeSave
		Public Event WorkbookNewSheet As AppEvents_WorkbookNewSheetEventHandler Implements AppEvents_Event.WorkbookNewSheet
		Public Event WindowActivate As AppEvents_WindowActivateEventHandler Implements AppEvents_Event.WindowActivate
		Public Event WindowDeactivate As AppEvents_WindowDeactivateEventHandler Implements AppEvents_Event.WindowDeactivate

		Public Sub RaiseNewWorkbook(wb As Workbook)
			If EnableEvents Then RaiseEvent NewWorkbook(wb)
		End Sub
		Public Sub RaiseSheetSelectionChange(sh As Object, target As Range)
			If EnableEvents Then RaiseEvent SheetSelectionChange(sh, target)
		End Sub
		Public Function RaiseSheetBeforeDoubleClick(sh As Object, target As Range) As Boolean
			Dim cancel = False
			If EnableEvents Then RaiseEvent SheetBeforeDoubleClick(sh, target, cancel)
			Return cancel
		End Function
		Public Function RaiseSheetBeforeRightClick(sh As Object, target As Range) As Boolean
			Dim cancel = False
			If EnableEvents Then RaiseEvent SheetBeforeRightClick(sh, target, cancel)
			Return cancel
		End Function
		Public Sub RaiseSheetActivate(sh As Object)
			If EnableEvents Then RaiseEvent SheetActivate(sh)
		End Sub
		Public Sub RaiseSheetDeactivate(sh As Object)
			If EnableEvents Then RaiseEvent SheetDeactivate(sh)
		End Sub
		Public Sub RaiseSheetCalculate(sh As Object)
			If EnableEvents Then RaiseEvent SheetCalculate(sh)
		End Sub
		Public Sub RaiseSheetChange(sh As Object, target As Range)
			If EnableEvents Then RaiseEvent SheetChange(sh, target)
		End Sub
		Public Sub RaiseWorkbookOpen(wb As Workbook)
			If EnableEvents Then RaiseEvent WorkbookOpen(wb)
		End Sub
		Public Sub RaiseWorkbookActivate(wb As Workbook)
			If EnableEvents Then RaiseEvent WorkbookActivate(wb)
			If EnableEvents Then RaiseEvent WindowActivate(wb, wb.Windows(1))
		End Sub
		Public Sub RaiseWorkbookDeactivate(wb As Workbook)
			If EnableEvents Then RaiseEvent WindowDeactivate(wb, wb.Windows(1))
			If EnableEvents Then RaiseEvent WorkbookDeactivate(wb)
		End Sub
		Public Function RaiseWorkbookBeforeClose(wb As Workbook) As Boolean
			Dim cancel = False
			If EnableEvents Then RaiseEvent WorkbookBeforeClose(wb, cancel)
			Return cancel
		End Function
		Public Function RaiseWorkbookBeforeSave(wb As Workbook, saveAsUI As Boolean) As Boolean
			Dim cancel = False
			If EnableEvents Then RaiseEvent WorkbookBeforeSave(wb, saveAsUI, cancel)
			Return cancel
		End Function
		Public Sub RaiseWorkbookNewSheet(wb As _Workbook, sh As Object)
			If EnableEvents Then RaiseEvent WorkbookNewSheet(wb, sh)
		End Sub

		Private ReadOnly Property Sheet As WorksheetObj
			Get
				If ActiveBook Is Nothing Then Throw New COMException("No workbook is open.")
				Return ActiveBook.ActiveSheetObj
			End Get
		End Property

		Public ReadOnly Property Application As Application Implements _Application.Application
			Get
				Return Me
			End Get
		End Property
		Public ReadOnly Property Parent As Object Implements _Application.Parent
			Get
				Return Me
			End Get
		End Property
		Public ReadOnly Property Workbooks As Workbooks Implements _Application.Workbooks
			Get
				Return _wbs
			End Get
		End Property
		Public ReadOnly Property ActiveWorkbook As Workbook Implements _Application.ActiveWorkbook
			Get
				Return ActiveBook
			End Get
		End Property
		Public ReadOnly Property ActiveSheet As Object Implements _Application.ActiveSheet
			Get
				Return If(ActiveBook Is Nothing, Nothing, ActiveBook.ActiveSheetObj)
			End Get
		End Property
		Public ReadOnly Property ActiveCell As Range Implements _Application.ActiveCell
			Get
				If ActiveBook Is Nothing Then Return Nothing
				Return New RangeObj(Sheet, New Area(Sheet.ActiveCellPos(0), Sheet.ActiveCellPos(1), Sheet.ActiveCellPos(0), Sheet.ActiveCellPos(1)))
			End Get
		End Property
		Public ReadOnly Property Selection As Object Implements _Application.Selection
			Get
				Return If(ActiveBook Is Nothing, Nothing, Sheet.Selection)
			End Get
		End Property
		Public ReadOnly Property ActiveWindow As Window Implements _Application.ActiveWindow
			Get
				Return If(ActiveBook Is Nothing, Nothing, ActiveBook.Windows(1))
			End Get
		End Property
		Public ReadOnly Property Windows As Windows Implements _Application.Windows
			Get
				Return New Windows(Books.Select(Function(b) b.Windows(1)).ToList())
			End Get
		End Property
		Public ReadOnly Property Sheets As Sheets Implements _Application.Sheets
			Get
				Return ActiveBook?.Sheets
			End Get
		End Property
		Public ReadOnly Property Worksheets As Sheets Implements _Application.Worksheets
			Get
				Return ActiveBook?.Worksheets
			End Get
		End Property
		Public ReadOnly Property Cells As Range Implements _Application.Cells
			Get
				Return Sheet.Cells
			End Get
		End Property
		Public ReadOnly Property Rows As Range Implements _Application.Rows
			Get
				Return Sheet.Rows
			End Get
		End Property
		Public ReadOnly Property Columns As Range Implements _Application.Columns
			Get
				Return Sheet.Columns
			End Get
		End Property
		Public ReadOnly Property Names As Names Implements _Application.Names
			Get
				Return ActiveBook?.Names
			End Get
		End Property
		''' <summary>A range of the active sheet, or of the sheet (and open workbook) that the address names.</summary>
		Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range Implements _Application.Range
			Get
				Dim s = TryCast(Cell1, String)
				If s IsNot Nothing AndAlso s.Contains("]") Then
					Dim b = s.TrimStart("'"c, "="c)
					b = b.Substring(1, b.IndexOf("]"c) - 1)
					Dim wb = Books.FirstOrDefault(Function(x) String.Equals(x.Name, b, StringComparison.OrdinalIgnoreCase))
					If wb Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
					Return wb.ActiveSheetObj.Range(s.TrimStart("="c), Cell2)
				End If
				Return Sheet.Range(If(s IsNot Nothing, s.TrimStart("="c), Cell1), Cell2)
			End Get
		End Property
		Public Property ScreenUpdating As Boolean = True Implements _Application.ScreenUpdating
		Public Property DisplayAlerts As Boolean = True Implements _Application.DisplayAlerts
		' <summary>How many sheets a new workbook gets.</summary>
		Public Property SheetsInNewWorkbook As Integer = 1 Implements _Application.SheetsInNewWorkbook
		Public Property EnableEvents As Boolean = True Implements _Application.EnableEvents
		Public Property Interactive As Boolean = True Implements _Application.Interactive
		Public Property Visible As Boolean = True Implements _Application.Visible
		Public Property UserControl As Boolean = True Implements _Application.UserControl
		Public Property Calculation As XlCalculation = XlCalculation.xlCalculationAutomatic Implements _Application.Calculation
		Public Property Cursor As XlMousePointer = XlMousePointer.xlDefault Implements _Application.Cursor
		Public Property ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1 Implements _Application.ReferenceStyle
		Public Property StatusBar As Object = False Implements _Application.StatusBar
		Public Property DecimalSeparator As String = "." Implements _Application.DecimalSeparator
		Public Property ThousandsSeparator As String = "," Implements _Application.ThousandsSeparator
		Public Property UseSystemSeparators As Boolean = True Implements _Application.UseSystemSeparators
		Public ReadOnly Property Version As String = "16.0" Implements _Application.Version
		Public ReadOnly Property Build As Integer = 16026 Implements _Application.Build
		Public ReadOnly Property Name As String = "Microsoft Excel" Implements _Application.Name
		Public Property Caption As Object = "Excel" Implements _Application.Caption
		Public ReadOnly Property Hwnd As Integer Implements _Application.Hwnd
		''' <summary>The regional settings Excel reports (XlApplicationInternational), from the current culture.</summary>
		Public ReadOnly Property International(Optional Index As Object = Nothing) As Object Implements _Application.International
			Get
				Dim c = CultureInfo.CurrentCulture
				Select Case CType(CInt(Index), XlApplicationInternational)
					Case XlApplicationInternational.xlDecimalSeparator : Return DecimalSeparator
					Case XlApplicationInternational.xlThousandsSeparator : Return ThousandsSeparator
					Case XlApplicationInternational.xlListSeparator : Return c.TextInfo.ListSeparator
					Case XlApplicationInternational.xlDateSeparator : Return c.DateTimeFormat.DateSeparator
					Case XlApplicationInternational.xlTimeSeparator : Return c.DateTimeFormat.TimeSeparator
					Case XlApplicationInternational.xlColumnSeparator : Return ","
					Case XlApplicationInternational.xlRowSeparator : Return ";"
					Case XlApplicationInternational.xlDayCode : Return "d"
					Case XlApplicationInternational.xlMonthCode : Return "m"
					Case XlApplicationInternational.xlYearCode : Return "y"
					Case XlApplicationInternational.xlHourCode : Return "h"
					Case XlApplicationInternational.xlMinuteCode : Return "m"
					Case XlApplicationInternational.xlSecondCode : Return "s"
					Case XlApplicationInternational.xlCountryCode, XlApplicationInternational.xlCountrySetting : Return 1
					Case XlApplicationInternational.xl24HourClock : Return Not c.DateTimeFormat.ShortTimePattern.Contains("t")
					Case XlApplicationInternational.xlDateOrder : Return If(c.DateTimeFormat.ShortDatePattern.StartsWith("M"), 0, If(c.DateTimeFormat.ShortDatePattern.StartsWith("d"), 1, 2))
					Case Else : Return Nothing
				End Select
			End Get
		End Property
		Public Function Intersect(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range Implements _Application.Intersect
			Dim res As RangeObj = CType(Arg1, RangeObj)
			For Each o In New Object() {Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30}
				Dim b = TryCast(o, RangeObj)
				If b Is Nothing Then Continue For
				If b.S IsNot res.S Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
				Dim l As New List(Of Area)
				For Each x In res.A
					For Each y In b.A
						Dim z As Area
						If x.Intersect(y, z) Then l.Add(z)
					Next
				Next
				If l.Count = 0 Then Return Nothing
				res = New RangeObj(res.S, l)
			Next
			Return res
		End Function
		Public Function Union(Arg1 As Range, Arg2 As Range, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Range Implements _Application.Union
			Dim rs = New Object() {Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30}.OfType(Of RangeObj)().ToList()
			If rs.Any(Function(r) r.S IsNot rs(0).S) Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
			Return New RangeObj(rs(0).S, rs.SelectMany(Function(r) r.A))
		End Function
		Public Property PrintCommunication As Boolean = True Implements _Application.PrintCommunication
		Public Property DefaultFilePath As String = IO.Path.GetTempPath() Implements _Application.DefaultFilePath
		''' <summary>Nobody answers the save dialog here: it returns False, as when cancelled.</summary>
		Public Function GetSaveAsFilename(Optional InitialFilename As Object = Nothing, Optional FileFilter As Object = Nothing, Optional FilterIndex As Object = Nothing, Optional Title As Object = Nothing, Optional ButtonText As Object = Nothing) As Object Implements _Application.GetSaveAsFilename
			Return False
		End Function
		Public Clipboard As RangeObj, Macros As New Dictionary(Of String, Func(Of Object(), Object))(StringComparer.OrdinalIgnoreCase)
		Private _cut As Object = False
		Public Property CutCopyMode As Object Implements _Application.CutCopyMode
			Get
				Return _cut
			End Get
			Set(v As Object)
				_cut = v
				If TypeOf v Is Boolean AndAlso Not CBool(v) OrElse Not TypeOf v Is Boolean AndAlso CInt(v) = 0 Then Clipboard = Nothing
			End Set
		End Property
		Public ReadOnly Property CommandBars As New Microsoft.Office.Core.CommandBars(Me) Implements _Application.CommandBars
		Public ReadOnly Property Dialogs As New Dialogs Implements _Application.Dialogs
		Public ReadOnly Property WorksheetFunction As New WorksheetFunction Implements _Application.WorksheetFunction
		''' <summary>The add-ins Excel knows (none until the host adds them).</summary>
		Public ReadOnly Property AddIns As New AddIns Implements _Application.AddIns
		Public ReadOnly Property LanguageSettings As Microsoft.Office.Core.LanguageSettings = New Microsoft.Office.Core.LanguageSettingsObj Implements _Application.LanguageSettings
		Public ReadOnly Property FileDialog(fileDialogType As Microsoft.Office.Core.MsoFileDialogType) As Microsoft.Office.Core.FileDialog Implements _Application.FileDialog
			Get
				Return New Microsoft.Office.Core.FileDialog With {.Type = fileDialogType}
			End Get
		End Property
		''' <summary>Rewrites the cell references of a formula between A1 and R1C1.</summary>
		Public Function ConvertFormula(Formula As Object, FromReferenceStyle As XlReferenceStyle, Optional ToReferenceStyle As Object = Nothing, Optional ToAbsolute As Object = Nothing, Optional RelativeTo As Object = Nothing) As Object Implements _Application.ConvertFormula
			Dim toStyle = If(Opt(ToReferenceStyle), ToReferenceStyle, FromReferenceStyle)
			Dim rel = TryCast(RelativeTo, Range), absMode = If(Opt(ToAbsolute), CInt(ToAbsolute), 0)
			Dim pat = If(FromReferenceStyle = XlReferenceStyle.xlR1C1, "R(\[-?\d+\]|\d+)?C(\[-?\d+\]|\d+)?(?![A-Za-z(])", "(?<![A-Za-z_])\$?[A-Za-z]{1,3}\$?\d+(?![\d(])")
			Return System.Text.RegularExpressions.Regex.Replace(CStr(Formula), pat, Function(m)
																						  Dim a As Area, br = If(rel Is Nothing, 1, rel.Row), bc = If(rel Is Nothing, 1, rel.Column)
																						  If Not TryParse(m.Value, a, br, bc) Then Return m.Value
																						  Dim absR = If(absMode = 0, m.Value.Contains("$") AndAlso m.Value.IndexOf("$"c, 1) > 0 OrElse (FromReferenceStyle = XlReferenceStyle.xlR1C1 AndAlso Not m.Value.Contains("R[") AndAlso m.Value.Length > 1 AndAlso Char.IsDigit(m.Value(1))), absMode = XlReferenceType.xlAbsolute OrElse absMode = XlReferenceType.xlAbsRowRelColumn)
																						  Dim absC = If(absMode = 0, m.Value.StartsWith("$") OrElse (FromReferenceStyle = XlReferenceStyle.xlR1C1 AndAlso Not m.Value.Contains("C[") AndAlso Not m.Value.EndsWith("C")), absMode = XlReferenceType.xlAbsolute OrElse absMode = XlReferenceType.xlRelRowAbsColumn)
																						  Return CellRef(a.R1, a.C1, absR, absC, toStyle, rel)
																					  End Function)
		End Function
		''' <summary>A reference evaluates to its range, a call of a function the host registered in Macros (an add-in's worksheet function) runs it on its arguments (text in quotes, numbers, TRUE/FALSE, references);
		''' any other formula is worked out on the active sheet by ClosedXML's calc engine (Xlsx.vb), and one it cannot take is #NAME?.</summary>
		Public Function Evaluate(Name As Object) As Object Implements _Application.Evaluate
			Dim c = RegularExpressions.Regex.Match(CStr(Name).TrimStart("="c), "^(\w+)\((.*)\)$"), f As Func(Of Object(), Object) = Nothing
			If c.Success AndAlso Macros.TryGetValue(c.Groups(1).Value, f) Then Return f(Arguments(c.Groups(2).Value, Nothing))
			Try
				Return Range(CStr(Name).TrimStart("="c))
			Catch ex As COMException
				Return XlsxFile.Evaluate(Sheet, CStr(Name).TrimStart("="c))
			End Try
		End Function
		Private Function Arguments(text As String, sheet As _Worksheet) As Object()
			Return RegularExpressions.Regex.Matches(text, "\s*(""[^""]*""|[^,]*?)\s*(,|$)").Cast(Of RegularExpressions.Match)().Where(Function(a) a.Length > 0).Select(Function(a) EvaluateArgument(a.Groups(1).Value, sheet)).ToArray()
		End Function
		Private Function EvaluateArgument(a As String, sheet As _Worksheet) As Object
			Dim d As Double, b As Boolean
			If a.StartsWith("""") Then Return a.Trim(""""c)
			If Double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, d) Then Return d
			If Boolean.TryParse(a, b) Then Return b
			Return If(sheet Is Nothing, Range(a), sheet.Range(a))
		End Function
		''' <summary>For the calc engine, which knows no add-in's worksheet function: a call of one (in Macros) in a formula of the sheet as the
		''' literal of what it gives (its references on that sheet); any other call stays as it is, as do all while one is worked out (it may read
		''' a formula cell, whose value is worked out on its own).</summary>
		Private InFunction As Boolean
		Friend Function WorksheetFunctionLiteral(m As RegularExpressions.Match, sheet As _Worksheet) As String
			Dim f As Func(Of Object(), Object) = Nothing
			If InFunction OrElse Not Macros.TryGetValue(m.Groups(1).Value, f) Then Return m.Value
			Dim v As Object
			InFunction = True
			Try
				v = f(Arguments(m.Groups(2).Value, sheet))
			Finally
				InFunction = False
			End Try
			If TypeOf v Is Integer AndAlso CInt(v) < 0 Then Return ErrText(CInt(v))
			If TypeOf v Is Boolean OrElse TypeOf v Is Double Then Return Convert.ToString(If(TypeOf v Is Boolean, Text(v), v), CultureInfo.InvariantCulture)
			Return """" & Convert.ToString(v).Replace("""", """""") & """"
		End Function
		''' <summary>Shows the input box (InputBox.vb), its field holding the default: OK gives the text typed (Type 8: the range it names), Cancel or closing gives False.</summary>
		Public Function InputBox(Prompt As String, Optional Title As Object = Nothing, Optional [Default] As Object = Nothing, Optional Left As Object = Nothing, Optional Top As Object = Nothing, Optional HelpFile As Object = Nothing, Optional HelpContextID As Object = Nothing, Optional Type As Object = Nothing) As Object Implements _Application.InputBox
			Using box As New InputBoxForm(Prompt, If(Opt(Title), CStr(Title), "Input"), If(Opt([Default]), CStr([Default]), ""))
				If box.ShowDialog() <> System.Windows.Forms.DialogResult.OK Then Return False
				Return If(Opt(Type) AndAlso CInt(Type) = 8, CObj(Range(box.Field.Text)), box.Field.Text)
			End Using
		End Function
		''' <summary>Runs a macro of Macros: one the host registered, a loaded .xll's or an opened add-in workbook's.</summary>
		Public Function Run(Optional Macro As Object = Nothing, Optional Arg1 As Object = Nothing, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing) As Object Implements _Application.Run
			Dim m As Func(Of Object(), Object) = Nothing
			If Not Macros.TryGetValue(CStr(Macro), m) Then Throw New COMException("Cannot run the macro '" & CStr(Macro) & "'. The macro may not be available in this workbook or all macros may be disabled.")
			Return m({Arg1, Arg2, Arg3, Arg4, Arg5})
		End Function
		''' <summary>Loads a worksheet-function add-in; False when there is no such file. The stand-in's .xll (stubs/IxnenexUDF) names, one a line,
		''' the functions whose pointers its macro abSetupFunctions takes, in that order, the status block last; once set up, each name is a
		''' worksheet function (in Macros) that calls the function at its pointer.</summary>
		Public Function RegisterXLL(Filename As String) As Boolean Implements _Application.RegisterXLL
			If Not File.Exists(Filename) Then Return False
			Dim names = File.ReadAllLines(Filename).Where(Function(l) l.Length > 0 AndAlso Not l.StartsWith(";")).ToArray()
			Macros("abTestConnection") = Function(a) "OK"
			Macros("abSetupFunctions") = Function(a)
											 Dim p = CType(a(0), Object()), status = CType(p(names.Length), IntPtr)
											 For i = 0 To names.Length - 1
												 Dim f = Marshal.GetDelegateForFunctionPointer(CType(p(i), IntPtr), GetType(Action))
												 Macros(names(i)) = Function(args) CallWorksheetFunction(f, status, args)
											 Next
											 Return 1
										 End Function
			Return True
		End Function
		''' <summary>Opens an add-in workbook (not one of Workbooks); nothing when there is no such file. The stand-in's .xlam (stubs/IxnenexUDF) is an
		''' assembly: each public class is a module, made with the application, and each public method a macro (in Macros) as Module.Macro and Book!Macro.</summary>
		Private Sub OpenAddinWorkbook(Filename As String)
			If Not File.Exists(Filename) Then Return
			For Each t In System.Reflection.Assembly.Load(File.ReadAllBytes(Filename)).GetExportedTypes()
				Dim m = Activator.CreateInstance(t, Me)
				For Each mi In t.GetMethods(System.Reflection.BindingFlags.Public Or System.Reflection.BindingFlags.Instance Or System.Reflection.BindingFlags.DeclaredOnly)
					Macros(t.Name & "." & mi.Name) = Function(a) mi.Invoke(m, a.Take(mi.GetParameters().Length).ToArray())
					Macros(System.IO.Path.GetFileName(Filename) & "!" & mi.Name) = Macros(t.Name & "." & mi.Name)
				Next
			Next
		End Sub
		''' <summary>Excel's Undo command as OnUndo last set it: the text it shows and the procedure it runs (nothing chooses it on this host).</summary>
		Public UndoText As String, UndoProcedure As String
		Public Sub OnUndo(Text As String, Procedure As String) Implements _Application.OnUndo
			UndoText = Text : UndoProcedure = Procedure
		End Sub
		''' <summary>Calls an add-in's worksheet function while its status block reads 4 (available), else #NAME?: the arguments are turned into
		''' the types it takes (a reference into its value; one that does not turn is #VALUE!; an empty one or one left out is Nothing, the type's default), its last one gives the result
		''' (an error value of the add-in's framework, numbered as Excel's XlCVError, the Excel error).</summary>
		Private Shared Function CallWorksheetFunction(f As [Delegate], status As IntPtr, args As Object()) As Object
			If Marshal.ReadInt32(status) <> 4 Then Return -2146826259
			Dim ps = f.GetType().GetMethod("Invoke").GetParameters(), all(ps.Length - 1) As Object
			For i = 0 To ps.Length - 2
				all(i) = If(i < args.Length, args(i), Nothing)
				If ps(i).ParameterType Is GetType(Object) Then Continue For
				If TypeOf all(i) Is Range Then all(i) = CType(all(i), Range).Value2
				If all(i) Is Nothing Then Continue For
				Try
					all(i) = Convert.ChangeType(all(i), ps(i).ParameterType, CultureInfo.InvariantCulture)
				Catch ex As Exception When TypeOf ex Is InvalidCastException OrElse TypeOf ex Is FormatException
					Return -2146826273
				End Try
			Next
			f.DynamicInvoke(all)
			If TypeOf all(ps.Length - 1) Is [Enum] Then Return -2146828288 + CInt(all(ps.Length - 1))
			Return all(ps.Length - 1)
		End Function
		Public Sub Quit() Implements _Application.Quit
			Books.Clear() : ActiveBook = Nothing
		End Sub
	End Class

	<ComImport, Guid("000208DB-0000-0000-C000-000000000046")>
	Public Interface Workbooks
		Inherits IEnumerable
		Default ReadOnly Property _Default(Index As Object) As Workbook
		ReadOnly Property Item(Index As Object) As Workbook
		ReadOnly Property Count As Integer
		ReadOnly Property Application As Application
		<D> ReadOnly Property Parent As <D> Object
		Function Add(Optional Template As Object = Nothing) As Workbook
		Function Open(Filename As String, Optional UpdateLinks As Object = Nothing, Optional [ReadOnly] As Object = Nothing, Optional Format As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing, Optional IgnoreReadOnlyRecommended As Object = Nothing, Optional Origin As Object = Nothing, Optional Delimiter As Object = Nothing, Optional Editable As Object = Nothing, Optional Notify As Object = Nothing, Optional Converter As Object = Nothing, Optional AddToMru As Object = Nothing, Optional Local As Object = Nothing, Optional CorruptLoad As Object = Nothing) As Workbook
		Function CanCheckOut(Filename As String) As Boolean
		Sub Close()
	End Interface

End Namespace

Namespace Microsoft.Office.Interop.Excel.StandIn
	Public Class WorkbooksObj
		Implements Workbooks
		Private ReadOnly App As ApplicationClass
		Public Sub New(app As ApplicationClass)
			Me.App = app
		End Sub
		Public ReadOnly Property _Default(Index As Object) As Workbook Implements Workbooks._Default
			Get
				Return Item(Index)
			End Get
		End Property
		Public ReadOnly Property Item(Index As Object) As Workbook Implements Workbooks.Item
			Get
				Dim b = If(TypeOf Index Is String, App.Books.FirstOrDefault(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase) OrElse String.Equals(Path.GetFileNameWithoutExtension(x.Name), CStr(Index), StringComparison.OrdinalIgnoreCase)),
					If(CInt(Index) >= 1 AndAlso CInt(Index) <= App.Books.Count, App.Books(CInt(Index) - 1), Nothing))
				If b Is Nothing Then Throw New COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))")
				Return b
			End Get
		End Property
		Public ReadOnly Property Count As Integer Implements Workbooks.Count
			Get
				Return App.Books.Count
			End Get
		End Property
		Public ReadOnly Property Application As Application Implements Workbooks.Application
			Get
				Return App
			End Get
		End Property
		Public ReadOnly Property Parent As Object Implements Workbooks.Parent
			Get
				Return App
			End Get
		End Property
		Private Sub Join(b As Workbook)
			App.Books.Add(b)
			b.Activate()
		End Sub
		''' <summary>A new workbook: SheetsInNewWorkbook empty sheets, or the sheets of the template file.</summary>
		Public Function Add(Optional Template As Object = Nothing) As Workbook Implements Workbooks.Add
			Dim n = 1
			While App.Books.Any(Function(x) x.Name = "Book" & n) : n += 1 : End While
			Dim b As New Workbook(App, "Book" & n)
			If TypeOf Template Is String AndAlso File.Exists(CStr(Template)) Then
				b.Load(CStr(Template)) : b.FullName = "Book" & n
			Else
				For i = 1 To Math.Max(1, App.SheetsInNewWorkbook) : b.SheetList.Add(New WorksheetObj(b, "Sheet" & i)) : Next
			End If
			b.ActiveSheetObj = b.SheetList(0)
			Join(b)
			App.RaiseNewWorkbook(b)
			Return b
		End Function
		''' <summary>Opens a file that the stand-in wrote, an Open XML workbook (.xlsx, .xlsm, .xls) or any CSV file.</summary>
		Public Function Open(Filename As String, Optional UpdateLinks As Object = Nothing, Optional [ReadOnly] As Object = Nothing, Optional Format As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing, Optional IgnoreReadOnlyRecommended As Object = Nothing, Optional Origin As Object = Nothing, Optional Delimiter As Object = Nothing, Optional Editable As Object = Nothing, Optional Notify As Object = Nothing, Optional Converter As Object = Nothing, Optional AddToMru As Object = Nothing, Optional Local As Object = Nothing, Optional CorruptLoad As Object = Nothing) As Workbook Implements Workbooks.Open
			Dim full = Path.GetFullPath(Filename)
			Dim already = App.Books.FirstOrDefault(Function(x) String.Equals(x.FullName, full, StringComparison.OrdinalIgnoreCase))
			If already IsNot Nothing Then already.Activate() : Return already
			If Not File.Exists(full) Then Throw New COMException("Sorry, we couldn't find " & Filename & ". Is it possible it was moved, renamed or deleted?")
			Dim b As New Workbook(App, Path.GetFileName(full))
			b.Load(full, If(Opt(Delimiter), CStr(Delimiter), Nothing))
			b.FullName = full : b.IsReadOnly = Opt([ReadOnly]) AndAlso CBool([ReadOnly])
			b.ActiveSheetObj = b.SheetList(0)
			Join(b)
			App.RaiseWorkbookOpen(b)
			Return b
		End Function
		Public Function CanCheckOut(Filename As String) As Boolean Implements Workbooks.CanCheckOut
			Return False
		End Function
		Public Sub Close() Implements Workbooks.Close
			For Each b In App.Books.ToList() : b.Close() : Next
		End Sub
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return App.Books.ToList().GetEnumerator()
		End Function
	End Class

End Namespace

Namespace Microsoft.Office.Interop.Excel
	''' <summary>What a workbook is: its sheets, names and file. The members live here so that both _Workbook and Workbook offer them.</summary>
	Public MustInherit Class _Workbook
		Public ReadOnly App As ApplicationClass, SheetList As New List(Of WorksheetObj)
		Public ActiveSheetObj As WorksheetObj, IsReadOnly As Boolean
		Private ReadOnly _names As Names, _window As Window
		Private _name As String, _full As String

		Protected Sub New(app As ApplicationClass, name As String)
			Me.App = app : _name = name : _full = name
			_names = New Names(Me) : _window = New Window(Me)
		End Sub

		Public ReadOnly Property Application As Application
			Get
				Return App
			End Get
		End Property
		Public ReadOnly Property Parent As Object
			Get
				Return App
			End Get
		End Property
		Public ReadOnly Property Name As String
			Get
				Return _name
			End Get
		End Property
		Public Property FullName As String
			Get
				Return _full
			End Get
			Friend Set(v As String)
				_full = v : _name = IO.Path.GetFileName(v)
			End Set
		End Property
		Public ReadOnly Property Path As String
			Get
				Return If(IO.Path.IsPathRooted(_full), IO.Path.GetDirectoryName(_full), "")
			End Get
		End Property
		Public ReadOnly Property [ReadOnly] As Boolean
			Get
				Return IsReadOnly
			End Get
		End Property
		Public Property Saved As Boolean = True
		Public ReadOnly Property Worksheets As Sheets
			Get
				Return New SheetsObj(Me)
			End Get
		End Property
		Public ReadOnly Property Sheets As Sheets
			Get
				Return New SheetsObj(Me)
			End Get
		End Property
		<D> Public ReadOnly Property ActiveSheet As <D> Object
			Get
				Return ActiveSheetObj
			End Get
		End Property
		Public ReadOnly Property Names As Names
			Get
				Return _names
			End Get
		End Property
		Public ReadOnly Property Windows As Windows
			Get
				Return New Windows(New List(Of Window) From {_window})
			End Get
		End Property
		Public Property FileFormat As XlFileFormat = XlFileFormat.xlOpenXMLWorkbook
		Public ReadOnly Property ProtectStructure As Boolean

		Public Property Final As Boolean
		''' <summary>The workbooks the formulas name ([Book.xlsx]Sheet!A1, with their folder when they give one: a quoted one whole, whatever it holds), as a 1-based array; Nothing when there are none.</summary>
		Public Function LinkSources(Optional Type As Object = Nothing) As Object
			Dim found As New List(Of String)
			For Each s In SheetList
				For Each cd In s.CellStore.Values
					If cd.F Is Nothing Then Continue For
					For Each m As RegularExpressions.Match In RegularExpressions.Regex.Matches(cd.F, "(?:'([^'\[]*)|([^'\[=(,;+\-*/&^<> ]*))\[([^\]]+)\]")
						Dim full = m.Groups(1).Value & m.Groups(2).Value & m.Groups(3).Value
						If Not found.Contains(full, StringComparer.OrdinalIgnoreCase) Then found.Add(full)
					Next
				Next
			Next
			If found.Count = 0 Then Return Nothing
			Dim a = Array.CreateInstance(GetType(Object), {found.Count}, {1})
			For i = 0 To found.Count - 1 : a.SetValue(found(i), i + 1) : Next
			Return a
		End Function
		''' <summary>A link's status (xlLinkInfoStatus): 0 when its file is there, 1 (missing file) when not.</summary>
		Public Function LinkInfo(Name As String, Info As XlLinkInfo, Optional Type As Object = Nothing, Optional EditionRef As Object = Nothing) As Object
			Return If(IO.File.Exists(Name), 0, 1)
		End Function
		Public Property ProtectWindows As Boolean
		Public Property Date1904 As Boolean
		Public ReadOnly Property Styles As New Dictionary(Of String, Style)
		<D> Public ReadOnly Property BuiltinDocumentProperties As <D> Object = New DocumentProperties
		Public Function NewWindow() As Window
			Return _window
		End Function
		Public Sub Activate()
			If App.ActiveBook Is Me Then Return
			Dim old = App.ActiveBook
			App.ActiveBook = CType(Me, Workbook)
			If old IsNot Nothing Then App.RaiseWorkbookDeactivate(old)
			App.RaiseWorkbookActivate(CType(Me, Workbook))
		End Sub
		Public Sub Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing, Optional RouteWorkbook As Object = Nothing)
			If App.RaiseWorkbookBeforeClose(CType(Me, Workbook)) Then Return
			If Opt(SaveChanges) AndAlso CBool(SaveChanges) Then
				If Opt(Filename) Then SaveAs(Filename) Else Save()
			End If
			Dim i = App.Books.IndexOf(CType(Me, Workbook))
			App.Books.Remove(CType(Me, Workbook))
			If App.ActiveBook Is Me Then
				App.ActiveBook = If(App.Books.Count = 0, Nothing, App.Books(Math.Min(i, App.Books.Count - 1)))
				If App.ActiveBook IsNot Nothing Then App.RaiseWorkbookActivate(App.ActiveBook)
			End If
		End Sub
		Public Sub Save()
			If App.RaiseWorkbookBeforeSave(CType(Me, Workbook), False) Then Return
			If IO.Path.IsPathRooted(_full) Then Write(_full, FileFormat)
			Saved = True
		End Sub
		Public Sub SaveAs(Optional Filename As Object = Nothing, Optional FileFormat As Object = Nothing, Optional Password As Object = Nothing, Optional WriteResPassword As Object = Nothing, Optional ReadOnlyRecommended As Object = Nothing, Optional CreateBackup As Object = Nothing, Optional AccessMode As XlSaveAsAccessMode = XlSaveAsAccessMode.xlNoChange, Optional ConflictResolution As Object = Nothing, Optional AddToMru As Object = Nothing, Optional TextCodepage As Object = Nothing, Optional TextVisualLayout As Object = Nothing, Optional Local As Object = Nothing)
			If App.RaiseWorkbookBeforeSave(CType(Me, Workbook), True) Then Return
			Dim f = IO.Path.GetFullPath(CStr(Filename))
			If Opt(FileFormat) Then Me.FileFormat = CType(CInt(FileFormat), XlFileFormat)
			Write(f, Me.FileFormat)
			FullName = f : Saved = True
		End Sub
		Public Sub SaveCopyAs(Optional Filename As Object = Nothing)
			Write(IO.Path.GetFullPath(CStr(Filename)), FileFormat)
		End Sub

		''' <summary>.xlsx, .xlsm and .xls files are Open XML workbooks (Xlsx.vb); CSV formats hold the active sheet; every other format is the stand-in's own text: each sheet as "#sheet Name" and its CSV rows.</summary>
		Friend Sub Write(file As String, fmt As XlFileFormat)
			If XlsxFile.IsXlsx(file) Then XlsxFile.Save(Me, file) : Return
			Dim csv = fmt = XlFileFormat.xlCSV OrElse fmt = XlFileFormat.xlCSVMSDOS OrElse fmt = XlFileFormat.xlCSVMac OrElse fmt = XlFileFormat.xlCSVWindows OrElse fmt = XlFileFormat.xlCSVUTF8
			Dim sb As New StringBuilder
			For Each s In If(csv, {ActiveSheetObj}, SheetList.ToArray())
				If Not csv Then sb.Append("#sheet ").AppendLine(s.Name)
				If s.CellStore.Count = 0 Then Continue For
				Dim u = s.UsedArea
				For r = 1 To u.R2
					Dim cells As New List(Of String)
					For c = 1 To u.C2
						Dim d = s.Peek(r, c)
						cells.Add(Quote(If(d Is Nothing, "", If(d.F, Raw(d.V)))))
					Next
					sb.AppendLine(String.Join(",", cells))
				Next
			Next
			IO.File.WriteAllText(file, sb.ToString())
		End Sub
		Private Shared Function Raw(v As Object) As String
			If TypeOf v Is Double Then Return CDbl(v).ToString("R", CultureInfo.InvariantCulture)
			If TypeOf v Is DateTime Then Return CDate(v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
			Return XlAddr.Text(v)
		End Function
		Private Shared Function Quote(s As String) As String
			Return If(s.IndexOfAny({","c, """"c, ControlChars.Cr, ControlChars.Lf}) >= 0, """" & s.Replace("""", """""") & """", s)
		End Function

		Friend Sub Load(file As String, Optional delimiter As String = Nothing)
			If XlsxFile.IsXlsx(file) Then XlsxFile.Load(Me, file) : Return
			Dim text = IO.File.ReadAllText(file), sep = If(String.IsNullOrEmpty(delimiter), ","c, delimiter(0))
			Dim sheet As WorksheetObj = Nothing, row = 0
			For Each line In CsvRows(text, sep)
				If line.Count = 1 AndAlso line(0).StartsWith("#sheet ") Then
					sheet = New WorksheetObj(Me, line(0).Substring(7)) : SheetList.Add(sheet) : row = 0 : Continue For
				End If
				If sheet Is Nothing Then sheet = New WorksheetObj(Me, IO.Path.GetFileNameWithoutExtension(file)) : SheetList.Add(sheet)
				row += 1
				For c = 0 To line.Count - 1
					If line(c) = "" Then Continue For
					Dim d As Double, t As DateTime, v As Object = line(c)
					If line(c).StartsWith("=") AndAlso line(c).Length > 1 Then
						sheet.Cell(row, c + 1).F = line(c) : Continue For
					ElseIf Double.TryParse(line(c), NumberStyles.Float, CultureInfo.InvariantCulture, d) Then
						v = d
					ElseIf DateTime.TryParseExact(line(c), {"yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd"}, CultureInfo.InvariantCulture, DateTimeStyles.None, t) Then
						v = t
					ElseIf line(c) = "TRUE" OrElse line(c) = "FALSE" Then
						v = line(c) = "TRUE"
					End If
					sheet.Cell(row, c + 1).V = v
				Next
			Next
			If SheetList.Count = 0 Then SheetList.Add(New WorksheetObj(Me, IO.Path.GetFileNameWithoutExtension(file)))
		End Sub
		Private Shared Iterator Function CsvRows(text As String, sep As Char) As IEnumerable(Of List(Of String))
			Dim row As New List(Of String), cell As New StringBuilder, q = False, i = 0
			While i < text.Length
				Dim ch = text(i)
				If q Then
					If ch = """"c AndAlso i + 1 < text.Length AndAlso text(i + 1) = """"c Then
						cell.Append(""""c) : i += 1
					ElseIf ch = """"c Then
						q = False
					Else
						cell.Append(ch)
					End If
				ElseIf ch = """"c Then
					q = True
				ElseIf ch = sep Then
					row.Add(cell.ToString()) : cell.Clear()
				ElseIf ch = ControlChars.Lf OrElse ch = ControlChars.Cr Then
					If ch = ControlChars.Cr AndAlso i + 1 < text.Length AndAlso text(i + 1) = ControlChars.Lf Then i += 1
					row.Add(cell.ToString()) : cell.Clear()
					Yield row
					row = New List(Of String)
				Else
					cell.Append(ch)
				End If
				i += 1
			End While
			If cell.Length > 0 OrElse row.Count > 0 Then row.Add(cell.ToString()) : Yield row
		End Function

		Friend Function UniqueName(baseName As String) As String
			Dim stem = If(baseName Is Nothing, "Sheet", baseName & " ("), n = If(baseName Is Nothing, 1, 2)
			Dim cand = Function(i As Integer) If(baseName Is Nothing, stem & i, stem & i & ")")
			If baseName IsNot Nothing AndAlso Not SheetList.Any(Function(s) String.Equals(s.Name, baseName, StringComparison.OrdinalIgnoreCase)) Then Return baseName
			While SheetList.Any(Function(s) String.Equals(s.Name, cand(n), StringComparison.OrdinalIgnoreCase)) : n += 1 : End While
			Return cand(n)
		End Function
		Friend Sub Insert(s As WorksheetObj, before As Object, after As Object, atEnd As Boolean)
			Dim i = If(Opt(before), SheetList.IndexOf(CType(before, WorksheetObj)), If(Opt(after), SheetList.IndexOf(CType(after, WorksheetObj)) + 1, If(atEnd OrElse ActiveSheetObj Is Nothing, SheetList.Count, SheetList.IndexOf(ActiveSheetObj))))
			SheetList.Insert(Math.Max(0, Math.Min(i, SheetList.Count)), s)
		End Sub
		Friend Function FindName(n As String, sheet As WorksheetObj) As Name
			Return If(sheet?.Names.Find(n), _names.Find(n))
		End Function
	End Class

	Public Class Workbook
		Inherits _Workbook
		Public Sub New(app As ApplicationClass, name As String)
			MyBase.New(app, name)
		End Sub
	End Class

	''' <summary>Defined names of a workbook or a sheet.</summary>
	Public Class Names
		Implements IEnumerable
		Private ReadOnly B As _Workbook, L As New List(Of Name)
		Public Sub New(b As _Workbook)
			Me.B = b
		End Sub
		Default Public ReadOnly Property _Default(Index As Object) As Name
			Get
				Return Item(Index)
			End Get
		End Property
		Public Function Item(Optional Index As Object = Nothing, Optional IndexLocal As Object = Nothing, Optional RefersTo As Object = Nothing) As Name
			Dim key = If(Opt(Index), Index, IndexLocal)
			Dim n = If(Opt(RefersTo), L.FirstOrDefault(Function(x) Object.Equals(x.RefersTo, RefersTo)), If(TypeOf key Is String, Find(CStr(key)), L(CInt(key) - 1)))
			If n Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
			Return n
		End Function
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Friend Function Find(n As String) As Name
			Return L.FirstOrDefault(Function(x) String.Equals(x.Name, n, StringComparison.OrdinalIgnoreCase))
		End Function
		Public Function Add(Optional Name As Object = Nothing, Optional RefersTo As Object = Nothing, Optional Visible As Object = Nothing, Optional MacroType As Object = Nothing, Optional ShortcutKey As Object = Nothing, Optional Category As Object = Nothing, Optional NameLocal As Object = Nothing, Optional RefersToLocal As Object = Nothing, Optional CategoryLocal As Object = Nothing, Optional RefersToR1C1 As Object = Nothing, Optional RefersToR1C1Local As Object = Nothing) As Name
			Dim old = Find(CStr(Name))
			If old IsNot Nothing Then L.Remove(old)
			Dim refers = If(Opt(RefersTo), RefersTo, If(Opt(RefersToLocal), RefersToLocal, If(Opt(RefersToR1C1), RefersToR1C1, RefersToR1C1Local)))
			Dim r = TryCast(refers, RangeObj)
			Dim n As New Name(Me, CStr(Name), If(r IsNot Nothing, "=" & QuoteSheet(r.S.Name) & "!" & r.Address(), CStr(refers)), B) With {.Visible = Not Opt(Visible) OrElse CBool(Visible)}
			L.Add(n)
			Return n
		End Function
		Friend Sub Remove(n As Name)
			L.Remove(n)
		End Sub
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return L.ToList().GetEnumerator()
		End Function
	End Class

	Public Class Name
		Private ReadOnly Owner As Names, B As _Workbook
		Public Sub New(owner As Names, n As String, refersTo As String, b As _Workbook)
			Me.Owner = owner : Name = n : Me.RefersTo = refersTo : Me.B = b
		End Sub
		Public Property Name As String
		Public Property NameLocal As String
			Get
				Return Name
			End Get
			Set(v As String)
				Name = v
			End Set
		End Property
		Public Property RefersTo As Object
		Public Property RefersToLocal As Object
			Get
				Return RefersTo
			End Get
			Set(v As Object)
				RefersTo = v
			End Set
		End Property
		Public Property Visible As Boolean = True
		Public Property Comment As String = ""
		Public ReadOnly Property Value As String
			Get
				Return CStr(RefersTo)
			End Get
		End Property
		Public ReadOnly Property RefersToRange As Range
			Get
				Dim s = CStr(RefersTo).TrimStart("="c), sheet As String = Nothing, cells = SplitSheet(s, sheet)
				Dim wb = If(B, CType(Nothing, _Workbook))
				If wb Is Nothing OrElse sheet Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
				Return CType(wb.Worksheets(sheet), WorksheetObj).Range(cells)
			End Get
		End Property
		Public Sub Delete()
			Owner.Remove(Me)
		End Sub
	End Class

	''' <summary>The one window of a workbook.</summary>
	Public Class Window
		Private ReadOnly B As _Workbook
		Public Sub New(b As _Workbook)
			Me.B = b
		End Sub
		Public ReadOnly Property ActiveSheet As Object
			Get
				Return B.ActiveSheetObj
			End Get
		End Property
		Public ReadOnly Property ActiveCell As Range
			Get
				Dim s = B.ActiveSheetObj
				Return New RangeObj(s, New Area(s.ActiveCellPos(0), s.ActiveCellPos(1), s.ActiveCellPos(0), s.ActiveCellPos(1)))
			End Get
		End Property
		<D> Public ReadOnly Property Selection As <D> Object
			Get
				Return B.ActiveSheetObj.Selection
			End Get
		End Property
		Public ReadOnly Property RangeSelection As Range
			Get
				Return B.ActiveSheetObj.Selection
			End Get
		End Property
		Public ReadOnly Property Caption As Object
			Get
				Return B.Name
			End Get
		End Property
		Public Property Visible As Boolean = True
		Public Property WindowState As XlWindowState = XlWindowState.xlMaximized
		Public Property ScrollRow As Integer = 1
		Public Property ScrollColumn As Integer = 1
		Public Property Zoom As Object = 100
		Public Property FreezePanes As Boolean
		Public Property DisplayGridlines As Boolean = True
		''' <summary>The host's one window shows the active workbook: that workbook's window is the application's (its Hwnd), another workbook's has a handle of its own.</summary>
		Public ReadOnly Property Hwnd As Integer
			Get
				Return If(B.App.ActiveBook Is B, B.App.Hwnd, B.GetHashCode())
			End Get
		End Property
		Public Property DisplayHeadings As Boolean = True
		Public Property DisplayHorizontalScrollBar As Boolean = True
		Public Property DisplayVerticalScrollBar As Boolean = True
		Public Property View As XlWindowView = XlWindowView.xlNormalView
		Public ReadOnly Property Panes As Panes
			Get
				Return New Panes(New List(Of Pane) From {ActivePane})
			End Get
		End Property
		Public ReadOnly Property ActivePane As Pane
			Get
				Return New Pane(Me, 1)
			End Get
		End Property
		Public ReadOnly Property SelectedSheets As Sheets
			Get
				Return B.Sheets
			End Get
		End Property
		''' <summary>The cells in view: 30 rows and 12 columns from the scroll position.</summary>
		Public ReadOnly Property VisibleRange As Range
			Get
				Return New RangeObj(B.ActiveSheetObj, New Area(ScrollRow, ScrollColumn, ScrollRow + 29, ScrollColumn + 11))
			End Get
		End Property
		Public Function PointsToScreenPixelsX(Points As Integer) As Integer
			Return CInt(Points * 96 / 72)
		End Function
		Public Function PointsToScreenPixelsY(Points As Integer) As Integer
			Return CInt(Points * 96 / 72)
		End Function
		Public Function RangeFromPoint(x As Integer, y As Integer) As <D> Object
			Return Nothing
		End Function
		Public Function SmallScroll(Optional Down As Object = Nothing, Optional Up As Object = Nothing, Optional ToRight As Object = Nothing, Optional ToLeft As Object = Nothing) As Object
			ScrollRow = Math.Max(1, ScrollRow + If(Opt(Down), CInt(Down), 0) - If(Opt(Up), CInt(Up), 0))
			ScrollColumn = Math.Max(1, ScrollColumn + If(Opt(ToRight), CInt(ToRight), 0) - If(Opt(ToLeft), CInt(ToLeft), 0))
			Return True
		End Function
		Public Function Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing, Optional RouteWorkbook As Object = Nothing) As Boolean
			B.Close(SaveChanges, Filename, RouteWorkbook)
			Return True
		End Function
		Public Sub Activate()
			B.Activate()
		End Sub
	End Class

	Public Class Windows
		Inherits OneBasedList(Of Window)
		Public Sub New(l As List(Of Window))
			MyBase.New(l)
		End Sub
		Default Public ReadOnly Property Item(Index As Object) As Window
			Get
				Return L(CInt(Index) - 1)
			End Get
		End Property
		Public Property SyncScrollingSideBySide As Boolean
		Public Function Arrange(Optional ArrangeStyle As XlArrangeStyle = XlArrangeStyle.xlArrangeStyleTiled, Optional ActiveWorkbook As Object = Nothing, Optional SyncHorizontal As Object = Nothing, Optional SyncVertical As Object = Nothing) As Object
			Return True
		End Function
		Public Function CompareSideBySideWith(WindowName As Object) As Boolean
			Return L.Any(Function(w) Object.Equals(w.Caption, WindowName))
		End Function
		Public Function ResetPositionsSideBySide() As Boolean
			Return True
		End Function
	End Class
End Namespace
