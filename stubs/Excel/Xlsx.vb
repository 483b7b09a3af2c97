' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): the stand-in's .xlsx/.xlsm/.xls files, real Open XML workbooks
' written and read through ClosedXML, so that other programs (the compare engine, 001) read what the suite saved.
Imports System.Globalization
Imports System.IO
Imports System.Collections.Generic
Imports System.Linq
Imports System.Text.RegularExpressions
Imports ClosedXML.Excel
Imports ClosedXML.Parser

Namespace Microsoft.Office.Interop.Excel.StandIn
	Friend Module XlsxFile
		Public Function IsXlsx(file As String) As Boolean
			Return Array.IndexOf({".xlsx", ".xlsm", ".xls", ".xltx", ".xltm"}, Path.GetExtension(file).ToLowerInvariant()) >= 0
		End Function

		Public Sub Save(book As _Workbook, file As String)
			Using wb = Mirror(book, False)
				Using f = IO.File.Create(file)
					wb.SaveAs(f)
				End Using
			End Using
		End Sub

		''' <summary>The book as a ClosedXML workbook: each sheet with its cells' values, formulas, number formats, bold, italic, fill and font colours, and its merges.
		''' For calc, an OFFSET of one cell by fixed numbers (ClosedXML has no OFFSET) is put as the cell it points at, and a call of an add-in's
		''' worksheet function (which ClosedXML doesn't know) as the literal of what it gives.</summary>
		Private Function Mirror(book As _Workbook, calc As Boolean) As XLWorkbook
			Dim wb As New XLWorkbook()
			For Each s In book.SheetList
				Dim ws = wb.Worksheets.Add(s.Name)
				For Each p In s.CellStore
					Dim d = p.Value, c = ws.Cell(CInt(p.Key >> 16), CInt(p.Key And &HFFFF))
					If d.F IsNot Nothing Then
						c.FormulaA1 = If(calc, Regex.Replace(Regex.Replace(d.F, "OFFSET\(\$?([A-Z]{1,3})\$?(\d+),(-?\d+),(-?\d+)\)", AddressOf Offset), "\b(\w+)\(([^()]*)\)", Function(m) book.App.WorksheetFunctionLiteral(m, s)), d.F).TrimStart("="c)
					ElseIf TypeOf d.V Is Double Then
						c.SetValue(CDbl(d.V))
					ElseIf TypeOf d.V Is Boolean Then
						c.SetValue(CBool(d.V))
					ElseIf TypeOf d.V Is DateTime Then
						c.SetValue(CDate(d.V))
					ElseIf TypeOf d.V Is Integer AndAlso Array.IndexOf(Errs, d.V) >= 0 Then
						c.SetValue(CType(Array.IndexOf(Errs, d.V), XLError))
					ElseIf d.V IsNot Nothing Then
						c.SetValue(Convert.ToString(d.V, CultureInfo.InvariantCulture))
					End If
					If calc Then Continue For
					If CStr(d.NF) <> "General" Then c.Style.NumberFormat.Format = CStr(d.NF)
					c.Style.Font.Bold = CBool(d.Bold) : c.Style.Font.Italic = CBool(d.Italic)
					If CInt(d.FC) <> 0 Then c.Style.Font.FontColor = ToColor(CInt(d.FC))
					If CInt(d.IC) <> &HFFFFFF Then c.Style.Fill.BackgroundColor = ToColor(CInt(d.IC))
				Next
				For Each m In s.Merges
					ws.Range(m.R1, m.C1, m.R2, m.C2).Merge()
				Next
			Next
			If book.SheetList.Count = 0 Then wb.Worksheets.Add("Sheet1")
			Return wb
		End Function

		Private Function Offset(m As Match) As String
			Dim r = CInt(m.Groups(2).Value) + CInt(m.Groups(3).Value), c = ColNumber(m.Groups(1).Value) + CInt(m.Groups(4).Value)
			Return If(r < 1 OrElse c < 1, "#REF!", ColName(c) & r)
		End Function

		' Excel's error codes in the order of ClosedXML's XLError.
		Private ReadOnly Errs As Integer() = {-2146826288, -2146826281, -2146826273, -2146826265, -2146826259, -2146826252, -2146826246}

		''' <summary>What the formula cells of the sheet within the area give, worked out by ClosedXML's calc engine on a copy of the book; Nothing when the area holds no formula.
		''' A formula the engine cannot take keeps the cell's stored value.</summary>
		Public Function Calc(s As WorksheetObj, a As Area) As Dictionary(Of Long, Object)
			Dim keys = s.CellStore.Where(Function(p) p.Value.F IsNot Nothing AndAlso a.Contains(CInt(p.Key >> 16), CInt(p.Key And &HFFFF))).Select(Function(p) p.Key).ToList()
			If keys.Count = 0 Then Return Nothing
			Dim res = keys.ToDictionary(Function(k) k, Function(k) s.CellStore(k).V)
			Try
				Using wb = Mirror(s.Book, True)
					Dim ws = wb.Worksheet(s.Book.SheetList.IndexOf(s) + 1)
					For Each k In keys
						Try
							res(k) = Got(ws.Cell(CInt(k >> 16), CInt(k And &HFFFF)).Value)
						Catch ex As Exception
						End Try
					Next
				End Using
			Catch ex As Exception
			End Try
			Return res
		End Function

		''' <summary>What a formula (without "=") gives on the sheet, worked out by ClosedXML's calc engine on a copy of the book, as Excel's Evaluate gives it; #NAME? when the engine cannot take it.</summary>
		Public Function Evaluate(s As WorksheetObj, formula As String) As Object
			Try
				Using wb = Mirror(s.Book, True)
					Dim ws = wb.Worksheet(s.Book.SheetList.IndexOf(s) + 1)
					Return Got(ws.Evaluate(Regex.Replace(formula, "(\w+)\((\$?[A-Za-z]{1,3}\$?\d+:\$?[A-Za-z]{1,3}\$?\d+)\)", Function(m) EachCell(ws, m))))
				End Using
			Catch ex As Exception
				Return -2146826259
			End Try
		End Function

		''' <summary>Excel works a function that takes one value out for each cell of a range it is given (MAX(LEN(A1:A3))); the engine, wanting one value, asks for the
		''' formula's cell instead: such a call goes into helper cells, one for each cell of the range, in the sheet's last free column, which the formula then reads.</summary>
		Private Function EachCell(ws As IXLWorksheet, m As Match) As String
			Try
				ws.Evaluate(m.Value)
				Return m.Value
			Catch ex As InvalidOperationException
				Dim cells = ws.Range(m.Groups(2).Value).Cells().ToList(), col = XlAddr.MaxCols
				While Not ws.Column(col).IsEmpty() : col -= 1 : End While
				For i = 0 To cells.Count - 1
					ws.Cell(i + 1, col).FormulaA1 = m.Groups(1).Value & "(" & cells(i).Address.ToStringRelative() & ")"
				Next
				Return ws.Range(1, col, cells.Count, col).RangeAddress.ToStringFixed(ClosedXML.Excel.XLReferenceStyle.A1)
			End Try
		End Function

		''' <summary>A value of the engine as Excel gives it: a number, text, a logical, a date, or an error code.</summary>
		Private Function Got(v As XLCellValue) As Object
			Return If(v.IsError, CObj(Errs(CInt(v.GetError()))), If(v.IsNumber, CObj(v.GetNumber()), If(v.IsBoolean, CObj(v.GetBoolean()), If(v.IsText, CObj(v.GetText()), If(v.IsDateTime, CObj(v.GetDateTime()), If(v.IsTimeSpan, CObj(v.GetTimeSpan().TotalDays), Nothing))))))
		End Function

		''' <summary>A formula in R1C1 style as Excel keeps it, in A1 style for the cell at r, c (and back); one that does not parse stays as given.</summary>
		Public Function ToA1(f As Object, r As Integer, c As Integer, Optional back As Boolean = False) As Object
			If Not TypeOf f Is String OrElse Not CStr(f).StartsWith("=") OrElse CStr(f).Length < 2 Then Return f
			Try
				Return "=" & If(back, FormulaConverter.ToR1C1(CStr(f).Substring(1), r, c), FormulaConverter.ToA1(CStr(f).Substring(1), r, c))
			Catch ex As Exception
				Return f
			End Try
		End Function

		Public Sub Load(book As _Workbook, file As String)
			Using f = IO.File.OpenRead(file), wb As New XLWorkbook(f)
				For Each ws In wb.Worksheets
					Dim s As New WorksheetObj(book, ws.Name)
					book.SheetList.Add(s)
					For Each c In ws.CellsUsed()
						Dim d = s.Cell(c.Address.RowNumber, c.Address.ColumnNumber)
						If c.HasFormula Then
							d.F = "=" & c.FormulaA1
						Else
							Select Case c.DataType
								Case XLDataType.Number : d.V = c.GetDouble()
								Case XLDataType.Boolean : d.V = c.GetBoolean()
								Case XLDataType.DateTime : d.V = c.GetDateTime()
								Case XLDataType.TimeSpan : d.V = c.GetTimeSpan().TotalDays
								Case Else : d.V = If(c.GetString() = "", Nothing, c.GetString())
							End Select
						End If
						Dim nf = c.Style.NumberFormat.Format
						If Not String.IsNullOrEmpty(nf) Then d.NF = nf
						d.Bold = c.Style.Font.Bold : d.Italic = c.Style.Font.Italic
						If c.Style.Fill.PatternType <> XLFillPatternValues.None AndAlso c.Style.Fill.BackgroundColor.ColorType = XLColorType.Color Then d.IC = ToBgr(c.Style.Fill.BackgroundColor.Color)
						If c.Style.Font.FontColor.ColorType = XLColorType.Color Then d.FC = ToBgr(c.Style.Font.FontColor.Color)
					Next
					For Each m In ws.MergedRanges
						s.Merges.Add(New Area(m.FirstCell().Address.RowNumber, m.FirstCell().Address.ColumnNumber, m.LastCell().Address.RowNumber, m.LastCell().Address.ColumnNumber))
					Next
				Next
			End Using
		End Sub

		' Excel's colours are BGR numbers.
		Private Function ToColor(bgr As Integer) As XLColor
			Return XLColor.FromArgb(bgr And &HFF, (bgr >> 8) And &HFF, (bgr >> 16) And &HFF)
		End Function
		Private Function ToBgr(c As System.Drawing.Color) As Integer
			Return c.R Or (CInt(c.G) << 8) Or (CInt(c.B) << 16)
		End Function
	End Module
End Namespace
