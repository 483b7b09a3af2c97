/*
 * Prefix such as "van" or "Mac"; it derives from LastName, so LastName type checks also match it,
 * but its own Id keeps it apart in Name. Normalize returns the table form or the raw word.
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class LastNamePrefix : LastName
	{
		protected string normalized;

		public LastNamePrefix(string value, string normalized = null)
			: base(value)
		{
			Id = NameID.LastNamePrefix;
			this.normalized = normalized ?? value;
		}

		public override string Normalize()
		{
			return normalized;
		}
	}
}
