' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): the outline, query table, sort and sharing state the suite's checks read. The stand-in has no outlines, external data, shared books or cell edit mode.
Imports System.Collections.Generic
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel
	''' <summary>A query table: external data, which the stand-in never holds.</summary>
	Public Class QueryTable
	End Class

	''' <summary>A sheet's sort state: the key fields set for its next sort.</summary>
	Public Class Sort
		Public ReadOnly Property SortFields As New SortFields
	End Class

	Public Class SortFields
		Public ReadOnly Keys As New List(Of Object)
		Public Sub Clear()
			Keys.Clear()
		End Sub
	End Class

	Partial Public Class ApplicationClass
		''' <summary>True: the stand-in never holds a cell in edit mode.</summary>
		Public ReadOnly Property Ready As Boolean Implements _Application.Ready
			Get
				Return True
			End Get
		End Property
	End Class

	Partial Public MustInherit Class _Workbook
		''' <summary>False: the stand-in shares no workbook between users.</summary>
		Public ReadOnly Property MultiUserEditing As Boolean
			Get
				Return False
			End Get
		End Property
		Public Property AutoSaveOn As Boolean
	End Class
End Namespace

Namespace Microsoft.Office.Interop.Excel.StandIn
	Partial Public Class RangeObj
		''' <summary>Only a range within a query table has one; the stand-in holds none, so Excel's error.</summary>
		Public ReadOnly Property QueryTable As QueryTable Implements Range.QueryTable
			Get
				Throw New COMException("The range is not part of a query table.")
			End Get
		End Property
		''' <summary>Rows and columns without outline grouping are at level 1.</summary>
		Public ReadOnly Property OutlineLevel As Object Implements Range.OutlineLevel
			Get
				Return 1
			End Get
		End Property
	End Class

	Partial Public Class WorksheetObj
		Private ReadOnly _sort As New Sort
		Public ReadOnly Property Sort As Sort Implements _Worksheet.Sort
			Get
				Return _sort
			End Get
		End Property
	End Class
End Namespace
