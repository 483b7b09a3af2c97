' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): the application's file places (its folder, the
' templates folder, the path separator), its list of recent files and the Excel 4 macro sheets of the active workbook.
Imports System.Collections.Generic
Imports System.Linq

Namespace Microsoft.Office.Interop.Excel
	Partial Public Interface _Application
		ReadOnly Property Path As String
		ReadOnly Property PathSeparator As String
		ReadOnly Property TemplatesPath As String
		ReadOnly Property RecentFiles As RecentFiles
		ReadOnly Property Excel4MacroSheets As Sheets
		ReadOnly Property Excel4IntlMacroSheets As Sheets
	End Interface

	''' <summary>The files of the open workbooks that are on disk, newest first.</summary>
	Public Class RecentFiles
		Private ReadOnly L As List(Of RecentFile)
		Public Sub New(files As IEnumerable(Of String))
			L = files.Select(Function(f, i) New RecentFile With {.Name = IO.Path.GetFileName(f), .Path = f, .Index = i + 1}).ToList()
		End Sub
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Default Public ReadOnly Property Item(Index As Integer) As RecentFile
			Get
				Return L(Index - 1)
			End Get
		End Property
	End Class

	Partial Public Class ApplicationClass
		''' <summary>The folder of the running program.</summary>
		Public ReadOnly Property Path As String = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(IO.Path.DirectorySeparatorChar) Implements _Application.Path
		Public ReadOnly Property PathSeparator As String = IO.Path.DirectorySeparatorChar.ToString() Implements _Application.PathSeparator
		Public ReadOnly Property TemplatesPath As String = IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates") & IO.Path.DirectorySeparatorChar Implements _Application.TemplatesPath
		Public ReadOnly Property RecentFiles As RecentFiles Implements _Application.RecentFiles
			Get
				Return New RecentFiles(Books.Select(Function(b) b.FullName).Where(Function(f) IO.File.Exists(f)).Reverse())
			End Get
		End Property
		''' <summary>The stand-in keeps one kind of sheet: macro sheets are sheets of the active workbook.</summary>
		Public ReadOnly Property Excel4MacroSheets As Sheets Implements _Application.Excel4MacroSheets
			Get
				Return ActiveBook?.Sheets
			End Get
		End Property
		Public ReadOnly Property Excel4IntlMacroSheets As Sheets Implements _Application.Excel4IntlMacroSheets
			Get
				Return ActiveBook?.Sheets
			End Get
		End Property
	End Class
End Namespace
