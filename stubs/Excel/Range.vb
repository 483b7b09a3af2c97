' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): Range and Areas, kept in memory; formulas are worked out by ClosedXML's calc engine where a value is read (Xlsx.vb).
Imports System.Collections
Imports Microsoft.Office.Interop.Excel.StandIn
Imports System.Collections.Generic
Imports System.Linq
Imports System.Runtime.InteropServices
Imports D = System.Runtime.CompilerServices.DynamicAttribute

Namespace Microsoft.Office.Interop.Excel
	<ComImport, Guid("00020846-0000-0000-C000-000000000046")>
	Public Interface Range
		Inherits IEnumerable, StandIn.IRangeSetters
		<D> Default Property _Default(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As <D> Object
		<D> Property Item(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As <D> Object
		ReadOnly Property Application As Application
		<D> ReadOnly Property Parent As <D> Object
		ReadOnly Property Worksheet As Worksheet
		ReadOnly Property Cells As Range
		ReadOnly Property Rows As Range
		ReadOnly Property Columns As Range
		ReadOnly Property EntireRow As Range
		ReadOnly Property EntireColumn As Range
		ReadOnly Property CurrentRegion As Range
		ReadOnly Property MergeArea As Range
		ReadOnly Property Areas As Areas
		ReadOnly Property Count As Integer
		<D> ReadOnly Property CountLarge As <D> Object
		ReadOnly Property Row As Integer
		ReadOnly Property Column As Integer
		ReadOnly Property Offset(Optional RowOffset As Object = Nothing, Optional ColumnOffset As Object = Nothing) As Range
		ReadOnly Property Resize(Optional RowSize As Object = Nothing, Optional ColumnSize As Object = Nothing) As Range
		ReadOnly Property [End](Direction As XlDirection) As Range
		ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
		<D> Property Value(Optional RangeValueDataType As Object = Nothing) As <D> Object
		<D> Property Value2 As <D> Object
		<D> Property Formula As <D> Object
		<D> Property FormulaLocal As <D> Object
		<D> Property FormulaR1C1 As <D> Object
		<D> ReadOnly Property Text As <D> Object
		<D> ReadOnly Property HasFormula As <D> Object
		<D> Property NumberFormat As <D> Object
		<D> Property NumberFormatLocal As <D> Object
		<D> Property MergeCells As <D> Object
		<D> Property Hidden As <D> Object
		<D> Property ColumnWidth As <D> Object
		<D> Property RowHeight As <D> Object
		<D> Property Locked As <D> Object
		<D> Property WrapText As <D> Object
		<D> Property HorizontalAlignment As <D> Object
		ReadOnly Property Interior As Interior
		ReadOnly Property Font As Font
		ReadOnly Property Comment As Comment
		ReadOnly Property Hyperlinks As Hyperlinks
		ReadOnly Property Address(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
		ReadOnly Property AddressLocal(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
		Function [Select]() As <D> Object
		Function Activate() As <D> Object
		Function Clear() As <D> Object
		Function ClearContents() As <D> Object
		Function ClearFormats() As <D> Object
		Sub ClearComments()
		Function Delete(Optional Shift As Object = Nothing) As <D> Object
		Function AddComment(Optional Text As Object = Nothing) As Comment
		Sub Merge(Optional Across As Object = Nothing)
		Sub UnMerge()
		Function SpecialCells(Type As XlCellType, Optional Value As Object = Nothing) As Range
		<D> ReadOnly Property Width As <D> Object
		<D> ReadOnly Property Height As <D> Object
		<D> ReadOnly Property Left As <D> Object
		<D> ReadOnly Property Top As <D> Object
		ReadOnly Property ListHeaderRows As Integer
		ReadOnly Property ListObject As ListObject
		ReadOnly Property QueryTable As QueryTable
		<D> ReadOnly Property OutlineLevel As <D> Object
		<D> ReadOnly Property HasArray As <D> Object
		<D> ReadOnly Property PrefixCharacter As <D> Object
		ReadOnly Property FormatConditions As FormatConditions
		ReadOnly Property Errors As Errors
		ReadOnly Property PivotTable As PivotTable
		ReadOnly Property DisplayFormat As DisplayFormat
		ReadOnly Property Dependents As Range
		ReadOnly Property Borders As Borders
		Function PasteSpecial(Optional Paste As XlPasteType = XlPasteType.xlPasteAll, Optional Operation As XlPasteSpecialOperation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, Optional SkipBlanks As Object = Nothing, Optional Transpose As Object = Nothing) As <D> Object
		Function Copy(Optional Destination As Object = Nothing) As <D> Object
		Function Find(What As Object, Optional After As Object = Nothing, Optional LookIn As Object = Nothing, Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing, Optional SearchDirection As XlSearchDirection = XlSearchDirection.xlNext, Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing, Optional SearchFormat As Object = Nothing) As Range
		Function FindNext(Optional After As Object = Nothing) As Range
		Function FindPrevious(Optional After As Object = Nothing) As Range
		Function Insert(Optional Shift As Object = Nothing, Optional CopyOrigin As Object = Nothing) As <D> Object
		Function Sort(Optional Key1 As Object = Nothing, Optional Order1 As XlSortOrder = XlSortOrder.xlAscending, Optional Key2 As Object = Nothing, Optional Type As Object = Nothing, Optional Order2 As XlSortOrder = XlSortOrder.xlAscending, Optional Key3 As Object = Nothing, Optional Order3 As XlSortOrder = XlSortOrder.xlAscending, Optional Header As XlYesNoGuess = XlYesNoGuess.xlNo, Optional OrderCustom As Object = Nothing, Optional MatchCase As Object = Nothing, Optional Orientation As XlSortOrientation = XlSortOrientation.xlSortRows, Optional SortMethod As XlSortMethod = XlSortMethod.xlPinYin, Optional DataOption1 As XlSortDataOption = XlSortDataOption.xlSortNormal, Optional DataOption2 As XlSortDataOption = XlSortDataOption.xlSortNormal, Optional DataOption3 As XlSortDataOption = XlSortDataOption.xlSortNormal) As <D> Object
		Function AutoFit() As <D> Object
		Function AutoFilter(Optional Field As Object = Nothing, Optional Criteria1 As Object = Nothing, Optional [Operator] As XlAutoFilterOperator = XlAutoFilterOperator.xlAnd, Optional Criteria2 As Object = Nothing, Optional VisibleDropDown As Object = Nothing) As <D> Object
		Function AutoFill(Destination As Range, Optional Type As XlAutoFillType = XlAutoFillType.xlFillDefault) As <D> Object
	End Interface

End Namespace

Namespace Microsoft.Office.Interop.Excel.StandIn
	''' <summary>The suite calls this setter by its accessor name, which VB cannot declare beside the property.</summary>
	Public Interface IRangeSetters
		Sub set_FormulaR1C1(RHS As Object)
	End Interface

	''' <summary>A Range of the stand-in: a sheet and one or more rectangles; Mode 1 lists rows, 2 lists columns.</summary>
	Public Class RangeObj
		Implements Range
		Public ReadOnly S As WorksheetObj, A As List(Of Area), Mode As Integer

		Public Sub New(sheet As WorksheetObj, areas As IEnumerable(Of Area), Optional mode As Integer = 0)
			S = sheet : A = areas.ToList() : Me.Mode = mode
			If S IsNot Nothing Then S.Track(Me)
		End Sub
		Public Sub New(sheet As WorksheetObj, a As Area, Optional mode As Integer = 0)
			Me.New(sheet, {a}, mode)
		End Sub

		Private ReadOnly Property F As Area
			Get
				Return A(0)
			End Get
		End Property
		Private Function R(r1 As Integer, c1 As Integer, r2 As Integer, c2 As Integer, Optional m As Integer = 0) As RangeObj
			Return New RangeObj(S, New Area(r1, c1, r2, c2), m)
		End Function
		''' <summary>Every cell of the range; with clip, whole rows and columns stop at the used area.</summary>
		Private Iterator Function AllCells(Optional clip As Boolean = False) As IEnumerable(Of Integer())
			For Each x0 In A
				Dim x = x0, u = S.UsedArea
				If clip AndAlso (x.R2 = MaxRows OrElse x.C2 = MaxCols) AndAlso Not x0.Intersect(u, x) Then Continue For
				For rr = x.R1 To x.R2
					For cc = x.C1 To x.C2
						Yield {rr, cc}
					Next
				Next
			Next
		End Function

		Public Property _Default(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As Object Implements Range._Default
			Get
				Return Item(RowIndex, ColumnIndex)
			End Get
			Set(v As Object)
				CType(Item(RowIndex, ColumnIndex), RangeObj).Value2 = v
			End Set
		End Property
		Public Property Item(RowIndex As Object, Optional ColumnIndex As Object = Nothing) As Object Implements Range.Item
			Get
				If TypeOf RowIndex Is String Then Return Range(RowIndex).Offset(F.R1 - 1, F.C1 - 1)
				Dim i = CInt(RowIndex)
				If Opt(ColumnIndex) Then
					Dim j = If(TypeOf ColumnIndex Is String, ColNumber(ColumnIndex), CInt(ColumnIndex))
					Return R(F.R1 + i - 1, F.C1 + j - 1, F.R1 + i - 1, F.C1 + j - 1)
				End If
				If Mode = 1 Then Return R(F.R1 + i - 1, F.C1, F.R1 + i - 1, F.C2, 1)
				If Mode = 2 Then Return R(F.R1, F.C1 + i - 1, F.R2, F.C1 + i - 1, 2)
				Dim w = F.C2 - F.C1 + 1
				Return R(F.R1 + (i - 1) \ w, F.C1 + (i - 1) Mod w, F.R1 + (i - 1) \ w, F.C1 + (i - 1) Mod w)
			End Get
			Set(v As Object)
				CType(Item(RowIndex, ColumnIndex), RangeObj).Value2 = v
			End Set
		End Property
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			If Mode = 0 Then Return AllCells().Select(Function(p) R(p(0), p(1), p(0), p(1))).GetEnumerator()
			Return Enumerable.Range(1, Count).Select(Function(i) Item(i)).GetEnumerator()
		End Function

		Public ReadOnly Property Application As Application Implements Range.Application
			Get
				Return S.Application
			End Get
		End Property
		Public ReadOnly Property Parent As Object Implements Range.Parent
			Get
				Return S
			End Get
		End Property
		Public ReadOnly Property Worksheet As Worksheet Implements Range.Worksheet
			Get
				Return S
			End Get
		End Property
		Public ReadOnly Property Cells As Range Implements Range.Cells
			Get
				Return New RangeObj(S, A)
			End Get
		End Property
		Public ReadOnly Property Rows As Range Implements Range.Rows
			Get
				Return New RangeObj(S, A, 1)
			End Get
		End Property
		Public ReadOnly Property Columns As Range Implements Range.Columns
			Get
				Return New RangeObj(S, A, 2)
			End Get
		End Property
		Public ReadOnly Property EntireRow As Range Implements Range.EntireRow
			Get
				Return New RangeObj(S, A.Select(Function(x) New Area(x.R1, 1, x.R2, MaxCols)), 1)
			End Get
		End Property
		Public ReadOnly Property EntireColumn As Range Implements Range.EntireColumn
			Get
				Return New RangeObj(S, A.Select(Function(x) New Area(1, x.C1, MaxRows, x.C2)), 2)
			End Get
		End Property
		Public ReadOnly Property CurrentRegion As Range Implements Range.CurrentRegion
			Get
				Dim x = New Area(F.R1, F.C1, F.R1, F.C1), grown = True
				While grown
					grown = False
					If x.R1 > 1 AndAlso S.AnyIn(New Area(x.R1 - 1, Math.Max(1, x.C1 - 1), x.R1 - 1, Math.Min(MaxCols, x.C2 + 1))) Then x.R1 -= 1 : grown = True
					If x.R2 < MaxRows AndAlso S.AnyIn(New Area(x.R2 + 1, Math.Max(1, x.C1 - 1), x.R2 + 1, Math.Min(MaxCols, x.C2 + 1))) Then x.R2 += 1 : grown = True
					If x.C1 > 1 AndAlso S.AnyIn(New Area(Math.Max(1, x.R1 - 1), x.C1 - 1, Math.Min(MaxRows, x.R2 + 1), x.C1 - 1)) Then x.C1 -= 1 : grown = True
					If x.C2 < MaxCols AndAlso S.AnyIn(New Area(Math.Max(1, x.R1 - 1), x.C2 + 1, Math.Min(MaxRows, x.R2 + 1), x.C2 + 1)) Then x.C2 += 1 : grown = True
				End While
				Return New RangeObj(S, x)
			End Get
		End Property
		Public ReadOnly Property MergeArea As Range Implements Range.MergeArea
			Get
				For Each m In S.Merges
					If m.Contains(F.R1, F.C1) Then Return New RangeObj(S, m)
				Next
				Return R(F.R1, F.C1, F.R1, F.C1)
			End Get
		End Property
		Public ReadOnly Property Areas As Areas Implements Range.Areas
			Get
				Return New AreasObj(A.Select(Function(x) CType(New RangeObj(S, x), Range)).ToList())
			End Get
		End Property
		Public ReadOnly Property Count As Integer Implements Range.Count
			Get
				If Mode = 1 Then Return A.Sum(Function(x) x.R2 - x.R1 + 1)
				If Mode = 2 Then Return A.Sum(Function(x) x.C2 - x.C1 + 1)
				Return CInt(Math.Min(Integer.MaxValue, A.Sum(Function(x) CLng(x.R2 - x.R1 + 1) * (x.C2 - x.C1 + 1))))
			End Get
		End Property
		Public ReadOnly Property CountLarge As Object Implements Range.CountLarge
			Get
				Return CObj(A.Sum(Function(x) CLng(x.R2 - x.R1 + 1) * (x.C2 - x.C1 + 1)))
			End Get
		End Property
		Public ReadOnly Property Row As Integer Implements Range.Row
			Get
				Return F.R1
			End Get
		End Property
		Public ReadOnly Property Column As Integer Implements Range.Column
			Get
				Return F.C1
			End Get
		End Property
		Public ReadOnly Property Offset(Optional RowOffset As Object = Nothing, Optional ColumnOffset As Object = Nothing) As Range Implements Range.Offset
			Get
				Dim dr = If(Opt(RowOffset), CInt(RowOffset), 0), dc = If(Opt(ColumnOffset), CInt(ColumnOffset), 0)
				Return New RangeObj(S, A.Select(Function(x) New Area(x.R1 + dr, x.C1 + dc, x.R2 + dr, x.C2 + dc)), Mode)
			End Get
		End Property
		Public ReadOnly Property Resize(Optional RowSize As Object = Nothing, Optional ColumnSize As Object = Nothing) As Range Implements Range.Resize
			Get
				Dim nr = If(Opt(RowSize), CInt(RowSize), F.R2 - F.R1 + 1), nc = If(Opt(ColumnSize), CInt(ColumnSize), F.C2 - F.C1 + 1)
				Return R(F.R1, F.C1, F.R1 + nr - 1, F.C1 + nc - 1, Mode)
			End Get
		End Property
		Public ReadOnly Property [End](Direction As XlDirection) As Range Implements Range.End
			Get
				Dim dr = If(Direction = XlDirection.xlDown, 1, If(Direction = XlDirection.xlUp, -1, 0)), dc = If(Direction = XlDirection.xlToRight, 1, If(Direction = XlDirection.xlToLeft, -1, 0))
				Dim rr = F.R1, cc = F.C1
				Dim inside = Function(r1 As Integer, c1 As Integer) r1 >= 1 AndAlso c1 >= 1 AndAlso r1 <= MaxRows AndAlso c1 <= MaxCols
				Dim full = Function(r1 As Integer, c1 As Integer) inside(r1, c1) AndAlso Not S.IsEmptyAt(r1, c1)
				If full(rr, cc) AndAlso full(rr + dr, cc + dc) Then
					While full(rr + dr, cc + dc) : rr += dr : cc += dc : End While
				Else
					Dim last = If(dr > 0, S.LastRow, If(dc > 0, S.LastCol, 0))
					Do
						If Not inside(rr + dr, cc + dc) Then Exit Do
						rr += dr : cc += dc
						If full(rr, cc) Then Exit Do
						If (dr > 0 AndAlso rr > last) OrElse (dc > 0 AndAlso cc > last) Then rr = If(dr > 0, MaxRows, rr) : cc = If(dc > 0, MaxCols, cc) : Exit Do
					Loop
				End If
				Return R(rr, cc, rr, cc)
			End Get
		End Property
		Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range Implements Range.Range
			Get
				Return CType(S.Range(Cell1, Cell2), RangeObj).Offset(F.R1 - 1, F.C1 - 1)
			End Get
		End Property

		''' <summary>Each cell of the first area as picked; with calc, a formula cell as holding what its formula gives.</summary>
		Private Function GetVals(pick As Func(Of CellData, Integer, Integer, Object), Optional calc As Boolean = False) As Object
			Dim got = If(calc, XlsxFile.Calc(S, F), Nothing)
			Dim cell = Function(rr As Integer, cc As Integer) As CellData
						   Dim v As Object = Nothing
						   Return If(got IsNot Nothing AndAlso got.TryGetValue(S.Key(rr, cc), v), New CellData With {.V = v}, S.Peek(rr, cc))
					   End Function
			If F.R1 = F.R2 AndAlso F.C1 = F.C2 Then Return pick(cell(F.R1, F.C1), F.R1, F.C1)
			Dim arr = Array.CreateInstance(GetType(Object), {F.R2 - F.R1 + 1, F.C2 - F.C1 + 1}, {1, 1})
			For rr = F.R1 To F.R2
				For cc = F.C1 To F.C2
					arr.SetValue(pick(cell(rr, cc), rr, cc), rr - F.R1 + 1, cc - F.C1 + 1)
				Next
			Next
			Return arr
		End Function
		Private Sub SetVals(v As Object, put As Action(Of Integer, Integer, Object))
			' Excel refuses to write into a locked cell of a protected sheet, unless the sheet is protected for the user interface only.
			If S.Protected_ AndAlso Not S.UserInterfaceOnly_ AndAlso AllCells().Any(Function(p) True.Equals(If(S.Peek(p(0), p(1)), S.Blank).Locked)) Then Throw New COMException("Exception from HRESULT: 0x800A03EC")
			Dim arr = TryCast(v, Array)
			For Each x In A
				For rr = x.R1 To x.R2
					For cc = x.C1 To x.C2
						If arr Is Nothing Then
							put(rr, cc, v)
						ElseIf arr.Rank = 2 Then
							Dim i = arr.GetLowerBound(0) + rr - x.R1, j = arr.GetLowerBound(1) + cc - x.C1
							put(rr, cc, If(i <= arr.GetUpperBound(0) AndAlso j <= arr.GetUpperBound(1), arr.GetValue(i, j), CObj(-2146826246)))
						Else
							Dim j = arr.GetLowerBound(0) + cc - x.C1
							put(rr, cc, If(j <= arr.GetUpperBound(0), arr.GetValue(j), CObj(-2146826246)))
						End If
					Next
				Next
			Next
		End Sub
		''' <summary>A formula's references to its own book ("[Book1]Sheet2!A1", as an external address reads) are kept without the book, as Excel keeps them.</summary>
		Private Function OwnBook(f As Object) As Object
			Return If(TypeOf f Is String AndAlso CStr(f).StartsWith("="), CStr(f).Replace("[" & S.Book.Name & "]", ""), f)
		End Function
		Private Sub PutValue(rr As Integer, cc As Integer, v As Object)
			v = Norm(v)
			Dim str = TryCast(v, String)
			If str IsNot Nothing AndAlso str.StartsWith("=") AndAlso str.Length > 1 Then
				S.Cell(rr, cc).F = OwnBook(str) : S.Cell(rr, cc).V = Nothing
			ElseIf v Is Nothing OrElse (str IsNot Nothing AndAlso str = "") Then
				Dim c = S.Peek(rr, cc)
				If c IsNot Nothing Then c.V = Nothing : c.F = Nothing
			Else
				S.Cell(rr, cc).V = v : S.Cell(rr, cc).F = Nothing
			End If
		End Sub

		''' <summary>Value's setter: a text that reads as a number goes in as the number where the cell is formatted General, as Excel takes
		''' what is entered (Value2 and Formula keep texts as given: sheets made for tries are filled with them).</summary>
		Private Sub PutEntered(rr As Integer, cc As Integer, v As Object)
			Dim d As Double
			If TypeOf v Is String AndAlso Object.Equals(If(S.Peek(rr, cc), S.Blank).NF, "General") AndAlso Double.TryParse(CStr(v), Globalization.NumberStyles.Float, Globalization.CultureInfo.InvariantCulture, d) Then v = d
			PutValue(rr, cc, v)
		End Sub

		''' <summary>Value and Address without arguments, for late-bound calls (cell.Value on a dynamic cell): the runtime binder fails on properties with optional parameters, so those implement the interface privately.</summary>
		Public Property Value As Object
			Get
				Return ValueOf()
			End Get
			Set(v As Object)
				ValueOf() = v
			End Set
		End Property
		Public ReadOnly Property Address As String
			Get
				Return AddressOf_()
			End Get
		End Property
		Private Property ValueOf(Optional RangeValueDataType As Object = Nothing) As Object Implements Range.Value
			Get
				Return GetVals(Function(c, r1, c1) If(c Is Nothing, Nothing, c.V), True)
			End Get
			Set(v As Object)
				SetVals(v, AddressOf PutEntered)
			End Set
		End Property
		Public Property Value2 As Object Implements Range.Value2
			Get
				Return GetVals(Function(c, r1, c1) If(c Is Nothing, Nothing, If(TypeOf c.V Is DateTime, CObj(CDate(c.V).ToOADate()), c.V)), True)
			End Get
			Set(v As Object)
				SetVals(v, AddressOf PutValue)
			End Set
		End Property
		Public Property Formula As Object Implements Range.Formula
			Get
				Return GetVals(Function(c, r1, c1) If(c Is Nothing, "", If(c.F, XlAddr.Text(c.V))))
			End Get
			Set(v As Object)
				SetVals(v, AddressOf PutValue)
			End Set
		End Property
		Public Property FormulaLocal As Object Implements Range.FormulaLocal
			Get
				Return Formula
			End Get
			Set(v As Object)
				Formula = v
			End Set
		End Property
		Public Property FormulaR1C1 As Object Implements Range.FormulaR1C1
			Get
				Return GetVals(Function(c, r1, c1) If(c Is Nothing, "", If(XlsxFile.ToA1(c.F, r1, c1, True), XlAddr.Text(c.V))))
			End Get
			Set(v As Object)
				SetVals(v, Sub(r1, c1, x) PutValue(r1, c1, XlsxFile.ToA1(OwnBook(Norm(x)), r1, c1)))
			End Set
		End Property
		Public Sub SetFormulaR1C1(RHS As Object) Implements StandIn.IRangeSetters.set_FormulaR1C1
			FormulaR1C1 = RHS
		End Sub
		''' <summary>The first cell's value as its number format shows it ("000000" shows 42 as 000042).</summary>
		Public ReadOnly Property Text As Object Implements Range.Text
			Get
				Dim v = CType(Item(1, 1), RangeObj).ValueOf(), fmt = CStr(If(S.Peek(F.R1, F.C1), S.Blank).NF), nf = New ExcelNumberFormat.NumberFormat(fmt)
				If fmt <> "General" AndAlso nf.IsValid AndAlso (TypeOf v Is Double OrElse TypeOf v Is DateTime) Then Return nf.Format(v, Globalization.CultureInfo.CurrentCulture)
				Return XlAddr.Text(v)
			End Get
		End Property
		Private Function Same(pick As Func(Of CellData, Object)) As Object
			Dim first As Object = Nothing, n = 0
			For Each p In AllCells(True)
				Dim v = pick(If(S.Peek(p(0), p(1)), S.Blank))
				If n > 0 AndAlso Not Object.Equals(v, first) Then Return Nothing
				first = v : n += 1
				If n > 100000 Then Exit For
			Next
			Return first
		End Function
		Private Sub SetAll(put As Action(Of CellData))
			For Each p In AllCells(True)
				put(S.Cell(p(0), p(1)))
			Next
		End Sub
		Public ReadOnly Property HasFormula As Object Implements Range.HasFormula
			Get
				Return Same(Function(c) c.F IsNot Nothing)
			End Get
		End Property
		Public Property NumberFormat As Object Implements Range.NumberFormat
			Get
				Return Same(Function(c) c.NF)
			End Get
			Set(v As Object)
				SetAll(Sub(c) c.NF = v)
			End Set
		End Property
		Public Property NumberFormatLocal As Object Implements Range.NumberFormatLocal
			Get
				Return NumberFormat
			End Get
			Set(v As Object)
				NumberFormat = v
			End Set
		End Property
		Public Property MergeCells As Object Implements Range.MergeCells
			Get
				Return S.Merges.Any(Function(m) m.Overlaps(F))
			End Get
			Set(v As Object)
				If CBool(v) Then Merge() Else UnMerge()
			End Set
		End Property
		Public Property Hidden As Object Implements Range.Hidden
			Get
				If Mode = 2 OrElse (F.R1 = 1 AndAlso F.R2 = MaxRows) Then Return Enumerable.Range(F.C1, F.C2 - F.C1 + 1).All(Function(c) S.HiddenCols.Contains(c))
				Return Enumerable.Range(F.R1, F.R2 - F.R1 + 1).All(Function(r1) S.HiddenRows.Contains(r1))
			End Get
			Set(v As Object)
				Dim cols = Mode = 2 OrElse (F.R1 = 1 AndAlso F.R2 = MaxRows), h = If(cols, S.HiddenCols, S.HiddenRows)
				For i = If(cols, F.C1, F.R1) To If(cols, F.C2, F.R2)
					If CBool(v) Then h.Add(i) Else h.Remove(i)
				Next
			End Set
		End Property
		Public Property ColumnWidth As Object Implements Range.ColumnWidth
			Get
				Dim w As Double = 8.43
				Return If(S.ColWidths.TryGetValue(F.C1, w), w, 8.43)
			End Get
			Set(v As Object)
				For c = F.C1 To F.C2 : S.ColWidths(c) = CDbl(v) : Next
			End Set
		End Property
		Public Property RowHeight As Object Implements Range.RowHeight
			Get
				Dim h As Double = 15
				Return If(S.RowHeights.TryGetValue(F.R1, h), h, 15.0)
			End Get
			Set(v As Object)
				For r1 = F.R1 To F.R2 : S.RowHeights(r1) = CDbl(v) : Next
			End Set
		End Property
		Public Property Locked As Object Implements Range.Locked
			Get
				Return Same(Function(c) c.Locked)
			End Get
			Set(v As Object)
				SetAll(Sub(c) c.Locked = v)
			End Set
		End Property
		Public Property WrapText As Object Implements Range.WrapText
			Get
				Return Same(Function(c) c.WrapText)
			End Get
			Set(v As Object)
				SetAll(Sub(c) c.WrapText = v)
			End Set
		End Property
		Public Property HorizontalAlignment As Object Implements Range.HorizontalAlignment
			Get
				Return Same(Function(c) c.HAlign)
			End Get
			Set(v As Object)
				SetAll(Sub(c) c.HAlign = v)
			End Set
		End Property
		Public ReadOnly Property Interior As Interior Implements Range.Interior
			Get
				Return New Interior(Me)
			End Get
		End Property
		Public ReadOnly Property Font As Font Implements Range.Font
			Get
				Return New Font(Me)
			End Get
		End Property
		Public ReadOnly Property Comment As Comment Implements Range.Comment
			Get
				Dim c = S.Peek(F.R1, F.C1)
				Return If(c Is Nothing, Nothing, c.Cm)
			End Get
		End Property
		Public ReadOnly Property Hyperlinks As Hyperlinks Implements Range.Hyperlinks
			Get
				Return New Hyperlinks(S, Me)
			End Get
		End Property
		Private ReadOnly Property AddressOf_(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String Implements Range.Address
			Get
				Dim ar = Not Opt(RowAbsolute) OrElse CBool(RowAbsolute), ac = Not Opt(ColumnAbsolute) OrElse CBool(ColumnAbsolute)
				Dim pre = If(Opt(External) AndAlso CBool(External), S.ExternalName & "!", "")
				Return String.Join(",", A.Select(Function(x) pre & AreaRef(x, ar, ac, ReferenceStyle, TryCast(RelativeTo, Range))))
			End Get
		End Property
		Public ReadOnly Property AddressLocal(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String Implements Range.AddressLocal
			Get
				Return AddressOf_(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo)
			End Get
		End Property
		Public Overrides Function ToString() As String
			Return Address()
		End Function

		Public Function [Select]() As Object Implements Range.Select
			S.Activate()
			S.Selection = Me : S.ActiveCellPos = {F.R1, F.C1}
			S.App.RaiseSheetSelectionChange(S, Me)
			Return True
		End Function
		Public Function Activate() As Object Implements Range.Activate
			S.Activate()
			If Not S.Selection.A.Any(Function(x) x.Contains(F.R1, F.C1)) Then S.Selection = R(F.R1, F.C1, F.R1, F.C1)
			S.ActiveCellPos = {F.R1, F.C1}
			Return True
		End Function
		Private Sub EachStored(f As Func(Of CellData, CellData))
			For Each k In S.CellStore.Keys.ToList()
				Dim rr = CInt(k >> 16), cc = CInt(k And &HFFFF)
				If A.Any(Function(x) x.Contains(rr, cc)) Then
					Dim n = f(S.CellStore(k))
					If n Is Nothing Then S.CellStore.Remove(k) Else S.CellStore(k) = n
				End If
			Next
		End Sub
		Public Function Clear() As Object Implements Range.Clear
			EachStored(Function(c) Nothing)
			Return True
		End Function
		Public Function ClearContents() As Object Implements Range.ClearContents
			EachStored(Function(c) New CellData With {.NF = c.NF, .IC = c.IC, .FC = c.FC, .Bold = c.Bold, .Italic = c.Italic, .Cm = c.Cm, .Locked = c.Locked, .HAlign = c.HAlign, .WrapText = c.WrapText, .Pattern = c.Pattern})
			Return True
		End Function
		Public Function ClearFormats() As Object Implements Range.ClearFormats
			EachStored(Function(c) New CellData With {.V = c.V, .F = c.F, .Cm = c.Cm})
			Return True
		End Function
		Public Sub ClearComments() Implements Range.ClearComments
			EachStored(Function(c) New CellData With {.V = c.V, .F = c.F, .NF = c.NF, .IC = c.IC, .FC = c.FC, .Bold = c.Bold, .Italic = c.Italic, .Locked = c.Locked, .HAlign = c.HAlign, .WrapText = c.WrapText, .Pattern = c.Pattern})
		End Sub
		Public Function Delete(Optional Shift As Object = Nothing) As Object Implements Range.Delete
			Dim dir = If(Opt(Shift), CInt(Shift), If(Mode = 2 OrElse (F.R1 = 1 AndAlso F.R2 = MaxRows), XlDeleteShiftDirection.xlShiftToLeft, XlDeleteShiftDirection.xlShiftUp))
			' Every area goes, the last first, so the areas before it have not moved yet.
			For Each x In A.OrderByDescending(Function(y) If(dir = XlDeleteShiftDirection.xlShiftUp, y.R1, y.C1))
				S.Shift(x, dir, True)
			Next
			Return True
		End Function
		Public Function AddComment(Optional Text As Object = Nothing) As Comment Implements Range.AddComment
			Dim c = S.Cell(F.R1, F.C1)
			If c.Cm IsNot Nothing Then Throw New COMException("The cell already has a comment.")
			c.Cm = New Comment(R(F.R1, F.C1, F.R1, F.C1), If(Opt(Text), CStr(Text), ""))
			Return c.Cm
		End Function
		Public Sub Merge(Optional Across As Object = Nothing) Implements Range.Merge
			UnMerge()
			If Opt(Across) AndAlso CBool(Across) Then
				For rr = F.R1 To F.R2 : S.Merges.Add(New Area(rr, F.C1, rr, F.C2)) : Next
			Else
				' Areas that together fill one rectangle (Excel joins such a Union into one area) merge as that rectangle.
				Dim b = New Area(A.Min(Function(x) x.R1), A.Min(Function(x) x.C1), A.Max(Function(x) x.R2), A.Max(Function(x) x.C2))
				If A.Count > 1 AndAlso A.Sum(Function(x) CLng(x.R2 - x.R1 + 1) * (x.C2 - x.C1 + 1)) = CLng(b.R2 - b.R1 + 1) * (b.C2 - b.C1 + 1) Then
					S.Merges.RemoveAll(Function(m) m.Overlaps(b)) : S.Merges.Add(b)
				Else
					S.Merges.Add(F)
				End If
			End If
		End Sub
		Public Sub UnMerge() Implements Range.UnMerge
			S.Merges.RemoveAll(Function(m) m.Overlaps(F))
		End Sub
		Public Function SpecialCells(Type As XlCellType, Optional Value As Object = Nothing) As Range Implements Range.SpecialCells
			Dim used = S.UsedArea, found As New List(Of Area)
			If Type = XlCellType.xlCellTypeLastCell Then Return R(used.R2, used.C2, used.R2, used.C2)
			For Each x In A
				Dim y As Area
				If Not x.Intersect(used, y) Then Continue For
				Dim got = If(Type = XlCellType.xlCellTypeFormulas AndAlso Opt(Value), XlsxFile.Calc(S, y), Nothing)
				For rr = y.R1 To y.R2
					For cc = y.C1 To y.C2
						Dim c = S.Peek(rr, cc), ok = False
						Select Case Type
							Case XlCellType.xlCellTypeBlanks : ok = c Is Nothing OrElse c.IsEmpty
							Case XlCellType.xlCellTypeConstants : ok = c IsNot Nothing AndAlso c.F Is Nothing AndAlso c.V IsNot Nothing AndAlso Kind(c.V, Value)
							Case XlCellType.xlCellTypeFormulas : ok = c IsNot Nothing AndAlso c.F IsNot Nothing AndAlso Kind(If(got Is Nothing, c.V, got(S.Key(rr, cc))), Value)
							Case XlCellType.xlCellTypeVisible : ok = Not S.HiddenRows.Contains(rr) AndAlso Not S.HiddenCols.Contains(cc)
							Case XlCellType.xlCellTypeComments : ok = c IsNot Nothing AndAlso c.Cm IsNot Nothing
							Case Else : ok = c IsNot Nothing AndAlso Not c.IsEmpty
						End Select
						If ok Then found.Add(New Area(rr, cc, rr, cc))
					Next
				Next
			Next
			If found.Count = 0 Then Throw New COMException("No cells were found.")
			Return New RangeObj(S, Join(found))
		End Function
		Private Function Points(fromIdx As Integer, toIdx As Integer, cols As Boolean) As Double
			Dim sum = 0.0
			For i = fromIdx To toIdx - 1
				If If(cols, S.HiddenCols, S.HiddenRows).Contains(i) Then Continue For
				Dim w As Double
				sum += If(cols, If(S.ColWidths.TryGetValue(i, w), w * 48 / 8.43, 48.0), If(S.RowHeights.TryGetValue(i, w), w, 15.0))
				If i > 20000 Then sum += If(cols, 48.0, 15.0) * (toIdx - 1 - i) : Exit For
			Next
			Return sum
		End Function
		Public ReadOnly Property Width As Object Implements Range.Width
			Get
				Return Points(F.C1, F.C2 + 1, True)
			End Get
		End Property
		Public ReadOnly Property Height As Object Implements Range.Height
			Get
				Return Points(F.R1, F.R2 + 1, False)
			End Get
		End Property
		Public ReadOnly Property Left As Object Implements Range.Left
			Get
				Return Points(1, F.C1, True)
			End Get
		End Property
		Public ReadOnly Property Top As Object Implements Range.Top
			Get
				Return Points(1, F.R1, False)
			End Get
		End Property
		Public ReadOnly Property ListHeaderRows As Integer Implements Range.ListHeaderRows
			Get
				Dim t = ListObject
				Return If(t IsNot Nothing AndAlso t.ShowHeaders AndAlso t.At.R1 = F.R1, 1, 0)
			End Get
		End Property
		Public ReadOnly Property ListObject As ListObject Implements Range.ListObject
			Get
				Return S.Tables.FirstOrDefault(Function(t) t.At.Contains(F.R1, F.C1))
			End Get
		End Property
		Public ReadOnly Property HasArray As Object Implements Range.HasArray
			Get
				Return False
			End Get
		End Property
		Public ReadOnly Property PrefixCharacter As Object Implements Range.PrefixCharacter
			Get
				Return ""
			End Get
		End Property
		Public ReadOnly Property FormatConditions As FormatConditions Implements Range.FormatConditions
			Get
				Dim c = S.Cell(F.R1, F.C1), l = TryCast(c.X("FormatConditions"), List(Of FormatCondition))
				If l Is Nothing Then l = New List(Of FormatCondition) : c.SetX("FormatConditions", l)
				Return New FormatConditions(l)
			End Get
		End Property
		Public ReadOnly Property Errors As Errors Implements Range.Errors
			Get
				Return New Errors(S.Cell(F.R1, F.C1))
			End Get
		End Property
		Public ReadOnly Property PivotTable As PivotTable Implements Range.PivotTable
			Get
				Throw New COMException("Unable to get the PivotTable property of the Range class")
			End Get
		End Property
		Public ReadOnly Property DisplayFormat As DisplayFormat Implements Range.DisplayFormat
			Get
				Return New DisplayFormat(Me)
			End Get
		End Property
		Public ReadOnly Property Dependents As Range Implements Range.Dependents
			Get
				Throw New COMException("No cells were found.")
			End Get
		End Property
		Public ReadOnly Property Borders As Borders Implements Range.Borders
			Get
				Return New Borders(S.Cell(F.R1, F.C1))
			End Get
		End Property

		''' <summary>Copies to the destination, or onto the application's clipboard for PasteSpecial.</summary>
		Public Function Copy(Optional Destination As Object = Nothing) As Object Implements Range.Copy
			If Opt(Destination) Then
				CType(Destination, RangeObj).PasteFrom(Me, XlPasteType.xlPasteAll, False, False)
			Else
				S.App.Clipboard = Me : S.App.CutCopyMode = XlCutCopyMode.xlCopy
			End If
			Return True
		End Function
		Public Function PasteSpecial(Optional Paste As XlPasteType = XlPasteType.xlPasteAll, Optional Operation As XlPasteSpecialOperation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, Optional SkipBlanks As Object = Nothing, Optional Transpose As Object = Nothing) As Object Implements Range.PasteSpecial
			If S.App.Clipboard Is Nothing Then Throw New COMException("PasteSpecial method of Range class failed")
			PasteFrom(S.App.Clipboard, Paste, Opt(SkipBlanks) AndAlso CBool(SkipBlanks), Opt(Transpose) AndAlso CBool(Transpose))
			Return True
		End Function
		''' <summary>Pastes every area of the copied range, closed up as Excel pastes them (the rows and columns between areas left out);
		''' a values paste takes what a formula gives, a formulas paste moves its relative references as far as the cell moves.</summary>
		Friend Sub PasteFrom(src As RangeObj, what As XlPasteType, skipBlanks As Boolean, transpose As Boolean)
			Dim vals = what = XlPasteType.xlPasteAll OrElse what = XlPasteType.xlPasteAllExceptBorders OrElse what = XlPasteType.xlPasteAllUsingSourceTheme OrElse what = XlPasteType.xlPasteAllMergingConditionalFormats OrElse what = XlPasteType.xlPasteValues OrElse what = XlPasteType.xlPasteValuesAndNumberFormats OrElse what = XlPasteType.xlPasteFormulas OrElse what = XlPasteType.xlPasteFormulasAndNumberFormats
			Dim formulas = vals AndAlso what <> XlPasteType.xlPasteValues AndAlso what <> XlPasteType.xlPasteValuesAndNumberFormats
			Dim cells As New List(Of Tuple(Of Integer, Integer, CellData))
			Dim rs = src.A.SelectMany(Function(x) Enumerable.Range(x.R1, x.R2 - x.R1 + 1)).Distinct().OrderBy(Function(i) i).ToList()
			Dim cs = src.A.SelectMany(Function(x) Enumerable.Range(x.C1, x.C2 - x.C1 + 1)).Distinct().OrderBy(Function(i) i).ToList()
			For Each ar In src.A
				Dim got = If(vals AndAlso Not formulas, XlsxFile.Calc(src.S, ar), Nothing)
				For r1 = ar.R1 To ar.R2
					For c1 = ar.C1 To ar.C2
						Dim c = src.S.Peek(r1, c1), i = rs.BinarySearch(r1), j = cs.BinarySearch(c1)
						If c IsNot Nothing Then c = c.Clone()
						If c IsNot Nothing AndAlso got IsNot Nothing AndAlso got.ContainsKey(src.S.Key(r1, c1)) Then c.V = got(src.S.Key(r1, c1))
						If c IsNot Nothing AndAlso formulas AndAlso c.F IsNot Nothing Then c.F = XlsxFile.ToA1(XlsxFile.ToA1(c.F, r1, c1, True), F.R1 + If(transpose, j, i), F.C1 + If(transpose, i, j))
						cells.Add(Tuple.Create(If(transpose, j, i), If(transpose, i, j), c))
					Next
				Next
			Next
			Dim nf = vals AndAlso what <> XlPasteType.xlPasteValues AndAlso what <> XlPasteType.xlPasteFormulas
			Dim fmt = what = XlPasteType.xlPasteAll OrElse what = XlPasteType.xlPasteAllExceptBorders OrElse what = XlPasteType.xlPasteAllUsingSourceTheme OrElse what = XlPasteType.xlPasteAllMergingConditionalFormats OrElse what = XlPasteType.xlPasteFormats
			Dim comments = fmt AndAlso what <> XlPasteType.xlPasteFormats OrElse what = XlPasteType.xlPasteComments
			For Each t In cells
				Dim c = If(t.Item3, New CellData)
				If skipBlanks AndAlso c.IsEmpty Then Continue For
				Dim d = S.Cell(F.R1 + t.Item1, F.C1 + t.Item2)
				If vals Then d.V = c.V : d.F = If(formulas, c.F, Nothing)
				If nf OrElse fmt Then d.NF = c.NF
				If fmt Then d.IC = c.IC : d.FC = c.FC : d.Bold = c.Bold : d.Italic = c.Italic : d.Pattern = c.Pattern : d.HAlign = c.HAlign : d.WrapText = c.WrapText : d.FontName = c.FontName : d.FontSize = c.FontSize
				If comments AndAlso c.Cm IsNot Nothing Then d.Cm = New Comment(R(F.R1 + t.Item1, F.C1 + t.Item2, F.R1 + t.Item1, F.C1 + t.Item2), c.Cm.Text())
			Next
		End Sub

		''' <summary>Finds the first cell after After (or before it, searching back) whose value or formula matches What; * and ? are wildcards.</summary>
		Public Function Find(What As Object, Optional After As Object = Nothing, Optional LookIn As Object = Nothing, Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing, Optional SearchDirection As XlSearchDirection = XlSearchDirection.xlNext, Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing, Optional SearchFormat As Object = Nothing) As Range Implements Range.Find
			S.LastFind = {What, LookIn, LookAt, SearchOrder, MatchCase}
			Return Search(What, After, LookIn, LookAt, SearchOrder, SearchDirection = XlSearchDirection.xlPrevious, MatchCase)
		End Function
		Public Function FindNext(Optional After As Object = Nothing) As Range Implements Range.FindNext
			Dim p = S.LastFind
			Return If(p Is Nothing, Nothing, Search(p(0), After, p(1), p(2), p(3), False, p(4)))
		End Function
		Public Function FindPrevious(Optional After As Object = Nothing) As Range Implements Range.FindPrevious
			Dim p = S.LastFind
			Return If(p Is Nothing, Nothing, Search(p(0), After, p(1), p(2), p(3), True, p(4)))
		End Function
		Private Function Search(what As Object, after As Object, lookIn As Object, lookAt As Object, order As Object, back As Boolean, matchCase As Object) As Range
			Dim byCols = Opt(order) AndAlso CInt(order) = XlSearchOrder.xlByColumns
			Dim whole = Opt(lookAt) AndAlso CInt(lookAt) = XlLookAt.xlWhole
			Dim formulas = Not Opt(lookIn) OrElse CInt(lookIn) = XlFindLookIn.xlFormulas
			Dim pat = System.Text.RegularExpressions.Regex.Escape(XlAddr.Text(Norm(what))).Replace("\*", ".*").Replace("\?", ".").Replace("~\.\*", "\*").Replace("~\.", "\?")
			Dim rx As New System.Text.RegularExpressions.Regex(If(whole, "^" & pat & "$", pat), If(Opt(matchCase) AndAlso CBool(matchCase), System.Text.RegularExpressions.RegexOptions.None, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
			Dim u = S.UsedArea, list As New List(Of Integer())
			For Each x In A
				Dim y As Area
				If Not x.Intersect(u, y) Then Continue For
				For rr = y.R1 To y.R2
					For cc = y.C1 To y.C2
						Dim c = S.Peek(rr, cc)
						If c Is Nothing OrElse c.IsEmpty Then Continue For
						Dim t = If(formulas AndAlso c.F IsNot Nothing, c.F, XlAddr.Text(c.V))
						If rx.IsMatch(t) Then list.Add({rr, cc})
					Next
				Next
			Next
			If list.Count = 0 Then Return Nothing
			Dim key = Function(p As Integer()) If(byCols, CLng(p(1)) * MaxRows + p(0), CLng(p(0)) * MaxCols + p(1))
			list = list.OrderBy(key).ToList()
			Dim start = If(TypeOf after Is RangeObj, CType(after, RangeObj).A(0), F)
			Dim k0 = key({start.R1, start.C1})
			Dim hit = If(back, list.LastOrDefault(Function(p) key(p) < k0), list.FirstOrDefault(Function(p) key(p) > k0))
			If hit Is Nothing Then hit = If(back, list.Last(), list.First())
			Return R(hit(0), hit(1), hit(0), hit(1))
		End Function

		Public Function Insert(Optional Shift As Object = Nothing, Optional CopyOrigin As Object = Nothing) As Object Implements Range.Insert
			Dim down = If(Opt(Shift), CInt(Shift) = XlInsertShiftDirection.xlShiftDown, Not (Mode = 2 OrElse (F.R1 = 1 AndAlso F.R2 = MaxRows)) AndAlso (F.C2 - F.C1 >= F.R2 - F.R1 OrElse Mode = 1))
			S.Shift(F, If(down, XlInsertShiftDirection.xlShiftDown, XlInsertShiftDirection.xlShiftToRight), False)
			Return True
		End Function

		''' <summary>Sorts the rows of the range by up to three key columns: numbers, then text, then logicals, blanks last.</summary>
		Public Function Sort(Optional Key1 As Object = Nothing, Optional Order1 As XlSortOrder = XlSortOrder.xlAscending, Optional Key2 As Object = Nothing, Optional Type As Object = Nothing, Optional Order2 As XlSortOrder = XlSortOrder.xlAscending, Optional Key3 As Object = Nothing, Optional Order3 As XlSortOrder = XlSortOrder.xlAscending, Optional Header As XlYesNoGuess = XlYesNoGuess.xlNo, Optional OrderCustom As Object = Nothing, Optional MatchCase As Object = Nothing, Optional Orientation As XlSortOrientation = XlSortOrientation.xlSortRows, Optional SortMethod As XlSortMethod = XlSortMethod.xlPinYin, Optional DataOption1 As XlSortDataOption = XlSortDataOption.xlSortNormal, Optional DataOption2 As XlSortDataOption = XlSortDataOption.xlSortNormal, Optional DataOption3 As XlSortDataOption = XlSortDataOption.xlSortNormal) As Object Implements Range.Sort
			Dim a = F, first = a.R1 + If(Header = XlYesNoGuess.xlYes, 1, 0)
			If a.R2 = MaxRows Then a.R2 = Math.Min(a.R2, S.UsedArea.R2)
			Dim keys = {Key1, Key2, Key3}.Select(Function(k, i) Tuple.Create(k, {Order1, Order2, Order3}(i))).Where(Function(k) Opt(k.Item1)).Select(Function(k) Tuple.Create(If(TypeOf k.Item1 Is String, CType(S.Range(k.Item1), RangeObj).A(0).C1, CType(k.Item1, RangeObj).A(0).C1), k.Item2)).ToList()
			If keys.Count = 0 Then keys.Add(Tuple.Create(a.C1, Order1))
			Dim cs = If(Opt(MatchCase) AndAlso CBool(MatchCase), StringComparer.Ordinal, StringComparer.OrdinalIgnoreCase)
			Dim rank = Function(v As Object) If(v Is Nothing, 4, If(TypeOf v Is Double OrElse TypeOf v Is DateTime, 0, If(TypeOf v Is String, 1, If(TypeOf v Is Boolean, 2, 3))))
			Dim cmp = Function(x As Object, y As Object) As Integer
						  Dim rx = rank(x), ry = rank(y)
						  If rx <> ry OrElse rx = 4 Then Return rx.CompareTo(ry)
						  If rx = 1 Then Return cs.Compare(CStr(x), CStr(y))
						  Return Comparer.Default.Compare(If(TypeOf x Is DateTime, CDate(x).ToOADate(), x), If(TypeOf y Is DateTime, CDate(y).ToOADate(), y))
					  End Function
			Dim rows = Enumerable.Range(first, Math.Max(0, a.R2 - first + 1)).Select(Function(r1) Enumerable.Range(a.C1, a.C2 - a.C1 + 1).Select(Function(c1) S.Peek(r1, c1)).ToArray()).ToList()
			Dim sorted = rows.Select(Function(row, i) Tuple.Create(row, i)).ToList()
			sorted.Sort(Function(p, q)
							For Each k In keys
								Dim vp = If(p.Item1(k.Item1 - a.C1), New CellData).V, vq = If(q.Item1(k.Item1 - a.C1), New CellData).V
								Dim c = cmp(vp, vq)
								If c <> 0 Then Return If(k.Item2 = XlSortOrder.xlDescending AndAlso vp IsNot Nothing AndAlso vq IsNot Nothing, -c, c)
							Next
							Return p.Item2.CompareTo(q.Item2)
						End Function)
			For i = 0 To sorted.Count - 1
				For j = 0 To a.C2 - a.C1
					Dim c = sorted(i).Item1(j)
					If c Is Nothing Then S.CellStore.Remove(S.Key(first + i, a.C1 + j)) Else S.CellStore(S.Key(first + i, a.C1 + j)) = c
				Next
			Next
			Return True
		End Function
		Public Function AutoFit() As Object Implements Range.AutoFit
			Return True
		End Function
		''' <summary>Without a field, turns the sheet's AutoFilter on or off; with one, sets that column's criteria and hides the rows that fail.</summary>
		Public Function AutoFilter(Optional Field As Object = Nothing, Optional Criteria1 As Object = Nothing, Optional [Operator] As XlAutoFilterOperator = XlAutoFilterOperator.xlAnd, Optional Criteria2 As Object = Nothing, Optional VisibleDropDown As Object = Nothing) As Object Implements Range.AutoFilter
			If Not Opt(Field) Then
				If S.Filter IsNot Nothing Then S.Filter.ShowAllData() : S.Filter = Nothing Else S.Filter = New AutoFilter(S, If(F.R1 = F.R2 AndAlso F.C1 = F.C2, CType(CurrentRegion, RangeObj).A(0), F))
				Return True
			End If
			If S.Filter Is Nothing Then S.Filter = New AutoFilter(S, If(F.R1 = F.R2 AndAlso F.C1 = F.C2, CType(CurrentRegion, RangeObj).A(0), F))
			Dim fl = S.Filter.L(CInt(Field) - 1)
			fl.On = Opt(Criteria1) : fl.Criteria1 = Criteria1 : fl.Criteria2 = Criteria2 : fl.Operator = [Operator]
			S.Filter.Apply()
			Return True
		End Function
		''' <summary>Fills the destination from this range: a series of numbers steps on, anything else repeats.</summary>
		Public Function AutoFill(Destination As Range, Optional Type As XlAutoFillType = XlAutoFillType.xlFillDefault) As Object Implements Range.AutoFill
			Dim d = CType(Destination, RangeObj).A(0), n = F.R2 - F.R1 + 1
			For cc = d.C1 To d.C2
				Dim src = Enumerable.Range(F.R1, n).Select(Function(r1) S.Peek(r1, cc)).ToList()
				Dim nums = src.All(Function(c) c IsNot Nothing AndAlso TypeOf c.V Is Double)
				Dim stepV = If(nums AndAlso n > 1, CDbl(src(n - 1).V) - CDbl(src(n - 2).V), 1.0)
				For rr = F.R2 + 1 To d.R2
					Dim prev = S.Peek(rr - 1, cc)
					If nums AndAlso (n > 1 OrElse Type = XlAutoFillType.xlFillSeries) Then
						S.Cell(rr, cc).V = CDbl(prev.V) + stepV
					Else
						Dim c = src((rr - F.R1) Mod n)
						If c Is Nothing Then S.CellStore.Remove(S.Key(rr, cc)) Else S.CellStore(S.Key(rr, cc)) = c.Clone()
					End If
				Next
			Next
			Return True
		End Function
		Private Shared Function Kind(v As Object, which As Object) As Boolean
			If Not Opt(which) Then Return True
			Dim k = If(TypeOf v Is Double OrElse TypeOf v Is DateTime, XlSpecialCellsValue.xlNumbers, If(TypeOf v Is Boolean, XlSpecialCellsValue.xlLogical, If(TypeOf v Is Integer, XlSpecialCellsValue.xlErrors, XlSpecialCellsValue.xlTextValues)))
			Return (CInt(which) And k) <> 0
		End Function
		''' <summary>Joins single cells of one row into runs, as Excel lists found cells.</summary>
		Friend Shared Function Join(cells As List(Of Area)) As List(Of Area)
			Dim res As New List(Of Area)
			For Each c In cells
				If res.Count > 0 AndAlso res(res.Count - 1).R1 = c.R1 AndAlso res(res.Count - 1).R2 = c.R2 AndAlso res(res.Count - 1).C2 + 1 = c.C1 Then
					Dim l = res(res.Count - 1) : l.C2 = c.C2 : res(res.Count - 1) = l
				Else
					res.Add(c)
				End If
			Next
			' Rows of the same columns that follow each other make one area, as the host gives them.
			For i = res.Count - 1 To 1 Step -1
				Dim u = res(i - 1), d = res(i)
				If u.C1 = d.C1 AndAlso u.C2 = d.C2 AndAlso u.R2 + 1 = d.R1 Then u.R2 = d.R2 : res(i - 1) = u : res.RemoveAt(i)
			Next
			Return res
		End Function
	End Class

End Namespace

Namespace Microsoft.Office.Interop.Excel
	<ComImport, Guid("0002085A-0000-0000-C000-000000000046")>
	Public Interface Areas
		Inherits IEnumerable
		<D> Default ReadOnly Property _Default(Index As Integer) As Range
		ReadOnly Property Item(Index As Integer) As Range
		ReadOnly Property Count As Integer
	End Interface

End Namespace

Namespace Microsoft.Office.Interop.Excel.StandIn
	Public Class AreasObj
		Implements Areas
		Private ReadOnly L As List(Of Range)
		Public Sub New(l As List(Of Range))
			Me.L = l
		End Sub
		Public ReadOnly Property _Default(Index As Integer) As Range Implements Areas._Default
			Get
				Return L(Index - 1)
			End Get
		End Property
		Public ReadOnly Property Item(Index As Integer) As Range Implements Areas.Item
			Get
				Return L(Index - 1)
			End Get
		End Property
		Public ReadOnly Property Count As Integer Implements Areas.Count
			Get
				Return L.Count
			End Get
		End Property
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return L.GetEnumerator()
		End Function
	End Class
End Namespace
