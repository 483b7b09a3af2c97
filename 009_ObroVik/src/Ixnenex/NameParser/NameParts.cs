/*
 * List of untyped slots: raw strings before mapping, typed parts after; the array constructor adds
 * the words as given.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class NameParts : List<object>
	{
		public NameParts(string[] values)
		{
			AddRange(values);
		}

		public NameParts() : base() { }
	}
}
