' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): interior and font colours, comments, hyperlinks, shapes and pictures, kept as plain records; nothing is drawn.
Imports System.Collections
Imports Microsoft.Office.Interop.Excel.StandIn
Imports System.Collections.Generic
Imports System.Linq

Namespace Microsoft.Office.Interop.Excel.StandIn
	''' <summary>Reads and writes one format field of every cell of a range.</summary>
	Public MustInherit Class CellFormat
		Protected ReadOnly R As RangeObj
		Protected Sub New(r As RangeObj)
			Me.R = r
		End Sub
		Protected Function GetF(pick As Func(Of CellData, Object)) As Object
			Dim first As Object = Nothing, n = 0
			For Each x In R.A
				Dim y = x, u = R.S.UsedArea
				If (x.R2 = XlAddr.MaxRows OrElse x.C2 = XlAddr.MaxCols) AndAlso Not x.Intersect(u, y) Then Continue For
				For rr = y.R1 To y.R2
					For cc = y.C1 To y.C2
						Dim v = pick(If(R.S.Peek(rr, cc), R.S.Blank))
						If n > 0 AndAlso Not Object.Equals(v, first) Then Return Nothing
						first = v : n += 1
					Next
				Next
			Next
			Return If(n = 0, pick(R.S.Blank), first)
		End Function
		Protected Sub SetF(put As Action(Of CellData))
			For Each x In R.A
				Dim y = x, u = R.S.UsedArea
				If (x.R2 = XlAddr.MaxRows OrElse x.C2 = XlAddr.MaxCols) AndAlso Not x.Intersect(u, y) Then Continue For
				For rr = y.R1 To y.R2
					For cc = y.C1 To y.C2
						put(R.S.Cell(rr, cc))
					Next
				Next
			Next
		End Sub
	End Class

End Namespace

Namespace Microsoft.Office.Interop.Excel
	Public Class Interior
		Inherits CellFormat
		Public Sub New(r As RangeObj)
			MyBase.New(r)
		End Sub
		Public Property Color As Object
			Get
				Return GetF(Function(c) c.IC)
			End Get
			Set(v As Object)
				SetF(Sub(c)
						 c.IC = Convert.ToDouble(v) : c.Pattern = XlPattern.xlPatternSolid
					 End Sub)
			End Set
		End Property
		Public Property ColorIndex As Object
			Get
				Return If(Object.Equals(Pattern, CObj(XlPattern.xlPatternNone)), CObj(XlColorIndex.xlColorIndexNone), Nothing)
			End Get
			Set(v As Object)
				If CInt(v) = XlColorIndex.xlColorIndexNone OrElse CInt(v) = XlColorIndex.xlColorIndexAutomatic Then SetF(Sub(c)
						 c.IC = &HFFFFFF : c.Pattern = XlPattern.xlPatternNone
					 End Sub)
			End Set
		End Property
		Public Property Gradient As Object
			Get
				Return GetF(Function(c) c.X("Interior.Gradient"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Interior.Gradient", v))
			End Set
		End Property
		Public Property PatternColor As Object
			Get
				Return GetF(Function(c) c.X("Interior.PatternColor"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Interior.PatternColor", v))
			End Set
		End Property
		Public Property PatternColorIndex As Object
			Get
				Return GetF(Function(c) c.X("Interior.PatternColorIndex"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Interior.PatternColorIndex", v))
			End Set
		End Property
		Public Property PatternThemeColor As Object
			Get
				Return GetF(Function(c) c.X("Interior.PatternThemeColor"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Interior.PatternThemeColor", v))
			End Set
		End Property
		Public Property PatternTintAndShade As Object
			Get
				Return GetF(Function(c) c.X("Interior.PatternTintAndShade"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Interior.PatternTintAndShade", v))
			End Set
		End Property
		Public Property ThemeColor As Object
			Get
				Return GetF(Function(c) c.X("Interior.ThemeColor"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Interior.ThemeColor", v))
			End Set
		End Property
		Public Property TintAndShade As Object
			Get
				Return GetF(Function(c) c.X("Interior.TintAndShade"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Interior.TintAndShade", v))
			End Set
		End Property
		Public Property Pattern As Object
			Get
				Return GetF(Function(c) c.Pattern)
			End Get
			Set(v As Object)
				SetF(Sub(c) c.Pattern = v)
			End Set
		End Property
	End Class

	Public Class Font
		Inherits CellFormat
		Public Sub New(r As RangeObj)
			MyBase.New(r)
		End Sub
		Public Property Color As Object
			Get
				Return GetF(Function(c) c.FC)
			End Get
			Set(v As Object)
				SetF(Sub(c) c.FC = Convert.ToDouble(v))
			End Set
		End Property
		Public Property ColorIndex As Object
			Get
				Return GetF(Function(c) c.X("Font.ColorIndex"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Font.ColorIndex", v))
			End Set
		End Property
		Public Property ThemeColor As Object
			Get
				Return GetF(Function(c) c.X("Font.ThemeColor"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Font.ThemeColor", v))
			End Set
		End Property
		Public Property TintAndShade As Object
			Get
				Return GetF(Function(c) c.X("Font.TintAndShade"))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Font.TintAndShade", v))
			End Set
		End Property
		Public Property Bold As Object
			Get
				Return GetF(Function(c) c.Bold)
			End Get
			Set(v As Object)
				SetF(Sub(c) c.Bold = v)
			End Set
		End Property
		Public Property Italic As Object
			Get
				Return GetF(Function(c) c.Italic)
			End Get
			Set(v As Object)
				SetF(Sub(c) c.Italic = v)
			End Set
		End Property
		''' <summary>XlUnderlineStyle; a cell never set has none (-4142).</summary>
		Public Property Underline As Object
			Get
				Return GetF(Function(c) If(c.X("Font.Underline"), CObj(-4142)))
			End Get
			Set(v As Object)
				SetF(Sub(c) c.SetX("Font.Underline", v))
			End Set
		End Property
		Public Property Name As Object
			Get
				Return GetF(Function(c) c.FontName)
			End Get
			Set(v As Object)
				SetF(Sub(c) c.FontName = v)
			End Set
		End Property
		Public Property Size As Object
			Get
				Return GetF(Function(c) c.FontSize)
			End Get
			Set(v As Object)
				SetF(Sub(c) c.FontSize = v)
			End Set
		End Property
	End Class

	Public Class Comment
		Private ReadOnly R As Range
		Private _text As String
		Public Sub New(r As Range, text As String)
			Me.R = r : _text = text
		End Sub
		Public ReadOnly Property Parent As Range
			Get
				Return R
			End Get
		End Property
		Public Property Author As String = Environment.UserName
		Private _shape As Shape
		''' <summary>The comment's box: one shape, kept with the comment, so its size and fill stay as set.</summary>
		Public ReadOnly Property Shape As Shape
			Get
				If _shape Is Nothing Then _shape = New Shape(CType(R, RangeObj).S) With {.Name = "Comment " & R.Address(False, False), .Type = Microsoft.Office.Core.MsoShapeType.msoComment}
				Return _shape
			End Get
		End Property
		Public Property Visible As Boolean
		Public Function Text(Optional Text_ As Object = Nothing, Optional Start As Object = Nothing, Optional Overwrite As Object = Nothing) As String
			If XlAddr.Opt(Text_) Then
				Dim s = CStr(Text_)
				If XlAddr.Opt(Start) Then
					Dim i = CInt(Start) - 1
					_text = If(XlAddr.Opt(Overwrite) AndAlso CBool(Overwrite), _text.Substring(0, Math.Min(i, _text.Length)) & s & If(i + s.Length < _text.Length, _text.Substring(i + s.Length), ""), _text.Insert(Math.Min(i, _text.Length), s))
				Else
					_text = s
				End If
			End If
			Return _text
		End Function
		Public Sub Delete()
			CType(R, RangeObj).ClearComments()
		End Sub
	End Class

	Public Class Comments
		Inherits OneBasedList(Of Comment)
		Public Sub New(l As List(Of Comment))
			MyBase.New(l)
		End Sub
		Default Public ReadOnly Property Item(Index As Integer) As Comment
			Get
				Return L(Index - 1)
			End Get
		End Property
	End Class

	Public Class Hyperlink
		Friend ReadOnly S As WorksheetObj, At As Area
		Public Sub New(s As WorksheetObj, at As Area)
			Me.S = s : Me.At = at
		End Sub
		Public Property Address As String = ""
		Public Property SubAddress As String = ""
		Public Property ScreenTip As String = ""
		Public Property TextToDisplay As String
		Public ReadOnly Property Name As String
			Get
				Return Address
			End Get
		End Property
		Public ReadOnly Property Range As Range
			Get
				Return New RangeObj(S, At)
			End Get
		End Property
		Public Sub Delete()
			S.Links.Remove(Me)
		End Sub
	End Class

	''' <summary>The hyperlinks of a sheet, or of the cells of one range.</summary>
	Public Class Hyperlinks
		Implements IEnumerable
		Private ReadOnly S As WorksheetObj, R As RangeObj
		Public Sub New(s As WorksheetObj, r As RangeObj)
			Me.S = s : Me.R = r
		End Sub
		Private ReadOnly Property L As List(Of Hyperlink)
			Get
				Return S.Links.Where(Function(h) R Is Nothing OrElse R.A.Any(Function(a) a.Overlaps(h.At))).ToList()
			End Get
		End Property
		Default Public ReadOnly Property Item(Index As Object) As Hyperlink
			Get
				Return L(CInt(Index) - 1)
			End Get
		End Property
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Public Function Add(Anchor As Object, Address As String, Optional SubAddress As Object = Nothing, Optional ScreenTip As Object = Nothing, Optional TextToDisplay As Object = Nothing) As Object
			Dim r = CType(Anchor, RangeObj)
			S.Links.RemoveAll(Function(x) x.At.Equals(r.A(0)))
			Dim h As New Hyperlink(S, r.A(0)) With {.Address = Address, .SubAddress = If(XlAddr.Opt(SubAddress), CStr(SubAddress), ""), .ScreenTip = If(XlAddr.Opt(ScreenTip), CStr(ScreenTip), "")}
			h.TextToDisplay = If(XlAddr.Opt(TextToDisplay), CStr(TextToDisplay), Address)
			If r.S.IsEmptyAt(r.Row, r.Column) Then r.S.Cell(r.Row, r.Column).V = h.TextToDisplay
			S.Links.Add(h)
			Return h
		End Function
		Public Sub Delete()
			For Each h In L : S.Links.Remove(h) : Next
		End Sub
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return L.GetEnumerator()
		End Function
	End Class

	''' <summary>A shape or picture: a plain record of what the code set.</summary>
	Public Class Shape
		Friend ReadOnly S As WorksheetObj
		Public Sub New(s As WorksheetObj)
			Me.S = s
		End Sub
		Public Property Name As String
		Public Property Left As Single
		Public Property Top As Single
		Public Property Width As Single
		Public Property Height As Single
		Public Property Visible As Microsoft.Office.Core.MsoTriState = Microsoft.Office.Core.MsoTriState.msoTrue
		Public Property Type As Microsoft.Office.Core.MsoShapeType
		Public Property AlternativeText As String = ""
		Public Property FileName As String
		Public Property Placement As Object = XlPlacement.xlMoveAndSize
		Public ReadOnly Property Fill As New FillFormat
		Public ReadOnly Property TopLeftCell As Range
			Get
				Return New RangeObj(S, New Area(Math.Max(1, CInt(Top / 15) + 1), Math.Max(1, CInt(Left / 48) + 1), Math.Max(1, CInt(Top / 15) + 1), Math.Max(1, CInt(Left / 48) + 1)))
			End Get
		End Property
		Public Sub Delete()
			S.ShapeList.Remove(Me)
		End Sub
		Public Sub [Select](Optional Replace As Object = Nothing)
		End Sub
	End Class

	Public Class Shapes
		Implements IEnumerable
		Protected ReadOnly S As WorksheetObj
		Public Sub New(s As WorksheetObj)
			Me.S = s
		End Sub
		Protected Overridable ReadOnly Property L As List(Of Shape)
			Get
				Return S.ShapeList
			End Get
		End Property
		Default Public ReadOnly Property _Default(Index As Object) As Shape
			Get
				Return Item(Index)
			End Get
		End Property
		Public Function Item(Index As Object) As Shape
			Return If(TypeOf Index Is String, L.First(Function(x) x.Name = CStr(Index)), L(CInt(Index) - 1))
		End Function
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Protected Function Put(type As Microsoft.Office.Core.MsoShapeType, file As String, left As Single, top As Single, width As Single, height As Single) As Shape
			Dim sh As New Shape(S) With {.Type = type, .FileName = file, .Left = left, .Top = top, .Width = width, .Height = height}
			sh.Name = If(type = Microsoft.Office.Core.MsoShapeType.msoPicture, "Picture ", "Shape ") & (S.ShapeList.Count + 1)
			S.ShapeList.Add(sh)
			Return sh
		End Function
		Public Function AddPicture(Filename As String, LinkToFile As Microsoft.Office.Core.MsoTriState, SaveWithDocument As Microsoft.Office.Core.MsoTriState, Left As Single, Top As Single, Optional Width As Single = -1, Optional Height As Single = -1) As Shape
			Return Put(Microsoft.Office.Core.MsoShapeType.msoPicture, Filename, Left, Top, Width, Height)
		End Function
		Public Function AddShape(Type As Microsoft.Office.Core.MsoAutoShapeType, Left As Single, Top As Single, Width As Single, Height As Single) As Shape
			Return Put(Microsoft.Office.Core.MsoShapeType.msoAutoShape, Nothing, Left, Top, Width, Height)
		End Function
		Public Function AddTextEffect(PresetTextEffect As Microsoft.Office.Core.MsoPresetTextEffect, Text As String, FontName As String, FontSize As Single, FontBold As Microsoft.Office.Core.MsoTriState, FontItalic As Microsoft.Office.Core.MsoTriState, Left As Single, Top As Single) As Shape
			Dim sh = Put(Microsoft.Office.Core.MsoShapeType.msoTextEffect, Nothing, Left, Top, Text.Length * FontSize * 0.6F, FontSize * 1.2F)
			sh.AlternativeText = Text
			Return sh
		End Function
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return L.ToList().GetEnumerator()
		End Function
	End Class

	''' <summary>The pictures of a sheet: the shapes that are pictures.</summary>
	Public Class Pictures
		Inherits Shapes
		Public Sub New(s As WorksheetObj)
			MyBase.New(s)
		End Sub
		Protected Overrides ReadOnly Property L As List(Of Shape)
			Get
				Return S.ShapeList.Where(Function(x) x.Type = Microsoft.Office.Core.MsoShapeType.msoPicture).ToList()
			End Get
		End Property
		Public Function Insert(Filename As String, Optional Converter As Object = Nothing) As Shape
			Return Put(Microsoft.Office.Core.MsoShapeType.msoPicture, Filename, 0, 0, -1, -1)
		End Function
		Public Sub Delete()
			For Each p In L : p.Delete() : Next
		End Sub
	End Class
End Namespace
