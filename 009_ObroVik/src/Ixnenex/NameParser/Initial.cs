/*
 * Initial part; Normalize uppercases it, e.g. "j." to "J.", and gives an empty string for null or
 * empty.
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class Initial : AbstractPart
	{
		public Initial(string value) : base(value)
		{
			Id = NameID.Initial;
		}

		public override string Normalize()
		{
			if (!string.IsNullOrEmpty(value))
			{
				return value.ToUpper();
			}
			return string.Empty;
		}
	}
}
