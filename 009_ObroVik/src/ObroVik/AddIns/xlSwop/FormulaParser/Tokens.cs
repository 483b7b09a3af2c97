using System.Collections.Generic;

namespace ObroVik.AddIns.xlSwop.FormulaParser
{
	/// <summary>A piece of formula text taken as it is (no references inside).</summary>
	abstract class Token : IFormulaElement
	{
		public string Name;
		public string Rest;

		protected Token(string s, int length)
		{
			Name = s.Substring(0, length);
			Rest = s.Substring(length);
		}

		string IFormulaElement.GetName() { return Name; }
		List<IFormulaElement> IFormulaElement.Variables() { return new List<IFormulaElement>(); }
		string IFormulaElement.ToStr() { return Name; }
		string IFormulaElement.Rest() { return Rest; }
	}

	/// <summary>The "=" a formula starts with.</summary>
	class Start : Token
	{
		Start(string s) : base(s, 1) { }
		public static Start Check(string s) { return s.StartsWith("=") && !Parser.StartChecked ? Checked(s) : null; }
		static Start Checked(string s) { Parser.StartChecked = true; return new Start(s); }
	}

	/// <summary>An operator: + - * / ^ &amp; = &lt; &gt; % and the "." left after a digit run.</summary>
	class Sign : Token
	{
		Sign(string s) : base(s, 1) { }
		public static Sign Check(string s) { return s.Length > 0 && "+-*/^&=<>%.".IndexOf(s[0]) > -1 ? new Sign(s) : null; }
	}

	/// <summary>An argument or array separator, or a blank.</summary>
	class Delimiter : Token
	{
		Delimiter(string s) : base(s, 1) { }
		public static Delimiter Check(string s) { return s.Length > 0 && (",;".IndexOf(s[0]) > -1 || char.IsWhiteSpace(s[0])) ? new Delimiter(s) : null; }
	}

	/// <summary>A #REF! left by a deleted reference: no sheet name is added to it.</summary>
	class BrokenLink : Token
	{
		const string Ref = "#REF!";
		BrokenLink(string s) : base(s, Ref.Length) { }
		public static BrokenLink Check(string s) { return s.StartsWith(Ref, System.StringComparison.OrdinalIgnoreCase) ? new BrokenLink(s) : null; }
	}

	/// <summary>A reference whose sheet name stands in apostrophes ('My sheet'!A1): it has its sheet already.</summary>
	class FirstApostrophe : Token
	{
		FirstApostrophe(string s, int length) : base(s, length) { }
		public static FirstApostrophe Check(string s)
		{
			if (!s.StartsWith("'"))
				return null;
			int i = 1;
			while ((i = s.IndexOf('\'', i)) > -1 && i + 1 < s.Length && s[i + 1] == '\'')
				i += 2;
			if (i < 0 || i + 1 >= s.Length || s[i + 1] != '!')
				return null;
			for (i += 2; i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '$' || s[i] == ':'); i++) { }
			return new FirstApostrophe(s, i);
		}
	}
}
