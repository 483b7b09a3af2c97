' Stands in for Excel's AutoCorrect object (Application.AutoCorrect, read late-bound by Transpose by Key Columns): the setting the suite turns off while it works and puts back.
Namespace Microsoft.Office.Interop.Excel
	Partial Public Class ApplicationClass
		Public ReadOnly Property AutoCorrect As New AutoCorrect
	End Class

	Public Class AutoCorrect
		Public Property AutoExpandListRange As Boolean = True
	End Class
End Namespace
