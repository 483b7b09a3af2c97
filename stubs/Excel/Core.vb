' Stands in for Excel's object model (Microsoft.Office.Interop.Excel): the in-memory cell store and A1 addresses behind the stand-in.
Imports System.Collections
Imports System.Collections.Generic
Imports System.Globalization
Imports System.Text.RegularExpressions

Namespace Microsoft.Office.Interop.Excel.StandIn
	''' <summary>The stand-in's 1-based collections over a list: Count and enumeration; each collection adds its indexer.</summary>
	Public Class OneBasedList(Of T)
		Implements IEnumerable
		Protected ReadOnly L As List(Of T)
		Public Sub New(l As List(Of T))
			Me.L = l
		End Sub
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Public Function GetEnumerator() As IEnumerator Implements IEnumerable.GetEnumerator
			Return L.GetEnumerator()
		End Function
	End Class

	''' <summary>What one cell holds.</summary>
	Public Class CellData
		Public V As Object, F As String, NF As Object = "General", IC As Object = &HFFFFFF, FC As Object = 0, Bold As Object = False, Italic As Object = False
		Public Cm As Comment, Locked As Object = True, HAlign As Object = 1, WrapText As Object = False, Pattern As Object = -4142, FontName As Object = "Calibri", FontSize As Object = 11
		Public Extra As Dictionary(Of String, Object)
		Public Function X(key As String) As Object
			Dim v As Object = Nothing
			If Extra IsNot Nothing Then Extra.TryGetValue(key, v)
			Return v
		End Function
		Public Sub SetX(key As String, v As Object)
			If Extra Is Nothing Then Extra = New Dictionary(Of String, Object)
			Extra(key) = v
		End Sub
		Public Function Clone() As CellData
			Return CType(MemberwiseClone(), CellData)
		End Function
		Public ReadOnly Property IsEmpty As Boolean
			Get
				Return V Is Nothing AndAlso F Is Nothing
			End Get
		End Property
	End Class

	''' <summary>One rectangle of cells, 1-based, inclusive.</summary>
	Public Structure Area
		Public R1, C1, R2, C2 As Integer
		Public Sub New(r1 As Integer, c1 As Integer, r2 As Integer, c2 As Integer)
			Me.R1 = Math.Min(r1, r2) : Me.C1 = Math.Min(c1, c2) : Me.R2 = Math.Max(r1, r2) : Me.C2 = Math.Max(c1, c2)
		End Sub
		Public Function Contains(r As Integer, c As Integer) As Boolean
			Return r >= R1 AndAlso r <= R2 AndAlso c >= C1 AndAlso c <= C2
		End Function
		Public Function Overlaps(o As Area) As Boolean
			Return Math.Max(R1, o.R1) <= Math.Min(R2, o.R2) AndAlso Math.Max(C1, o.C1) <= Math.Min(C2, o.C2)
		End Function
		Public Function Intersect(o As Area, ByRef x As Area) As Boolean
			x = New Area(Math.Max(R1, o.R1), Math.Max(C1, o.C1), Math.Min(R2, o.R2), Math.Min(C2, o.C2))
			Return Math.Max(R1, o.R1) <= Math.Min(R2, o.R2) AndAlso Math.Max(C1, o.C1) <= Math.Min(C2, o.C2)
		End Function
	End Structure

	Public Module XlAddr
		Public Const MaxRows As Integer = 1048576, MaxCols As Integer = 16384

		Public Function ColName(c As Integer) As String
			Dim s = ""
			While c > 0
				s = ChrW(65 + (c - 1) Mod 26) & s : c = (c - 1) \ 26
			End While
			Return s
		End Function

		Public Function ColNumber(s As String) As Integer
			Dim n = 0
			For Each ch In s.ToUpperInvariant()
				n = n * 26 + AscW(ch) - 64
			Next
			Return n
		End Function

		Private ReadOnly A1 As New Regex("^\$?([A-Za-z]{1,3})?\$?(\d+)?$")
		Private ReadOnly R1C1 As New Regex("^R(\[?-?\d*\]?)C(\[?-?\d*\]?)$", RegexOptions.IgnoreCase)

		''' <summary>Splits "Book!Sheet!A1:B2" into the sheet name (or Nothing) and the cell part.</summary>
		Public Function SplitSheet(addr As String, ByRef sheet As String) As String
			Dim i = addr.LastIndexOf("!"c)
			If i < 0 Then sheet = Nothing : Return addr
			sheet = addr.Substring(0, i).Trim("'"c).Replace("''", "'")
			Dim b = sheet.IndexOf("]"c)
			If b >= 0 Then sheet = sheet.Substring(b + 1)
			Return addr.Substring(i + 1)
		End Function

		''' <summary>Parses one A1 (or R1C1) reference such as "$A$1", "A1:C3", "A:A", "1:3".</summary>
		Public Function TryParse(s As String, ByRef a As Area, Optional baseR As Integer = 1, Optional baseC As Integer = 1) As Boolean
			Dim parts = s.Trim().Split(":"c)
			If parts.Length > 2 Then Return False
			Dim rs(1), cs(1) As Integer
			For i = 0 To parts.Length - 1
				Dim p = parts(i).Trim(), m = A1.Match(p)
				If m.Success AndAlso p <> "" AndAlso p <> "$" Then
					cs(i) = If(m.Groups(1).Success, ColNumber(m.Groups(1).Value), 0)
					rs(i) = If(m.Groups(2).Success, Integer.Parse(m.Groups(2).Value), 0)
				Else
					Dim r = R1C1.Match(p)
					If Not r.Success Then Return False
					rs(i) = RcPart(r.Groups(1).Value, baseR) : cs(i) = RcPart(r.Groups(2).Value, baseC)
				End If
				If rs(i) > MaxRows OrElse cs(i) > MaxCols Then Return False
			Next
			If parts.Length = 1 Then rs(1) = rs(0) : cs(1) = cs(0)
			If rs(0) = 0 AndAlso cs(0) = 0 Then Return False
			If (rs(0) = 0) <> (rs(1) = 0) OrElse (cs(0) = 0) <> (cs(1) = 0) Then Return False
			If parts.Length = 1 AndAlso (rs(0) = 0 OrElse cs(0) = 0) Then Return False
			a = New Area(If(rs(0) = 0, 1, rs(0)), If(cs(0) = 0, 1, cs(0)), If(rs(1) = 0, MaxRows, rs(1)), If(cs(1) = 0, MaxCols, cs(1)))
			Return True
		End Function

		Private Function RcPart(s As String, base As Integer) As Integer
			If s = "" Then Return base
			If s.StartsWith("[") Then Return base + Integer.Parse(s.Trim("["c, "]"c))
			Return Integer.Parse(s)
		End Function

		Public Function CellRef(r As Integer, c As Integer, absR As Boolean, absC As Boolean, style As Object, relTo As Range) As String
			If style IsNot Nothing AndAlso CInt(style) = XlReferenceStyle.xlR1C1 Then
				Dim br = If(relTo Is Nothing, 1, relTo.Row), bc = If(relTo Is Nothing, 1, relTo.Column)
				Return "R" & If(absR, r.ToString(), If(r = br, "", "[" & (r - br) & "]")) & "C" & If(absC, c.ToString(), If(c = bc, "", "[" & (c - bc) & "]"))
			End If
			Return If(absC, "$", "") & ColName(c) & If(absR, "$", "") & r
		End Function

		Public Function AreaRef(a As Area, absR As Boolean, absC As Boolean, style As Object, relTo As Range) As String
			Dim r1c1 = style IsNot Nothing AndAlso CInt(style) = XlReferenceStyle.xlR1C1
			If a.C1 = 1 AndAlso a.C2 = MaxCols AndAlso Not r1c1 Then Return If(absR, "$", "") & a.R1 & ":" & If(absR, "$", "") & a.R2
			If a.R1 = 1 AndAlso a.R2 = MaxRows AndAlso Not r1c1 Then Return If(absC, "$", "") & ColName(a.C1) & ":" & If(absC, "$", "") & ColName(a.C2)
			Dim s = CellRef(a.R1, a.C1, absR, absC, style, relTo)
			If a.R1 <> a.R2 OrElse a.C1 <> a.C2 Then s &= ":" & CellRef(a.R2, a.C2, absR, absC, style, relTo)
			Return s
		End Function

		Public Function QuoteSheet(name As String) As String
			Return If(Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_.]*$"), name, "'" & name.Replace("'", "''") & "'")
		End Function

		''' <summary>Excel keeps numbers as Double: what the code writes is brought to the types Excel gives back.</summary>
		Public Function Norm(v As Object) As Object
			If v Is Nothing OrElse TypeOf v Is String OrElse TypeOf v Is Boolean OrElse TypeOf v Is Double OrElse TypeOf v Is DateTime Then Return v
			If TypeOf v Is Decimal OrElse TypeOf v Is Integer OrElse TypeOf v Is Long OrElse TypeOf v Is Single OrElse TypeOf v Is Short OrElse TypeOf v Is Byte OrElse TypeOf v Is UInteger OrElse TypeOf v Is ULong OrElse TypeOf v Is SByte OrElse TypeOf v Is UShort Then Return Convert.ToDouble(v)
			If TypeOf v Is System.Reflection.Missing OrElse TypeOf v Is DBNull Then Return Nothing
			Return v
		End Function

		Public Function Opt(v As Object) As Boolean
			Return v IsNot Nothing AndAlso Not TypeOf v Is System.Reflection.Missing
		End Function

		Public Function Text(v As Object) As String
			If v Is Nothing Then Return ""
			If TypeOf v Is Double Then Return CDbl(v).ToString("G10", CultureInfo.CurrentCulture)
			If TypeOf v Is Boolean Then Return If(CBool(v), "TRUE", "FALSE")
			If TypeOf v Is DateTime Then Return CDate(v).ToString("d", CultureInfo.CurrentCulture)
			If TypeOf v Is Integer AndAlso CInt(v) < 0 Then Return ErrText(CInt(v))
			Return v.ToString()
		End Function

		Public Function ErrText(code As Integer) As String
			Select Case code
				Case -2146826281 : Return "#DIV/0!"
				Case -2146826246 : Return "#N/A"
				Case -2146826259 : Return "#NAME?"
				Case -2146826288 : Return "#NULL!"
				Case -2146826252 : Return "#NUM!"
				Case -2146826265 : Return "#REF!"
				Case Else : Return "#VALUE!"
			End Select
		End Function
	End Module
End Namespace
