' Stands in for Excel's live range references: a Range the code holds moves, grows or shrinks when cells are inserted or deleted before or across it, as in Excel.
Namespace Microsoft.Office.Interop.Excel.StandIn
	Partial Public Class WorksheetObj
		Private ReadOnly Live As New List(Of WeakReference)

		Friend Sub Track(r As RangeObj)
			If Live.Count > 4096 Then Live.RemoveAll(Function(w) Not w.IsAlive)
			Live.Add(New WeakReference(r))
		End Sub

		''' <summary>After Shift: the ranges lying inside the shifted band (rows for up/down, columns for left/right) take the new positions of their ends.</summary>
		Private Sub MoveLiveRanges(a As Area, up As Boolean, delete As Boolean, n As Integer)
			Dim pos = If(up, a.R1, a.C1), last = If(up, a.R2, a.C2)
			Dim map = Function(v As Integer, isEnd As Boolean) If(delete, If(v > last, v - n, If(v >= pos, If(isEnd, pos - 1, pos), v)), If(v >= pos, v + n, v))
			For Each w In Live.ToArray()
				Dim rg = TryCast(w.Target, RangeObj)
				If rg Is Nothing OrElse rg.S IsNot Me Then Continue For
				For i = 0 To rg.A.Count - 1
					Dim x = rg.A(i)
					If up AndAlso x.C1 >= a.C1 AndAlso x.C2 <= a.C2 AndAlso map(x.R2, True) >= map(x.R1, False) Then
						x.R1 = map(x.R1, False) : x.R2 = Math.Min(map(x.R2, True), XlAddr.MaxRows)
					ElseIf Not up AndAlso x.R1 >= a.R1 AndAlso x.R2 <= a.R2 AndAlso map(x.C2, True) >= map(x.C1, False) Then
						x.C1 = map(x.C1, False) : x.C2 = Math.Min(map(x.C2, True), XlAddr.MaxCols)
					End If
					rg.A(i) = x
				Next
			Next
		End Sub
	End Class
End Namespace
