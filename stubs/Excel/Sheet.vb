' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): Worksheet and Sheets, with the cell store of each sheet.
Imports System.Collections
Imports Microsoft.Office.Interop.Excel.StandIn
Imports System.Collections.Generic
Imports System.Linq
Imports System.Runtime.InteropServices
Imports D = System.Runtime.CompilerServices.DynamicAttribute

Namespace Microsoft.Office.Interop.Excel
	<ComImport, Guid("000208D8-0000-0000-C000-000000000046")>
	Public Interface _Worksheet
		ReadOnly Property Application As Application
		<D> ReadOnly Property Parent As <D> Object
		Property Name As String
		ReadOnly Property Index As Integer
		Property Visible As XlSheetVisibility
		ReadOnly Property Cells As Range
		ReadOnly Property Rows As Range
		ReadOnly Property Columns As Range
		ReadOnly Property UsedRange As Range
		ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
		ReadOnly Property Names As Names
		ReadOnly Property Comments As Comments
		ReadOnly Property Hyperlinks As Hyperlinks
		ReadOnly Property Shapes As Shapes
		Function Pictures(Optional Index As Object = Nothing) As <D> Object
		Sub Activate()
		Sub [Select](Optional Replace As Object = Nothing)
		Sub Delete()
		Sub Copy(Optional Before As Object = Nothing, Optional After As Object = Nothing)
		Sub Move(Optional Before As Object = Nothing, Optional After As Object = Nothing)
		Sub Calculate()
		ReadOnly Property ProtectContents As Boolean
		Sub Protect(Optional Password As Object = Nothing, Optional DrawingObjects As Object = Nothing, Optional Contents As Object = Nothing, Optional Scenarios As Object = Nothing, Optional UserInterfaceOnly As Object = Nothing, Optional AllowFormattingCells As Object = Nothing, Optional AllowFormattingColumns As Object = Nothing, Optional AllowFormattingRows As Object = Nothing, Optional AllowInsertingColumns As Object = Nothing, Optional AllowInsertingRows As Object = Nothing, Optional AllowInsertingHyperlinks As Object = Nothing, Optional AllowDeletingColumns As Object = Nothing, Optional AllowDeletingRows As Object = Nothing, Optional AllowSorting As Object = Nothing, Optional AllowFiltering As Object = Nothing, Optional AllowUsingPivotTables As Object = Nothing)
		Sub Unprotect(Optional Password As Object = Nothing)
		ReadOnly Property AutoFilter As AutoFilter
		Property AutoFilterMode As Boolean
		ReadOnly Property FilterMode As Boolean
		Sub ShowAllData()
		Property EnableSelection As XlEnableSelection
		ReadOnly Property ListObjects As ListObjects
		ReadOnly Property Sort As Sort
		ReadOnly Property PageSetup As PageSetup
		ReadOnly Property Type As XlSheetType
		Property TransitionExpEval As Boolean
	End Interface

	<ComImport, Guid("000208D8-0000-0000-C000-000000000047")>
	Public Interface Worksheet
		Inherits _Worksheet
	End Interface

End Namespace

