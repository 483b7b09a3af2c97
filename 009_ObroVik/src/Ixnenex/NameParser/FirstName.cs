/*
 * First-name part tagged FirstName; its normalized form recases each letter-or-digit run, e.g.
 * "JOHN" to "John".
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class FirstName : AbstractPart
	{
		public FirstName(string value)
			: base(value)
		{
			Id = NameID.FirstName;
		}

		public override string Normalize()
		{
			return this.camelcase(value);
		}
	}
}
