/*
 * Last-name part tagged LastName; Normalize recases each letter-or-digit run, e.g. "SMITH" to
 * "Smith".
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class LastName : AbstractPart
	{
		public LastName(string value) : base(value)
		{
			Id = NameID.LastName;
		}

		public override string Normalize()
		{
			return this.camelcase(value);
		}
	}
}
