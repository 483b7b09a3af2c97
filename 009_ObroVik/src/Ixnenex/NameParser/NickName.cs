/*
 * Nickname part tagged NickName; Normalize recases each letter-or-digit run.
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class NickName : AbstractPart
	{
		public NickName(string value) : base(value)
		{
			Id = NameID.NickName;
		}

		public override string Normalize()
		{
			return this.camelcase(value);
		}
	}
}
