' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): tables, filters, panes, page setup, dialogs and the other objects the suite touches, as plain records; no UI is shown.
Imports System.Collections
Imports Microsoft.Office.Interop.Excel.StandIn
Imports System.Collections.Generic
Imports System.Linq
Imports System.Runtime.InteropServices
Imports D = System.Runtime.CompilerServices.DynamicAttribute

Namespace Microsoft.Office.Interop.Excel
	Public Enum XlCutCopyMode : xlCopy = 1 : xlCut = 2 : End Enum
	Public Enum Constants : xlAll = -4104 : xlAutomatic = -4105 : xlBoth = 1 : xlCenter = -4108 : xlGeneral = 1 : xlLeft = -4131 : xlNone = -4142 : xlRight = -4152 : xlSolid = 1 : xlTop = -4160 : xlBottom = -4107 : End Enum
	Public Enum XlListObjectHasHeaders : xlGuess = 0 : xlYes = 1 : xlNo = 2 : End Enum

	''' <summary>A table (list object) over a range of a sheet.</summary>
	Public Class ListObject
		Friend S As StandIn.WorksheetObj, At As StandIn.Area
		Public Sub New(s As StandIn.WorksheetObj, at As StandIn.Area)
			Me.S = s : Me.At = at
		End Sub
		Public Property Name As String
		Public Property DisplayName As String
			Get
				Return Name
			End Get
			Set(v As String)
				Name = v
			End Set
		End Property
		Public Property ShowHeaders As Boolean = True
		Public Property ShowTotals As Boolean
		Public Property TableStyle As Object = "TableStyleMedium2"
		Public ReadOnly Property Range As Range
			Get
				Return New StandIn.RangeObj(S, At)
			End Get
		End Property
		Public ReadOnly Property HeaderRowRange As Range
			Get
				Return If(ShowHeaders, New StandIn.RangeObj(S, New StandIn.Area(At.R1, At.C1, At.R1, At.C2)), Nothing)
			End Get
		End Property
		Public ReadOnly Property DataBodyRange As Range
			Get
				Dim r1 = At.R1 + If(ShowHeaders, 1, 0)
				Return If(r1 > At.R2, Nothing, New StandIn.RangeObj(S, New StandIn.Area(r1, At.C1, At.R2, At.C2)))
			End Get
		End Property
		Public ReadOnly Property TotalsRowRange As Range
			Get
				Return If(ShowTotals, New StandIn.RangeObj(S, New StandIn.Area(At.R2, At.C1, At.R2, At.C2)), Nothing)
			End Get
		End Property
		Public ReadOnly Property InsertRowRange As Range
			Get
				Return If(DataBodyRange Is Nothing, New StandIn.RangeObj(S, New StandIn.Area(At.R1 + 1, At.C1, At.R1 + 1, At.C2)), Nothing)
			End Get
		End Property
		Public ReadOnly Property ListColumns As ListColumns
			Get
				Return New ListColumns(Me)
			End Get
		End Property
		Public ReadOnly Property ListRows As ListRows
			Get
				Return New ListRows(Me)
			End Get
		End Property
		Public Sub Resize(Range As Range)
			At = CType(Range, StandIn.RangeObj).A(0)
		End Sub
		Public Sub Unlist()
			S.Tables.Remove(Me)
		End Sub
		Public Sub Delete()
			CType(Me.Range, StandIn.RangeObj).Clear()
			S.Tables.Remove(Me)
		End Sub
	End Class

	Public Class ListObjects
		Implements IEnumerable
		Private ReadOnly S As StandIn.WorksheetObj
		Public Sub New(s As StandIn.WorksheetObj)
			Me.S = s
		End Sub
		Default Public ReadOnly Property Item(Index As Object) As ListObject
			Get
				Return If(TypeOf Index Is String, S.Tables.First(Function(t) t.Name = CStr(Index)), S.Tables(CInt(Index) - 1))
			End Get
		End Property
		Public ReadOnly Property Count As Integer
			Get
				Return S.Tables.Count
			End Get
		End Property
		Public Function Add(Optional SourceType As XlListObjectSourceType = XlListObjectSourceType.xlSrcRange, Optional Source As Object = Nothing, Optional LinkSource As Object = Nothing, Optional XlListObjectHasHeaders As XlYesNoGuess = XlYesNoGuess.xlGuess, Optional Destination As Object = Nothing, Optional TableStyleName As Object = Nothing) As ListObject
			Dim r = CType(If(Source, S.UsedRange), StandIn.RangeObj)
			If S.Tables.Any(Function(t) t.At.Overlaps(r.A(0))) Then Throw New COMException("A table cannot overlap another table.")
			Dim n = 1
			While S.Book.SheetList.Any(Function(w) w.Tables.Any(Function(t) t.Name = "Table" & n)) : n += 1 : End While
			Dim lo As New ListObject(S, r.A(0)) With {.Name = "Table" & n, .ShowHeaders = XlListObjectHasHeaders <> XlYesNoGuess.xlNo}
			If StandIn.XlAddr.Opt(TableStyleName) Then lo.TableStyle = TableStyleName
			S.Tables.Add(lo)
			Return lo
		End Function
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return S.Tables.ToList().GetEnumerator()
		End Function
	End Class

	Public Class ListColumn
		Public Property Index As Integer
		Public Property Range As Range
	End Class

	Public Class ListRow
		Public Property Index As Integer
		Public Property Range As Range
	End Class

	''' <summary>The columns of a table; Add inserts one, moving the cells on the right of it within the table's rows.</summary>
	Public Class ListColumns
		Private ReadOnly T As ListObject
		Public Sub New(t As ListObject)
			Me.T = t
		End Sub
		Public ReadOnly Property Count As Integer
			Get
				Return T.At.C2 - T.At.C1 + 1
			End Get
		End Property
		Public Function Add(Optional Position As Object = Nothing) As ListColumn
			Dim c = T.At.C1 + If(StandIn.XlAddr.Opt(Position), CInt(Position) - 1, Count)
			T.S.Shift(New StandIn.Area(T.At.R1, c, T.At.R2, c), XlInsertShiftDirection.xlShiftToRight, False)
			T.At = New StandIn.Area(T.At.R1, T.At.C1, T.At.R2, T.At.C2 + 1)
			If T.ShowHeaders Then T.S.Cell(T.At.R1, c).V = "Column" & (c - T.At.C1 + 1)
			Return New ListColumn With {.Index = c - T.At.C1 + 1, .Range = New StandIn.RangeObj(T.S, New StandIn.Area(T.At.R1, c, T.At.R2, c))}
		End Function
	End Class

	''' <summary>The rows of a table; Add inserts one, moving the cells below it within the table's columns.</summary>
	Public Class ListRows
		Private ReadOnly T As ListObject
		Public Sub New(t As ListObject)
			Me.T = t
		End Sub
		Public ReadOnly Property Count As Integer
			Get
				Return T.At.R2 - T.At.R1 + If(T.ShowHeaders, 0, 1)
			End Get
		End Property
		Public Function Add(Optional Position As Object = Nothing, Optional AlwaysInsert As Object = Nothing) As ListRow
			Dim first = T.At.R1 + If(T.ShowHeaders, 1, 0), r = first + If(StandIn.XlAddr.Opt(Position), CInt(Position) - 1, Count)
			T.S.Shift(New StandIn.Area(r, T.At.C1, r, T.At.C2), XlInsertShiftDirection.xlShiftDown, False)
			T.At = New StandIn.Area(T.At.R1, T.At.C1, T.At.R2 + 1, T.At.C2)
			Return New ListRow With {.Index = r - first + 1, .Range = New StandIn.RangeObj(T.S, New StandIn.Area(r, T.At.C1, r, T.At.C2))}
		End Function
	End Class

	''' <summary>The criteria of one column of an AutoFilter.</summary>
	Public Class Filter
		Public Property [On] As Boolean
		<D> Public Property Criteria1 As <D> Object
		<D> Public Property Criteria2 As <D> Object
		Public Property [Operator] As XlAutoFilterOperator = XlAutoFilterOperator.xlAnd
		Public ReadOnly Property Count As Integer
			Get
				Return If([On], If(StandIn.XlAddr.Opt(Criteria2), 2, 1), 0)
			End Get
		End Property
	End Class

	''' <summary>The AutoFilter of a sheet: its range and one Filter per column; rows that fail a criterion are hidden.</summary>
	Public Class AutoFilter
		Friend ReadOnly S As StandIn.WorksheetObj, At As StandIn.Area, L As New List(Of Filter)
		Public Sub New(s As StandIn.WorksheetObj, at As StandIn.Area)
			Me.S = s : Me.At = at
			For c = at.C1 To at.C2 : L.Add(New Filter) : Next
		End Sub
		Public ReadOnly Property Range As Range
			Get
				Return New StandIn.RangeObj(S, At)
			End Get
		End Property
		Public ReadOnly Property Filters As Filters
			Get
				Return New Filters(L)
			End Get
		End Property
		Public ReadOnly Property FilterMode As Boolean
			Get
				Return L.Any(Function(f) f.On)
			End Get
		End Property
		Public Sub ShowAllData()
			For Each f In L : f.On = False : Next
			Apply()
		End Sub
		Public Sub ApplyFilter()
			Apply()
		End Sub
		Friend Sub Apply()
			For r = At.R1 + 1 To At.R2
				Dim keep = True
				For i = 0 To L.Count - 1
					If L(i).On AndAlso Not Passes(L(i), S.Peek(r, At.C1 + i)) Then keep = False
				Next
				If keep Then S.HiddenRows.Remove(r) Else S.HiddenRows.Add(r)
			Next
		End Sub
		Private Shared Function Passes(f As Filter, c As StandIn.CellData) As Boolean
			Dim text = If(c Is Nothing, "", StandIn.XlAddr.Text(c.V))
			Select Case f.Operator
				Case XlAutoFilterOperator.xlFilterValues
					Dim arr = TryCast(f.Criteria1, Array)
					Return arr Is Nothing OrElse arr.Cast(Of Object).Any(Function(x) String.Equals(CStr(x), text, StringComparison.OrdinalIgnoreCase))
				Case XlAutoFilterOperator.xlFilterCellColor
					Return c IsNot Nothing AndAlso Object.Equals(Convert.ToDouble(c.IC), Convert.ToDouble(f.Criteria1))
				Case XlAutoFilterOperator.xlOr
					Return Match(f.Criteria1, text) OrElse Match(f.Criteria2, text)
				Case Else
					Return Match(f.Criteria1, text) AndAlso (Not StandIn.XlAddr.Opt(f.Criteria2) OrElse Match(f.Criteria2, text))
			End Select
		End Function
		Private Shared Function Match(crit As Object, text As String) As Boolean
			If Not StandIn.XlAddr.Opt(crit) Then Return True
			Dim s = CStr(crit)
			If s = "=" Then Return text = ""
			If s = "<>" Then Return text <> ""
			Dim neg = s.StartsWith("<>")
			s = If(neg, s.Substring(2), s.TrimStart("="c))
			Dim ok = System.Text.RegularExpressions.Regex.IsMatch(text, "^" & System.Text.RegularExpressions.Regex.Escape(s).Replace("\*", ".*").Replace("\?", ".") & "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase)
			Return ok <> neg
		End Function
	End Class

	Public Class Filters
		Inherits OneBasedList(Of Filter)
		Public Sub New(l As List(Of Filter))
			MyBase.New(l)
		End Sub
		Default Public ReadOnly Property Item(Index As Integer) As Filter
			Get
				Return L(Index - 1)
			End Get
		End Property
	End Class

	''' <summary>A pane of a window: the part of the sheet in view.</summary>
	Public Class Pane
		Private ReadOnly W As Window
		Public Sub New(w As Window, index As Integer)
			Me.W = w : Me.Index = index
		End Sub
		Public ReadOnly Property Index As Integer
		Public Property ScrollRow As Integer
			Get
				Return W.ScrollRow
			End Get
			Set(v As Integer)
				W.ScrollRow = v
			End Set
		End Property
		Public Property ScrollColumn As Integer
			Get
				Return W.ScrollColumn
			End Get
			Set(v As Integer)
				W.ScrollColumn = v
			End Set
		End Property
		Public ReadOnly Property VisibleRange As Range
			Get
				Return W.VisibleRange
			End Get
		End Property
		Public Function PointsToScreenPixelsX(Points As Integer) As Integer
			Return W.PointsToScreenPixelsX(Points)
		End Function
		Public Function PointsToScreenPixelsY(Points As Integer) As Integer
			Return W.PointsToScreenPixelsY(Points)
		End Function
		Public Sub Activate()
		End Sub
	End Class

	Public Class Panes
		Inherits OneBasedList(Of Pane)
		Public Sub New(l As List(Of Pane))
			MyBase.New(l)
		End Sub
		Default Public ReadOnly Property Item(Index As Integer) As Pane
			Get
				Return L(Index - 1)
			End Get
		End Property
	End Class

	Public Class Graphic
		Private fileNameValue As String = ""
		''' <summary>The picture file; setting it takes the picture's size in points, as Excel does.</summary>
		Public Property Filename As String
			Get
				Return fileNameValue
			End Get
			Set(v As String)
				fileNameValue = v
				If IO.File.Exists(v) Then
					Using img = System.Drawing.Image.FromFile(v)
						Width = CSng(img.Width * 72 / img.HorizontalResolution)
						Height = CSng(img.Height * 72 / img.VerticalResolution)
					End Using
				End If
			End Set
		End Property
		Public Property Height As Single
		Public Property Width As Single
		Public Property ColorType As Microsoft.Office.Core.MsoPictureColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic
		Public Property Brightness As Single = 0.5
		Public Property Contrast As Single = 0.5
	End Class

	Public Class HeaderFooter
		Public Property Text As String = ""
		Public ReadOnly Property Picture As New Graphic
	End Class

	Public Class Page
		Public ReadOnly Property CenterHeader As New HeaderFooter
		Public ReadOnly Property LeftHeader As New HeaderFooter
		Public ReadOnly Property RightHeader As New HeaderFooter
		Public ReadOnly Property CenterFooter As New HeaderFooter
	End Class

	''' <summary>The page setup of a sheet, as a plain record.</summary>
	Public Class PageSetup
		Public Property CenterHeader As String = ""
		Public Property LeftHeader As String = ""
		Public Property RightHeader As String = ""
		Public Property CenterFooter As String = ""
		Public ReadOnly Property CenterHeaderPicture As New Graphic
		Public ReadOnly Property FirstPage As New Page
		Public Property DifferentFirstPageHeaderFooter As Boolean
		Public Property FitToPagesWide As Object = 1
		Public Property FitToPagesTall As Object = 1
		Public Property Zoom As Object = 100
		Public Property Orientation As XlPageOrientation = XlPageOrientation.xlPortrait
		Public Property PaperSize As XlPaperSize = XlPaperSize.xlPaperA4
		Public Property TopMargin As Double = 54
		Public Property BottomMargin As Double = 54
		Public Property LeftMargin As Double = 50.4
		Public Property RightMargin As Double = 50.4
		Public Property HeaderMargin As Double = 21.6
		Public Property FooterMargin As Double = 21.6
		Public Property PrintArea As String = ""
	End Class

	Public Class FormatCondition
		Public Property Type As Integer
		Public Property [Operator] As Object
		Public Property Formula1 As String
		Public Property Formula2 As String
		Public Sub Delete()
		End Sub
	End Class

	''' <summary>The conditional formats of a range, kept as records; none is evaluated.</summary>
	Public Class FormatConditions
		Inherits OneBasedList(Of FormatCondition)
		Public Sub New(l As List(Of FormatCondition))
			MyBase.New(l)
		End Sub
		Default Public ReadOnly Property Item(Index As Object) As FormatCondition
			Get
				Return L(CInt(Index) - 1)
			End Get
		End Property
		Public Function Add(Type As Object, Optional [Operator] As Object = Nothing, Optional Formula1 As Object = Nothing, Optional Formula2 As Object = Nothing) As FormatCondition
			Dim f As New FormatCondition With {.Type = CInt(Type), .Operator = [Operator], .Formula1 = If(StandIn.XlAddr.Opt(Formula1), CStr(Formula1), Nothing), .Formula2 = If(StandIn.XlAddr.Opt(Formula2), CStr(Formula2), Nothing)}
			L.Add(f)
			Return f
		End Function
		Public Sub Delete()
			L.Clear()
		End Sub
	End Class

	''' <summary>How a cell shows: with no conditional formats evaluated, its own interior and font.</summary>
	Public Class DisplayFormat
		Private ReadOnly R As StandIn.RangeObj
		Public Sub New(r As StandIn.RangeObj)
			Me.R = r
		End Sub
		Public ReadOnly Property Interior As Interior
			Get
				Return R.Interior
			End Get
		End Property
		Public ReadOnly Property Font As Font
			Get
				Return R.Font
			End Get
		End Property
		Public ReadOnly Property NumberFormat As Object
			Get
				Return R.NumberFormat
			End Get
		End Property
	End Class

	Public Class AddIn
		Public Property Name As String
		Public Property Installed As Boolean
	End Class
	Public Class AddIns
		Inherits List(Of AddIn)
	End Class

	Public Class Border
		Public Property LineStyle As Object = XlLineStyle.xlLineStyleNone
		Public Property Weight As Object = XlBorderWeight.xlThin
		Public Property Color As Object = 0
		Public Property ColorIndex As Object = XlColorIndex.xlColorIndexAutomatic
		Public Property ThemeColor As Object
		Public Property TintAndShade As Object = 0
	End Class

	''' <summary>The borders of a range: one record per edge, kept with the range's first cell.</summary>
	Public Class Borders
		Private ReadOnly C As StandIn.CellData
		Public Sub New(c As StandIn.CellData)
			Me.C = c
		End Sub
		Default Public ReadOnly Property Item(Index As XlBordersIndex) As Border
			Get
				Dim b = TryCast(C.X("Border" & CInt(Index)), Border)
				If b Is Nothing Then b = New Border : C.SetX("Border" & CInt(Index), b)
				Return b
			End Get
		End Property
		Public WriteOnly Property LineStyle As Object
			Set(v As Object)
				For Each i In {7, 8, 9, 10} : Item(CType(i, XlBordersIndex)).LineStyle = v : Next
			End Set
		End Property
		Public WriteOnly Property Weight As Object
			Set(v As Object)
				For Each i In {7, 8, 9, 10} : Item(CType(i, XlBordersIndex)).Weight = v : Next
			End Set
		End Property
		Public WriteOnly Property Color As Object
			Set(v As Object)
				For Each i In {7, 8, 9, 10} : Item(CType(i, XlBordersIndex)).Color = v : Next
			End Set
		End Property
	End Class

	Public Class [Error]
		Public Property Ignore As Boolean
		Public Property Value As Boolean
	End Class

	''' <summary>The error-check flags of a cell.</summary>
	Public Class Errors
		Private ReadOnly C As StandIn.CellData
		Public Sub New(c As StandIn.CellData)
			Me.C = c
		End Sub
		Default Public ReadOnly Property Item(Index As Object) As [Error]
			Get
				Dim e = TryCast(C.X("Error" & CInt(Index)), [Error])
				If e Is Nothing Then e = New [Error] : C.SetX("Error" & CInt(Index), e)
				Return e
			End Get
		End Property
	End Class

	Public Class PivotTable
		Public Property Name As String
		Public Property TableRange1 As Range
		Public Property TableRange2 As Range
	End Class

	''' <summary>A built-in dialog: nothing is shown here, so Show answers as a cancelled dialog.</summary>
	Public Class Dialog
		Public Function Show(Optional Arg1 As Object = Nothing, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing, Optional Arg6 As Object = Nothing, Optional Arg7 As Object = Nothing, Optional Arg8 As Object = Nothing, Optional Arg9 As Object = Nothing, Optional Arg10 As Object = Nothing, Optional Arg11 As Object = Nothing, Optional Arg12 As Object = Nothing, Optional Arg13 As Object = Nothing, Optional Arg14 As Object = Nothing, Optional Arg15 As Object = Nothing, Optional Arg16 As Object = Nothing, Optional Arg17 As Object = Nothing, Optional Arg18 As Object = Nothing, Optional Arg19 As Object = Nothing, Optional Arg20 As Object = Nothing, Optional Arg21 As Object = Nothing, Optional Arg22 As Object = Nothing, Optional Arg23 As Object = Nothing, Optional Arg24 As Object = Nothing, Optional Arg25 As Object = Nothing, Optional Arg26 As Object = Nothing, Optional Arg27 As Object = Nothing, Optional Arg28 As Object = Nothing, Optional Arg29 As Object = Nothing, Optional Arg30 As Object = Nothing) As Boolean
			Return False
		End Function
	End Class

	Public Class Dialogs
		Default Public ReadOnly Property Item(Index As XlBuiltInDialog) As Dialog
			Get
				Return New Dialog
			End Get
		End Property
	End Class

	''' <summary>The worksheet functions the suite calls, computed on the values the stand-in holds.</summary>
	Public Class WorksheetFunction
		Public Function CountA(Arg1 As Object, Optional Arg2 As Object = Nothing, Optional Arg3 As Object = Nothing, Optional Arg4 As Object = Nothing, Optional Arg5 As Object = Nothing) As Double
			Dim n = 0
			For Each a In {Arg1, Arg2, Arg3, Arg4, Arg5}
				Dim r = TryCast(a, StandIn.RangeObj)
				If r IsNot Nothing Then
					n += r.S.CellStore.Where(Function(p) Not p.Value.IsEmpty AndAlso r.A.Any(Function(x) x.Contains(CInt(p.Key >> 16), CInt(p.Key And &HFFFF)))).Count()
				ElseIf StandIn.XlAddr.Opt(a) Then
					n += 1
				End If
			Next
			Return n
		End Function
		''' <summary>Counts the cells of the range that hold numbers (dates too; not texts or logicals).</summary>
		Public Function Count(Arg1 As Range) As Double
			Dim r = CType(Arg1, StandIn.RangeObj)
			Return r.S.CellStore.Where(Function(p) (TypeOf p.Value.V Is Double OrElse TypeOf p.Value.V Is DateTime) AndAlso r.A.Any(Function(x) x.Contains(CInt(p.Key >> 16), CInt(p.Key And &HFFFF)))).Count()
		End Function
		''' <summary>Counts the cells of the range whose text equals the criterion (compared without case).</summary>
		Public Function CountIf(Arg1 As Range, Arg2 As Object) As Double
			Dim r = CType(Arg1, StandIn.RangeObj), t = StandIn.XlAddr.Text(StandIn.XlAddr.Norm(Arg2))
			Return r.S.CellStore.Where(Function(p) Not p.Value.IsEmpty AndAlso r.A.Any(Function(x) x.Contains(CInt(p.Key >> 16), CInt(p.Key And &HFFFF))) AndAlso String.Equals(StandIn.XlAddr.Text(p.Value.V), t, StringComparison.OrdinalIgnoreCase)).Count()
		End Function
		Public Function Transpose(Arg1 As Object) As <D> Object
			Dim r = TryCast(Arg1, Range)
			Dim src = TryCast(If(r IsNot Nothing, r.Value2, Arg1), Array)
			If src Is Nothing Then Return Arg1
			If src.Rank = 1 Then
				Dim col = Array.CreateInstance(GetType(Object), {src.Length, 1}, {1, 1})
				For i = 0 To src.Length - 1 : col.SetValue(src.GetValue(src.GetLowerBound(0) + i), i + 1, 1) : Next
				Return col
			End If
			Dim res = Array.CreateInstance(GetType(Object), {src.GetLength(1), src.GetLength(0)}, {1, 1})
			For i = 0 To src.GetLength(0) - 1
				For j = 0 To src.GetLength(1) - 1
					res.SetValue(src.GetValue(src.GetLowerBound(0) + i, src.GetLowerBound(1) + j), j + 1, i + 1)
				Next
			Next
			Return res
		End Function
	End Class

	Public Class RecentFile
		Public Property Name As String
		Public Property Path As String
		Public Property Index As Integer
		Public Function Open() As Workbook
			Return Nothing
		End Function
		Public Sub Delete()
		End Sub
	End Class

	Public Class ShapeRange
		Public Property Rotation As Single
		Public Sub IncrementRotation(Increment As Single)
			Rotation += Increment
		End Sub
	End Class

	''' <summary>The document properties of a workbook, by name.</summary>
	Public Class DocumentProperties
		Implements IEnumerable
		Private ReadOnly D As New Dictionary(Of String, DocumentProperty)(StringComparer.OrdinalIgnoreCase)
		Default Public ReadOnly Property Item(Index As Object) As DocumentProperty
			Get
				Dim p As DocumentProperty = Nothing
				If Not D.TryGetValue(CStr(Index), p) Then p = New DocumentProperty With {.Name = CStr(Index)} : D(p.Name) = p
				Return p
			End Get
		End Property
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return D.Values.GetEnumerator()
		End Function
	End Class

	Public Class DocumentProperty
		Public Property Name As String
		<D> Public Property Value As <D> Object
	End Class

	Public Class FillFormat
		Public Property PictureFile As String
		Public Sub UserPicture(PictureFile As String)
			Me.PictureFile = PictureFile
		End Sub
	End Class
End Namespace
