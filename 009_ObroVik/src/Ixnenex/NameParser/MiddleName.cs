/*
 * Middle-name part tagged MiddleName; Normalize recases each letter-or-digit run, as FirstName
 * does.
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class MiddleName : AbstractPart
	{
		public MiddleName(string value) : base(value)
		{
			Id = NameID.MiddleName;
		}

		public override string Normalize()
		{
			return this.camelcase(value);
		}
	}
}
