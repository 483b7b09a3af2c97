/*
 * Salutation part tagged Salutation, normalizing to the display form passed in, such as "Dr." for
 * "dr".
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class Salutation : PreNormalizedPart
	{
		public Salutation(string value, string normalized = null)
			: base(value, normalized)
		{
			Id = NameID.Salutation;
		}
	}
}
