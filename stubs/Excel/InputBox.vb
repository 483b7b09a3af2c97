' Stands in for Excel's input box (Application.InputBox): a small modal window with the prompt, a field holding the default, OK and Cancel.
Imports System.Windows.Forms

Namespace Microsoft.Office.Interop.Excel.StandIn
	Public Class InputBoxForm
		Inherits Form
		Public ReadOnly Field As New TextBox With {.Dock = DockStyle.Top}
		Public Sub New(prompt As String, title As String, value As String)
			Text = title
			Field.Text = value
			Dim ok As New Button With {.Text = "OK", .DialogResult = DialogResult.OK, .Dock = DockStyle.Bottom}
			Dim cancel As New Button With {.Text = "Cancel", .DialogResult = DialogResult.Cancel, .Dock = DockStyle.Bottom}
			Controls.AddRange(New Control() {Field, New Label With {.Text = prompt, .Dock = DockStyle.Top}, cancel, ok})
			AcceptButton = ok
			CancelButton = cancel
			ClientSize = New Drawing.Size(320, 110)
		End Sub
	End Class
End Namespace
