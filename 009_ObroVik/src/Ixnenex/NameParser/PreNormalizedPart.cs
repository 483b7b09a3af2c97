/*
 * Part whose normalized text is fixed at construction, such as a table display form, falling back
 * to the raw word; its Id stays Unknown unless a subclass sets it.
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class PreNormalizedPart : AbstractPart
	{
		protected string normalized;
		public PreNormalizedPart(string value, string normalized = null)
			: base(value)
		{
			this.normalized = normalized ?? value;
		}

		public override string Normalize()
		{
			return normalized;
		}
	}
}
