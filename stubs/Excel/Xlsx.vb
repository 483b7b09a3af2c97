' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): the stand-in's .xlsx/.xlsm/.xls files, real Open XML workbooks
' written and read through ClosedXML, so that other programs (the compare engine, 001) read what the suite saved.
Imports System.Globalization
Imports System.IO
Imports ClosedXML.Excel

Namespace Microsoft.Office.Interop.Excel.StandIn
	Friend Module XlsxFile
		Public Function IsXlsx(file As String) As Boolean
			Return Array.IndexOf({".xlsx", ".xlsm", ".xls", ".xltx", ".xltm"}, Path.GetExtension(file).ToLowerInvariant()) >= 0
		End Function

		''' <summary>Each sheet with its cells' values, formulas, number formats, bold, italic, fill and font colours, and its merges.</summary>
		Public Sub Save(book As _Workbook, file As String)
			Using wb As New XLWorkbook()
				For Each s In book.SheetList
					Dim ws = wb.Worksheets.Add(s.Name)
					For Each p In s.CellStore
						Dim d = p.Value, c = ws.Cell(CInt(p.Key >> 16), CInt(p.Key And &HFFFF))
						If d.F IsNot Nothing Then
							c.FormulaA1 = d.F.TrimStart("="c)
						ElseIf TypeOf d.V Is Double Then
							c.SetValue(CDbl(d.V))
						ElseIf TypeOf d.V Is Boolean Then
							c.SetValue(CBool(d.V))
						ElseIf TypeOf d.V Is DateTime Then
							c.SetValue(CDate(d.V))
						ElseIf d.V IsNot Nothing Then
							c.SetValue(Convert.ToString(d.V, CultureInfo.InvariantCulture))
						End If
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
				Using f = IO.File.Create(file)
					wb.SaveAs(f)
				End Using
			End Using
		End Sub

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
