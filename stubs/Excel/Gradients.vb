' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): cell styles, theme colours and the gradient fills of an interior, kept as plain records.
Imports System.Collections.Generic

Namespace Microsoft.Office.Interop.Excel
	Public Enum XlThemeColor : xlThemeColorDark1 = 1 : xlThemeColorLight1 = 2 : xlThemeColorDark2 = 3 : xlThemeColorLight2 = 4 : xlThemeColorAccent1 = 5 : xlThemeColorAccent2 = 6 : xlThemeColorAccent3 = 7 : xlThemeColorAccent4 = 8 : xlThemeColorAccent5 = 9 : xlThemeColorAccent6 = 10 : xlThemeColorHyperlink = 11 : xlThemeColorFollowedHyperlink = 12 : End Enum

	Public Class Style
		Public Property Name As String
		Public Property Font As Font
	End Class

	Public Class ColorStop
		Public Property Position As Double
		Public Property Color As Object
		Public Property ThemeColor As Object
		Public Property TintAndShade As Object
	End Class

	Public Class ColorStops
		Private ReadOnly L As New List(Of ColorStop)
		Public Function Add(Position As Double) As ColorStop
			Dim s As New ColorStop With {.Position = Position}
			L.Add(s)
			Return s
		End Function
		Public Sub Clear()
			L.Clear()
		End Sub
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
	End Class

	Public Class LinearGradient
		Public Property Degree As Double
		Public ReadOnly Property ColorStops As New ColorStops
	End Class

	Public Class RectangularGradient
		Public Property RectangleTop As Double
		Public Property RectangleBottom As Double
		Public Property RectangleLeft As Double
		Public Property RectangleRight As Double
		Public ReadOnly Property ColorStops As New ColorStops
	End Class
End Namespace
