' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): the members of hyperlinks and windows that Find Broken Links reads.
Namespace Microsoft.Office.Interop.Excel
	Partial Public Class Hyperlink
		''' <summary>The shape the hyperlink is on; Nothing for a hyperlink on a cell (all that the stand-in keeps).</summary>
		Public ReadOnly Property Shape As Shape
			Get
				Return Nothing
			End Get
		End Property
	End Class

	Partial Public Class Window
		Public ReadOnly Property Parent As Object
			Get
				Return B
			End Get
		End Property
	End Class
End Namespace