Namespace Microsoft.Office.Interop.Excel.StandIn
	''' <summary>A sheet of the stand-in: cells keyed by row and column, merges, hidden rows and columns, selection.</summary>
	Public Class WorksheetObj
		Implements Worksheet
		Public ReadOnly App As ApplicationClass, Book As _Workbook
		Public ReadOnly CellStore As New Dictionary(Of Long, CellData), Merges As New List(Of Area), HiddenRows As New HashSet(Of Integer), HiddenCols As New HashSet(Of Integer)
		Public ReadOnly ColWidths As New Dictionary(Of Integer, Double), RowHeights As New Dictionary(Of Integer, Double), Links As New List(Of Hyperlink), ShapeList As New List(Of Shape)
		Public ReadOnly Blank As New CellData
		Public Selection As RangeObj, ActiveCellPos As Integer() = {1, 1}, Protected_ As Boolean, UserInterfaceOnly_ As Boolean
		Private _name As String

		Public Sub New(book As _Workbook, name As String)
			Me.Book = book : App = book.App : _name = name
			Selection = New RangeObj(Me, New Area(1, 1, 1, 1))
		End Sub

		Public Function Key(r As Integer, c As Integer) As Long
			Return (CLng(r) << 16) Or c
		End Function
		Public Function Peek(r As Integer, c As Integer) As CellData
			Dim d As CellData = Nothing
			CellStore.TryGetValue(Key(r, c), d)
			Return d
		End Function
		Public Function Cell(r As Integer, c As Integer) As CellData
			Dim k = Key(r, c), d As CellData = Nothing
			If Not CellStore.TryGetValue(k, d) Then d = New CellData : CellStore(k) = d
			Return d
		End Function
		Public Function IsEmptyAt(r As Integer, c As Integer) As Boolean
			Dim d = Peek(r, c)
			Return d Is Nothing OrElse d.IsEmpty
		End Function
		Public Function AnyIn(a As Area) As Boolean
			Return CellStore.Any(Function(p) Not p.Value.IsEmpty AndAlso a.Contains(CInt(p.Key >> 16), CInt(p.Key And &HFFFF)))
		End Function
		Public ReadOnly Property LastRow As Integer
			Get
				Return UsedArea.R2
			End Get
		End Property
		Public ReadOnly Property LastCol As Integer
			Get
				Return UsedArea.C2
			End Get
		End Property
		''' <summary>The rectangle around every cell that holds a value, a formula or a format; A1 on an empty sheet.</summary>
		Public ReadOnly Property UsedArea As Area
			Get
				If CellStore.Count = 0 Then Return New Area(1, 1, 1, 1)
				Dim rs = CellStore.Keys.Select(Function(k) CInt(k >> 16)), cs = CellStore.Keys.Select(Function(k) CInt(k And &HFFFF))
				Return New Area(rs.Min(), cs.Min(), rs.Max(), cs.Max())
			End Get
		End Property
		Public ReadOnly Property ExternalName As String
			Get
				Dim s = "[" & Book.Name & "]" & _name
				Return If(System.Text.RegularExpressions.Regex.IsMatch(Book.Name & _name, "^[A-Za-z0-9_.]*$"), s, "'" & s.Replace("'", "''") & "'")
			End Get
		End Property

		''' <summary>Moves the cells after a deleted (or before an inserted) block, as Delete and Insert do.</summary>
		Public Sub Shift(a As Area, dir As Integer, delete As Boolean)
			Dim up = dir = XlDeleteShiftDirection.xlShiftUp OrElse dir = XlInsertShiftDirection.xlShiftDown
			Dim n = If(up, a.R2 - a.R1 + 1, a.C2 - a.C1 + 1), moved As New Dictionary(Of Long, CellData)
			For Each p In CellStore
				Dim r = CInt(p.Key >> 16), c = CInt(p.Key And &HFFFF)
				Dim inBand = If(up, c >= a.C1 AndAlso c <= a.C2, r >= a.R1 AndAlso r <= a.R2)
				If inBand AndAlso delete AndAlso a.Contains(r, c) Then Continue For
				If inBand AndAlso If(up, r >= If(delete, a.R2 + 1, a.R1), c >= If(delete, a.C2 + 1, a.C1)) Then
					If up Then r += If(delete, -n, n) Else c += If(delete, -n, n)
				End If
				If r <= XlAddr.MaxRows AndAlso c <= XlAddr.MaxCols Then moved(Key(r, c)) = p.Value
			Next
			CellStore.Clear()
			For Each p In moved : CellStore(p.Key) = p.Value : Next
			MoveLiveRanges(a, up, delete, n)
		End Sub

		Public ReadOnly Property Application As Application Implements _Worksheet.Application
			Get
				Return App
			End Get
		End Property
		Public ReadOnly Property Parent As Object Implements _Worksheet.Parent
			Get
				Return Book
			End Get
		End Property
		Public Property Name As String Implements _Worksheet.Name
			Get
				Return _name
			End Get
			Set(v As String)
				If Book.SheetList.Any(Function(s) s IsNot Me AndAlso String.Equals(s.Name, v, StringComparison.OrdinalIgnoreCase)) OrElse String.IsNullOrEmpty(v) OrElse v.Length > 31 OrElse v.IndexOfAny(":\/?*[]".ToCharArray()) >= 0 Then Throw New COMException("Cannot rename a sheet to the same name as another sheet, a referenced object library or a workbook referenced by Visual Basic.")
				_name = v
			End Set
		End Property
		Public ReadOnly Property Index As Integer Implements _Worksheet.Index
			Get
				Return Book.SheetList.IndexOf(Me) + 1
			End Get
		End Property
		Private _visibility As XlSheetVisibility = XlSheetVisibility.xlSheetVisible
		''' <summary>The sheet's visibility; as Excel does, it refuses to hide the workbook's last visible sheet.</summary>
		Public Property Visibility As XlSheetVisibility Implements _Worksheet.Visible
			Get
				Return _visibility
			End Get
			Set(value As XlSheetVisibility)
				If value <> XlSheetVisibility.xlSheetVisible AndAlso IsLastVisible Then Throw New COMException("Unable to set the Visible property of the Worksheet class")
				_visibility = value
			End Set
		End Property
		''' <summary>True for the workbook's one visible sheet, which Excel neither hides nor deletes.</summary>
		Private ReadOnly Property IsLastVisible As Boolean
			Get
				Return _visibility = XlSheetVisibility.xlSheetVisible AndAlso Book.SheetList.Where(Function(s) s.Visibility = XlSheetVisibility.xlSheetVisible).Count() <= 1
			End Get
		End Property
		''' <summary>The sheet's visibility as a late-bound caller sees it: like Excel's, it takes True/False as well as an XlSheetVisibility.</summary>
		Public Property Visible As Object
			Get
				Return Visibility
			End Get
			Set(value As Object)
				Visibility = If(TypeOf value Is Boolean, If(CBool(value), XlSheetVisibility.xlSheetVisible, XlSheetVisibility.xlSheetHidden), CType(CInt(value), XlSheetVisibility))
			End Set
		End Property
		Public ReadOnly Property Cells As Range Implements _Worksheet.Cells
			Get
				Return New RangeObj(Me, New Area(1, 1, XlAddr.MaxRows, XlAddr.MaxCols))
			End Get
		End Property
		Public ReadOnly Property Rows As Range Implements _Worksheet.Rows
			Get
				Return New RangeObj(Me, New Area(1, 1, XlAddr.MaxRows, XlAddr.MaxCols), 1)
			End Get
		End Property
		Public ReadOnly Property Columns As Range Implements _Worksheet.Columns
			Get
				Return New RangeObj(Me, New Area(1, 1, XlAddr.MaxRows, XlAddr.MaxCols), 2)
			End Get
		End Property
		Public ReadOnly Property UsedRange As Range Implements _Worksheet.UsedRange
			Get
				Return New RangeObj(Me, UsedArea)
			End Get
		End Property
		''' <summary>A range by address ("A1", "$A$1:$C$3", "A1,C3", "Sheet1!A1", a name) or between two cells.</summary>
		Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range Implements _Worksheet.Range
			Get
				Dim a As RangeObj = ByAddress(Cell1)
				If Opt(Cell2) Then
					Dim b As RangeObj = ByAddress(Cell2), x = a.A(0), y = b.A(0)
					Return New RangeObj(Me, New Area(Math.Min(x.R1, y.R1), Math.Min(x.C1, y.C1), Math.Max(x.R2, y.R2), Math.Max(x.C2, y.C2)))
				End If
				Return a
			End Get
		End Property
		Private Function ByAddress(c As Object) As RangeObj
			Dim r = TryCast(c, RangeObj)
			If r IsNot Nothing Then Return r
			Dim s = CStr(c), areas As New List(Of Area), sheet As String = Nothing
			For Each part In s.Split(","c)
				Dim a As Area
				Dim cellPart = SplitSheet(part.Trim(), sheet)
				If TryParse(cellPart, a) Then
					areas.Add(a)
				Else
					Dim n = Book.FindName(cellPart, Me)
					If n Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
					areas.AddRange(CType(n.RefersToRange, RangeObj).A)
				End If
			Next
			Dim target = If(sheet Is Nothing, Me, Book.SheetList.FirstOrDefault(Function(w) String.Equals(w.Name, sheet, StringComparison.OrdinalIgnoreCase)))
			If target Is Nothing Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
			Return New RangeObj(target, areas)
		End Function
		Public ReadOnly Property Names As New Names(Nothing) Implements _Worksheet.Names
		Public ReadOnly Property Comments As Comments Implements _Worksheet.Comments
			Get
				Return New Comments(CellStore.OrderBy(Function(p) (p.Key And &HFFFF) * 10000000L + (p.Key >> 16)).Where(Function(p) p.Value.Cm IsNot Nothing).Select(Function(p) p.Value.Cm).ToList())
			End Get
		End Property
		Public ReadOnly Property Hyperlinks As Hyperlinks Implements _Worksheet.Hyperlinks
			Get
				Return New Hyperlinks(Me, Nothing)
			End Get
		End Property
		Public ReadOnly Property Shapes As Shapes Implements _Worksheet.Shapes
			Get
				Return New Shapes(Me)
			End Get
		End Property
		Public Function Pictures(Optional Index As Object = Nothing) As Object Implements _Worksheet.Pictures
			Dim p As New Pictures(Me)
			Return If(Opt(Index), p.Item(Index), p)
		End Function
		Public Sub Activate() Implements _Worksheet.Activate
			Book.Activate()
			If Book.ActiveSheetObj IsNot Me Then
				Dim old = Book.ActiveSheetObj
				Book.ActiveSheetObj = Me
				If old IsNot Nothing Then App.RaiseSheetDeactivate(old)
				App.RaiseSheetActivate(Me)
			End If
		End Sub
		Public Sub [Select](Optional Replace As Object = Nothing) Implements _Worksheet.Select
			Activate()
		End Sub
		Public Sub Delete() Implements _Worksheet.Delete
			If IsLastVisible Then Throw New COMException("A workbook must contain at least one visible worksheet.")
			Dim i = Book.SheetList.IndexOf(Me)
			Book.SheetList.Remove(Me)
			If Book.ActiveSheetObj Is Me Then Book.ActiveSheetObj = Book.SheetList(Math.Min(i, Book.SheetList.Count - 1))
		End Sub
		Public Sub Copy(Optional Before As Object = Nothing, Optional After As Object = Nothing) Implements _Worksheet.Copy
			Dim target = If(Opt(Before), CType(Before, WorksheetObj).Book, If(Opt(After), CType(After, WorksheetObj).Book, CType(App.Workbooks.Add(), _Workbook)))
			If Not Opt(Before) AndAlso Not Opt(After) Then target.SheetList.Clear() ' a new workbook that holds only the copy
			Dim n = New WorksheetObj(target, target.UniqueName(_name))
			For Each p In CellStore : n.CellStore(p.Key) = p.Value.Clone() : Next
			n.Merges.AddRange(Merges)
			target.Insert(n, Before, After, Not Opt(Before) AndAlso Not Opt(After))
			n.Activate()
		End Sub
		Public Sub Move(Optional Before As Object = Nothing, Optional After As Object = Nothing) Implements _Worksheet.Move
			Book.SheetList.Remove(Me)
			Book.Insert(Me, Before, After, False)
		End Sub
		Public Sub Calculate() Implements _Worksheet.Calculate
		End Sub
		Public ReadOnly Property ProtectContents As Boolean Implements _Worksheet.ProtectContents
			Get
				Return Protected_
			End Get
		End Property
		Public Sub Protect(Optional Password As Object = Nothing, Optional DrawingObjects As Object = Nothing, Optional Contents As Object = Nothing, Optional Scenarios As Object = Nothing, Optional UserInterfaceOnly As Object = Nothing, Optional AllowFormattingCells As Object = Nothing, Optional AllowFormattingColumns As Object = Nothing, Optional AllowFormattingRows As Object = Nothing, Optional AllowInsertingColumns As Object = Nothing, Optional AllowInsertingRows As Object = Nothing, Optional AllowInsertingHyperlinks As Object = Nothing, Optional AllowDeletingColumns As Object = Nothing, Optional AllowDeletingRows As Object = Nothing, Optional AllowSorting As Object = Nothing, Optional AllowFiltering As Object = Nothing, Optional AllowUsingPivotTables As Object = Nothing) Implements _Worksheet.Protect
			Protected_ = True : UserInterfaceOnly_ = Opt(UserInterfaceOnly) AndAlso CBool(UserInterfaceOnly)
		End Sub
		Public Filter As AutoFilter, LastFind As Object(), Tables As New List(Of ListObject)
		Public ReadOnly Property AutoFilter As AutoFilter Implements _Worksheet.AutoFilter
			Get
				Return Filter
			End Get
		End Property
		Public Property AutoFilterMode As Boolean Implements _Worksheet.AutoFilterMode
			Get
				Return Filter IsNot Nothing
			End Get
			Set(v As Boolean)
				If Not v AndAlso Filter IsNot Nothing Then Filter.ShowAllData() : Filter = Nothing
			End Set
		End Property
		Public ReadOnly Property FilterMode As Boolean Implements _Worksheet.FilterMode
			Get
				Return Filter IsNot Nothing AndAlso Filter.FilterMode
			End Get
		End Property
		Public Sub ShowAllData() Implements _Worksheet.ShowAllData
			If Filter Is Nothing OrElse Not Filter.FilterMode Then Throw New COMException("ShowAllData method of Worksheet class failed")
			Filter.ShowAllData()
		End Sub
		Public Property EnableSelection As XlEnableSelection = XlEnableSelection.xlNoRestrictions Implements _Worksheet.EnableSelection
		Public ReadOnly Property ListObjects As ListObjects Implements _Worksheet.ListObjects
			Get
				Return New ListObjects(Me)
			End Get
		End Property
		Public ReadOnly Property PageSetup As New PageSetup Implements _Worksheet.PageSetup
		Public ReadOnly Property Type As XlSheetType = XlSheetType.xlWorksheet Implements _Worksheet.Type
		Public Property TransitionExpEval As Boolean Implements _Worksheet.TransitionExpEval
		Public Sub Unprotect(Optional Password As Object = Nothing) Implements _Worksheet.Unprotect
			Protected_ = False
		End Sub
	End Class

End Namespace

Namespace Microsoft.Office.Interop.Excel
	<ComImport, Guid("000208D7-0000-0000-C000-000000000046")>
	Public Interface Sheets
		Inherits IEnumerable
		<D> Default ReadOnly Property _Default(Index As Object) As <D> Object
		<D> ReadOnly Property Item(Index As Object) As <D> Object
		ReadOnly Property Count As Integer
		ReadOnly Property Application As Application
		<D> ReadOnly Property Parent As <D> Object
		Function Add(Optional Before As Object = Nothing, Optional After As Object = Nothing, Optional Count As Object = Nothing, Optional Type As Object = Nothing) As <D> Object
	End Interface

End Namespace

Namespace Microsoft.Office.Interop.Excel.StandIn
	''' <summary>The sheets of a workbook (Worksheets and Sheets alike).</summary>
	Public Class SheetsObj
		Implements Sheets
		Private ReadOnly B As _Workbook
		Public Sub New(b As _Workbook)
			Me.B = b
		End Sub
		Public ReadOnly Property _Default(Index As Object) As Object Implements Sheets._Default
			Get
				Return Item(Index)
			End Get
		End Property
		Public ReadOnly Property Item(Index As Object) As Object Implements Sheets.Item
			Get
				If TypeOf Index Is String Then
					Dim w = B.SheetList.FirstOrDefault(Function(s) String.Equals(s.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
					If w Is Nothing Then Throw New COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))")
					Return w
				End If
				Dim i = CInt(Index)
				If i < 1 OrElse i > B.SheetList.Count Then Throw New COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))")
				Return B.SheetList(i - 1)
			End Get
		End Property
		Public ReadOnly Property Count As Integer Implements Sheets.Count
			Get
				Return B.SheetList.Count
			End Get
		End Property
		Public ReadOnly Property Application As Application Implements Sheets.Application
			Get
				Return B.App
			End Get
		End Property
		Public ReadOnly Property Parent As Object Implements Sheets.Parent
			Get
				Return B
			End Get
		End Property
		Public Function Add(Optional Before As Object = Nothing, Optional After As Object = Nothing, Optional Count As Object = Nothing, Optional Type As Object = Nothing) As Object Implements Sheets.Add
			Dim n = If(Opt(Count), CInt(Count), 1), last As WorksheetObj = Nothing
			For i = 1 To n
				last = New WorksheetObj(B, B.UniqueName(Nothing))
				B.Insert(last, Before, After, False)
				B.App.RaiseWorkbookNewSheet(B, last)
			Next
			last.Activate()
			Return last
		End Function
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return B.SheetList.ToList().GetEnumerator()
		End Function
	End Class
End Namespace
