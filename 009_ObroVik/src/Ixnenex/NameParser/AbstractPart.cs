/*
 * Base typed name part: it holds the raw word, an Id tag that defaults to Unknown, and a Normalize
 * hook that subclasses override, with camelcase supplying word-style capitalization for them.
 */
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class AbstractPart
	{
		protected string value;
		public string Value
		{
			get { return value; }
			// Only code in this assembly can rewrite the value; Name.Add uses this to merge words.
			internal set { this.value = value; }
		}

		public NameID Id { get; protected set; }

		public AbstractPart() 
		{
			Id = NameID.Unknown;
		}
		
		public AbstractPart(string value) 
		{
			Id = NameID.Unknown;
			this.value = value;
		}

		public virtual string Normalize()
		{
			return value;
		}

		/// <summary>
		/// Each run of letters or digits is recased separately, so "o'NEIL" becomes "O'Neil" and
		/// "mary-ann" becomes "Mary-Ann"; other characters stay as they are.
		/// </summary>
		protected string camelcase(string word)
		{
			Regex regex = new Regex(@"[\p{L}0-9]+");
			return regex.Replace(word, camelcaseReplace);
		}

		protected string camelcaseReplace(Match match)
		{
			string value = match.Value;
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			if (match.Length > 1)
			{
				return char.ToUpper(value[0]) + value.Substring(1).ToLower();
			}
			return value.ToUpper();
		}

		public override string ToString()
		{
			return value;
		}
	}
}
