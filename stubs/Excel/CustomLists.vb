' Stands in for Excel's custom lists (Application.CustomListCount, GetCustomListContents, AddCustomList, DeleteCustomList): the four built-in lists, then the ones added.
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel
	Partial Public Class ApplicationClass
		Private ReadOnly customLists As New List(Of String()) From {
			New String() {"Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat"},
			New String() {"Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday"},
			New String() {"Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"},
			New String() {"January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"}}

		Public ReadOnly Property CustomListCount As Integer
			Get
				Return customLists.Count
			End Get
		End Property

		''' <summary>The list's items as a 1-based array, as Excel gives them.</summary>
		Public Function GetCustomListContents(ListNum As Integer) As Object
			Dim items = customLists(ListNum - 1)
			Dim a = Array.CreateInstance(GetType(Object), {items.Length}, {1})
			For i = 0 To items.Length - 1 : a.SetValue(items(i), i + 1) : Next
			Return a
		End Function

		''' <summary>Adds a list from an array of texts or from the cells of a range.</summary>
		Public Sub AddCustomList(ListArray As Object, Optional ByRow As Object = Nothing)
			Dim r = TryCast(ListArray, Range)
			Dim items = If(r IsNot Nothing, CType(r.Cells, IEnumerable).Cast(Of Range)().Select(Function(c) Convert.ToString(c.Value2)), CType(ListArray, IEnumerable).Cast(Of Object)().Select(Function(o) Convert.ToString(o)))
			customLists.Add(items.Where(Function(s) s <> "").ToArray())
		End Sub

		Public Sub DeleteCustomList(ListNum As Integer)
			If ListNum <= 4 OrElse ListNum > customLists.Count Then Throw New COMException("Cannot delete a built-in list.")
			customLists.RemoveAt(ListNum - 1)
		End Sub
	End Class
End Namespace
