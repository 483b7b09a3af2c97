' Stand-in for the suite's macro workbook IxnenexUDF.xlam (VBA, outside code that can't be had here), built as a small assembly
' that ObroVik.csproj puts beside ObroVik.dll under that name. The suite installs it (XlamAddinUtils.InstallXlamAddin: a copy in
' the user's folder and an OPEN entry in Excel's options) and the Excel stand-in opens it when it starts: each public class is a
' module of the workbook, made with the application, and each public method a macro that Application.Run reaches as
' Module.Macro or Book!Macro.
Imports System.Collections.Generic
Imports System.Linq
Imports Microsoft.Office.Interop.Excel

Public Class IxnenexSuite
	Private ReadOnly Application As Application

	Public Sub New(app As Application)
		Application = app
	End Sub

	''' <summary>The total of the by-colour worksheet functions (UDFModule) over the cells of range whose fill (kind 0) or font colour
	''' (kind 12) is color (a number, or the colour of the cell given); the operation is kind + 3 sum, 4 count, 5/6 count of the cells
	''' leaving out / taking the empty ones, 7 average, 8/9 average of the cells (text as 0) leaving out / taking the empty ones,
	''' 10 max, 11 min. It counts as the suite's Sum by Color does (UDFUtil.GetTotals): hidden rows are left out; a fill colour takes
	''' the cells of a number other than 0, a font colour every cell (what is no number as 0); none taken gives 0. An error in a cell
	''' of the colour is the answer of a sum, average, max or min.</summary>
	Public Function abGetByColor(range As Object, color As Object, kind As Object, operation As Object) As Object
		Dim font = CInt(kind) = 12, op = CInt(operation) - CInt(kind)
		If TypeOf color Is Range Then color = If(font, color.Font.Color, color.Interior.Color)
		Dim taken As New List(Of Double), sum = 0.0, filled = 0, cells = 0, cellError As Object = Nothing
		For Each cell As Range In range.Cells
			If cell.EntireRow.Hidden OrElse CLng(If(font, cell.Font.Color, cell.Interior.Color)) <> CLng(color) Then Continue For
			Dim v = cell.Value2, n = 0.0
			If TypeOf v Is Integer Then
				If cellError Is Nothing Then cellError = v
			Else
				Try
					n = Convert.ToDouble(v)
				Catch ex As Exception When TypeOf ex Is FormatException OrElse TypeOf ex Is InvalidCastException
				End Try
			End If
			cells += 1
			If v IsNot Nothing Then filled += 1
			sum += n
			If font OrElse n <> 0 Then taken.Add(n)
		Next
		If cellError IsNot Nothing AndAlso op <> 4 AndAlso op <> 5 AndAlso op <> 6 Then Return cellError
		Select Case op
			Case 3 : Return sum
			Case 4 : Return CDbl(taken.Count)
			Case 5 : Return CDbl(filled)
			Case 6 : Return CDbl(cells)
			Case 7 : Return If(taken.Count = 0, 0.0, sum / taken.Count)
			Case 8 : Return If(filled = 0, 0.0, sum / filled)
			Case 9 : Return If(cells = 0, 0.0, sum / cells)
			Case 10 : Return If(taken.Count = 0, 0.0, taken.Max())
			Case 11 : Return If(taken.Count = 0, 0.0, taken.Min())
		End Select
		Return Nothing
	End Function

	''' <summary>Excel's Undo command takes the suite's operation (XlamAddinUtils.RegisterUndoOperation, after a Swap with a backup):
	''' the text it shows, and the operation as what it undoes.</summary>
	Public Sub RegisterUndo(text As Object, operation As Object)
		Application.OnUndo(CStr(text), CStr(operation))
	End Sub
End Class
