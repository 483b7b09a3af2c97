using System.Collections.Generic;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
	/// <summary>One parsed piece of a formula: its text, its inner pieces and the text after it.</summary>
	interface IFormulaElement
	{
		string GetName();
		List<IFormulaElement> Variables();
		string ToStr();
		string Rest();
	}

	/// <summary>A cell reference that can be given a sheet and book name.</summary>
	interface IVariable
	{
		bool HasBookOrSheetName();
		bool HasSheetName();
		bool HasBookName();
		void AddBookAndSheetName(string bookName, string sheetName);
		void AddSheetName(string sheetName);
		void AddBookName(string bookName);
	}

	/// <summary>A piece holding a bracketed argument list.</summary>
	interface IBrackets { }

	/// <summary>A function call.</summary>
	interface IFunction { }
}
