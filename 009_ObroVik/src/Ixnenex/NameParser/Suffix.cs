/*
 * Suffix part tagged Suffix, normalizing to the display form passed in, such as "PhD" for "phd".
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class Suffix : PreNormalizedPart
	{
		public Suffix(string value, string normalized = null)
			: base(value, normalized)
		{
			Id = NameID.Suffix;
		}
	}
}
