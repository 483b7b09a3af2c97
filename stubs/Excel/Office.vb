' Stands in for the Office object model that Excel hands out (Microsoft.Office.Core): enumerations and language settings.
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Core
	Public Enum MsoTriState : msoTrue = -1 : msoFalse = 0 : msoCTrue = 1 : msoMixed = -2 : msoTriStateToggle = -3 : End Enum
	Public Enum MsoAppLanguageID : msoLanguageIDInstall = 1 : msoLanguageIDUI = 2 : msoLanguageIDHelp = 3 : msoLanguageIDExeMode = 4 : msoLanguageIDUIPrevious = 5 : End Enum
	Public Enum MsoControlType : msoControlButton = 1 : msoControlEdit = 2 : msoControlDropdown = 3 : msoControlComboBox = 4 : msoControlPopup = 10 : End Enum
	Public Enum MsoFileDialogType : msoFileDialogOpen = 1 : msoFileDialogSaveAs = 2 : msoFileDialogFilePicker = 3 : msoFileDialogFolderPicker = 4 : End Enum
	Public Enum MsoPictureColorType : msoPictureMixed = -2 : msoPictureAutomatic = 1 : msoPictureGrayscale = 2 : msoPictureBlackAndWhite = 3 : msoPictureWatermark = 4 : End Enum
	Public Enum MsoShapeType : msoShapeTypeMixed = -2 : msoAutoShape = 1 : msoCallout = 2 : msoChart = 3 : msoComment = 4 : msoFreeform = 5 : msoGroup = 6 : msoEmbeddedOLEObject = 7 : msoFormControl = 8 : msoLine = 9 : msoLinkedOLEObject = 10 : msoLinkedPicture = 11 : msoOLEControlObject = 12 : msoPicture = 13 : msoPlaceholder = 14 : msoTextEffect = 15 : msoMedia = 16 : msoTextBox = 17 : End Enum
	Public Enum MsoAutoShapeType : msoShapeMixed = -2 : msoShapeRectangle = 1 : msoShapeRoundedRectangle = 5 : msoShapeOval = 9 : End Enum

	<ComImport, Guid("000C0353-0000-0000-C000-000000000046")>
	Public Interface LanguageSettings
		ReadOnly Property LanguageID(Id As MsoAppLanguageID) As Integer
	End Interface

	''' <summary>Language settings of the stand-in: the current UI culture.</summary>
	Public Class LanguageSettingsObj
		Implements LanguageSettings
		Public ReadOnly Property LanguageID(Id As MsoAppLanguageID) As Integer Implements LanguageSettings.LanguageID
			Get
				Return Globalization.CultureInfo.CurrentUICulture.LCID
			End Get
		End Property
	End Class
End Namespace

Namespace Microsoft.Office.Core
	Public Enum MsoPresetTextEffect : msoTextEffectMixed = -2 : msoTextEffect1 = 0 : msoTextEffect2 : msoTextEffect3 : msoTextEffect4 : msoTextEffect5 : msoTextEffect6 : msoTextEffect7 : msoTextEffect8 : msoTextEffect9 : msoTextEffect10 : msoTextEffect11 : msoTextEffect12 : msoTextEffect13 : msoTextEffect14 : msoTextEffect15 : msoTextEffect16 : msoTextEffect17 : msoTextEffect18 : msoTextEffect19 : msoTextEffect20 : msoTextEffect21 : msoTextEffect22 : msoTextEffect23 : msoTextEffect24 : msoTextEffect25 : msoTextEffect26 : msoTextEffect27 : msoTextEffect28 : msoTextEffect29 : msoTextEffect30 : End Enum

	''' <summary>A command bar control: a record of what the code set; Execute raises Click.</summary>
	Public Class CommandBarControl
		Public Property Caption As String = ""
		Public Property Tag As String = ""
		Public Property Id As Integer
		Public Property Type As MsoControlType
		Public Property Visible As Boolean = True
		Public Property Enabled As Boolean = True
		Public Property BeginGroup As Boolean
		Public Property Parent As CommandBar
		Public Overridable Sub Execute()
		End Sub
		Public Sub Delete(Optional Temporary As Object = Nothing)
			Parent?.Controls.L.Remove(Me)
		End Sub
	End Class

	Public Delegate Sub _CommandBarButtonEvents_ClickEventHandler(Ctrl As CommandBarButton, ByRef CancelDefault As Boolean)

	Public Class CommandBarButton
		Inherits CommandBarControl
		Public Event Click As _CommandBarButtonEvents_ClickEventHandler
		Public Property FaceId As Integer
		Public Property Style As Integer
		Public Overrides Sub Execute()
			RaiseEvent Click(Me, False)
		End Sub
	End Class

	Public Class CommandBarControls
		Implements Collections.IEnumerable
		Friend ReadOnly L As New Collections.Generic.List(Of CommandBarControl), Bar As CommandBar
		Public Sub New(bar As CommandBar)
			Me.Bar = bar
		End Sub
		Default Public ReadOnly Property Item(Index As Object) As CommandBarControl
			Get
				Return If(TypeOf Index Is String, L.Find(Function(c) c.Caption = CStr(Index)), L(CInt(Index) - 1))
			End Get
		End Property
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Public Function Add(Optional Type As Object = Nothing, Optional Id As Object = Nothing, Optional Parameter As Object = Nothing, Optional Before As Object = Nothing, Optional Temporary As Object = Nothing) As CommandBarControl
			Dim t = If(Type Is Nothing OrElse TypeOf Type Is System.Reflection.Missing, MsoControlType.msoControlButton, CType(CInt(Type), MsoControlType))
			Dim c As CommandBarControl = If(t = MsoControlType.msoControlButton, New CommandBarButton, New CommandBarControl)
			c.Type = t : c.Parent = Bar : c.Id = If(Id Is Nothing OrElse TypeOf Id Is System.Reflection.Missing, 1, CInt(Id))
			If Before Is Nothing OrElse TypeOf Before Is System.Reflection.Missing Then L.Add(c) Else L.Insert(Math.Min(L.Count, CInt(Before) - 1), c)
			Return c
		End Function
		Public Function GetEnumerator() As Collections.IEnumerator Implements Collections.IEnumerable.GetEnumerator
			Return L.GetEnumerator()
		End Function
	End Class

	Public Class CommandBar
		Public Sub New(name As String)
			Me.Name = name : Controls = New CommandBarControls(Me)
		End Sub
		Public Property Name As String
		Public Property Visible As Boolean = True
		Public Property Enabled As Boolean = True
		Public ReadOnly Property Controls As CommandBarControls
	End Class

	''' <summary>The application's command bars, created by name on first use (such as "Cell").</summary>
	Public Class CommandBars
		Implements Collections.IEnumerable
		Private ReadOnly L As New Collections.Generic.List(Of CommandBar), App As Microsoft.Office.Interop.Excel._Application
		Public Sub New(app As Microsoft.Office.Interop.Excel._Application)
			Me.App = app
		End Sub
		Default Public ReadOnly Property Item(Index As Object) As CommandBar
			Get
				If Not TypeOf Index Is String Then Return L(CInt(Index) - 1)
				Dim b = L.Find(Function(x) String.Equals(x.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
				If b Is Nothing Then b = New CommandBar(CStr(Index)) : L.Add(b)
				Return b
			End Get
		End Property
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Public Function FindControl(Optional Type As Object = Nothing, Optional Id As Object = Nothing, Optional Tag As Object = Nothing, Optional Visible As Object = Nothing) As CommandBarControl
			For Each b In L
				For Each c In b.Controls.L
					If (Tag Is Nothing OrElse TypeOf Tag Is System.Reflection.Missing OrElse c.Tag = CStr(Tag)) AndAlso (Id Is Nothing OrElse TypeOf Id Is System.Reflection.Missing OrElse c.Id = CInt(Id)) AndAlso (Type Is Nothing OrElse TypeOf Type Is System.Reflection.Missing OrElse c.Type = CInt(Type)) Then Return c
				Next
			Next
			Return Nothing
		End Function
		''' <summary>Runs a built-in control by its id, as a click on it does: "PasteValues" pastes the values of the copied cells into the selection
		''' (the only one the suite runs); a control that cannot run fails.</summary>
		Public Sub ExecuteMso(idMso As String)
			If idMso <> "PasteValues" Then Throw New COMException("Method 'ExecuteMso' of object '_CommandBars' failed")
			CType(App.Selection, Microsoft.Office.Interop.Excel.Range).PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValues)
		End Sub
		Public Function GetEnumerator() As Collections.IEnumerator Implements Collections.IEnumerable.GetEnumerator
			Return L.GetEnumerator()
		End Function
	End Class

	Public Class FileDialogSelectedItems
		Implements Collections.IEnumerable
		Friend ReadOnly L As New Collections.Generic.List(Of String)
		Public Function Item(Index As Integer) As String
			Return L(Index - 1)
		End Function
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Public Function GetEnumerator() As Collections.IEnumerator Implements Collections.IEnumerable.GetEnumerator
			Return L.GetEnumerator()
		End Function
	End Class

	Public Class FileDialogFilter
		Public Property Description As String
		Public Property Extensions As String
	End Class

	Public Class FileDialogFilters
		Friend ReadOnly L As New Collections.Generic.List(Of FileDialogFilter)
		Public ReadOnly Property Count As Integer
			Get
				Return L.Count
			End Get
		End Property
		Public Function Item(Index As Integer) As FileDialogFilter
			Return L(Index - 1)
		End Function
		Public Function Add(Description As String, Extensions As String, Optional Position As Object = Nothing) As FileDialogFilter
			Dim f As New FileDialogFilter With {.Description = Description, .Extensions = Extensions}
			L.Add(f)
			Return f
		End Function
		Public Sub Clear()
			L.Clear()
		End Sub
	End Class

	''' <summary>Office's file dialog. No one answers it here: Show returns 0 (cancelled) and nothing is selected.</summary>
	Public Class FileDialog
		Public Property Type As MsoFileDialogType
		Public Property Title As String = ""
		Public Property ButtonName As String = ""
		Public Property InitialFileName As String = ""
		Public Property AllowMultiSelect As Boolean
		Public Property FilterIndex As Integer = 1
		Public ReadOnly Property Filters As New FileDialogFilters
		Public ReadOnly Property SelectedItems As New FileDialogSelectedItems
		Public Function Show() As Integer
			Return 0
		End Function
		Public Sub Execute()
		End Sub
	End Class
End Namespace

' Stands in for the VBA object libraries (Microsoft.Vbe.Interop) that the suite imports.
Namespace Microsoft.Vbe.Interop
	Public Enum vbext_ComponentType : vbext_ct_StdModule = 1 : vbext_ct_ClassModule = 2 : vbext_ct_MSForm = 3 : vbext_ct_ActiveXDesigner = 11 : vbext_ct_Document = 100 : End Enum
End Namespace

Namespace Microsoft.Vbe.Interop.Forms
	Public Enum fmBorderStyle : fmBorderStyleNone = 0 : fmBorderStyleSingle = 1 : End Enum
End Namespace

' Stands in for the Office tools namespace (Microsoft.Office.Tools) that one file imports.
Namespace Microsoft.Office.Tools
	Public Enum CustomTaskPaneDockPosition : msoCTPDockPositionLeft = 0 : msoCTPDockPositionTop = 1 : msoCTPDockPositionRight = 2 : msoCTPDockPositionBottom = 3 : msoCTPDockPositionFloating = 4 : End Enum
End Namespace
