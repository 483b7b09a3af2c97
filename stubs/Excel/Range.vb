' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): Range and Areas, kept in memory; no formula engine.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Linq
Imports System.Runtime.InteropServices
Imports D = System.Runtime.CompilerServices.DynamicAttribute

Namespace Microsoft.Office.Interop.Excel
	<ComImport, Guid("00020846-0000-0000-C000-000000000046")>
	Public Interface Range
		Inherits IEnumerable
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
	End Interface

	''' <summary>A Range of the stand-in: a sheet and one or more rectangles; Mode 1 lists rows, 2 lists columns.</summary>
	Public Class RangeObj
		Implements Range
		Public ReadOnly S As WorksheetObj, A As List(Of Area), Mode As Integer

		Public Sub New(sheet As WorksheetObj, areas As IEnumerable(Of Area), Optional mode As Integer = 0)
			S = sheet : A = areas.ToList() : Me.Mode = mode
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

		Private Function GetVals(pick As Func(Of CellData, Integer, Integer, Object)) As Object
			If F.R1 = F.R2 AndAlso F.C1 = F.C2 Then Return pick(S.Peek(F.R1, F.C1), F.R1, F.C1)
			Dim arr = Array.CreateInstance(GetType(Object), {F.R2 - F.R1 + 1, F.C2 - F.C1 + 1}, {1, 1})
			For rr = F.R1 To F.R2
				For cc = F.C1 To F.C2
					arr.SetValue(pick(S.Peek(rr, cc), rr, cc), rr - F.R1 + 1, cc - F.C1 + 1)
				Next
			Next
			Return arr
		End Function
		Private Sub SetVals(v As Object, put As Action(Of Integer, Integer, Object))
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
		Private Sub PutValue(rr As Integer, cc As Integer, v As Object)
			v = Norm(v)
			Dim str = TryCast(v, String)
			If str IsNot Nothing AndAlso str.StartsWith("=") AndAlso str.Length > 1 Then
				S.Cell(rr, cc).F = str : S.Cell(rr, cc).V = Nothing
			ElseIf v Is Nothing OrElse (str IsNot Nothing AndAlso str = "") Then
				Dim c = S.Peek(rr, cc)
				If c IsNot Nothing Then c.V = Nothing : c.F = Nothing
			Else
				S.Cell(rr, cc).V = v : S.Cell(rr, cc).F = Nothing
			End If
		End Sub

		Public Property Value(Optional RangeValueDataType As Object = Nothing) As Object Implements Range.Value
			Get
				Return GetVals(Function(c, r1, c1) If(c Is Nothing, Nothing, c.V))
			End Get
			Set(v As Object)
				SetVals(v, AddressOf PutValue)
			End Set
		End Property
		Public Property Value2 As Object Implements Range.Value2
			Get
				Return GetVals(Function(c, r1, c1) If(c Is Nothing, Nothing, If(TypeOf c.V Is DateTime, CObj(CDate(c.V).ToOADate()), c.V)))
			End Get
			Set(v As Object)
				SetVals(v, AddressOf PutValue)
			End Set
		End Property
		Public Property Formula As Object Implements Range.Formula
			Get
				Return GetVals(Function(c, r1, c1) If(c Is Nothing, "", If(c.F, Text(c.V))))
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
				Return Formula
			End Get
			Set(v As Object)
				Formula = v
			End Set
		End Property
		Public ReadOnly Property Text As Object Implements Range.Text
			Get
				Dim c = S.Peek(F.R1, F.C1)
				Return If(c Is Nothing, "", XlAddr.Text(c.V))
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
		Public ReadOnly Property Address(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String Implements Range.Address
			Get
				Dim ar = Not Opt(RowAbsolute) OrElse CBool(RowAbsolute), ac = Not Opt(ColumnAbsolute) OrElse CBool(ColumnAbsolute)
				Dim pre = If(Opt(External) AndAlso CBool(External), S.ExternalName & "!", "")
				Return String.Join(",", A.Select(Function(x) pre & AreaRef(x, ar, ac, ReferenceStyle, TryCast(RelativeTo, Range))))
			End Get
		End Property
		Public ReadOnly Property AddressLocal(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String Implements Range.AddressLocal
			Get
				Return Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo)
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
			S.Shift(F, If(Opt(Shift), CInt(Shift), If(Mode = 2 OrElse (F.R1 = 1 AndAlso F.R2 = MaxRows), XlDeleteShiftDirection.xlShiftToLeft, XlDeleteShiftDirection.xlShiftUp)), True)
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
				S.Merges.Add(F)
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
				For rr = y.R1 To y.R2
					For cc = y.C1 To y.C2
						Dim c = S.Peek(rr, cc), ok = False
						Select Case Type
							Case XlCellType.xlCellTypeBlanks : ok = c Is Nothing OrElse c.IsEmpty
							Case XlCellType.xlCellTypeConstants : ok = c IsNot Nothing AndAlso c.F Is Nothing AndAlso c.V IsNot Nothing AndAlso Kind(c.V, Value)
							Case XlCellType.xlCellTypeFormulas : ok = c IsNot Nothing AndAlso c.F IsNot Nothing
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
			Return res
		End Function
	End Class

	<ComImport, Guid("0002085A-0000-0000-C000-000000000046")>
	Public Interface Areas
		Inherits IEnumerable
		<D> Default ReadOnly Property _Default(Index As Integer) As Range
		ReadOnly Property Item(Index As Integer) As Range
		ReadOnly Property Count As Integer
	End Interface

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
