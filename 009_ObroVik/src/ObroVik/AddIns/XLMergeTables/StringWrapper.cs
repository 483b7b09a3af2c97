/*
 * Defers building text: every ToString call runs the stored delegate again, and a null delegate
 * gives null.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables {
	[ComVisible(false)]
	class StringWrapper {
		private Func<string> result;

		internal StringWrapper(Func<string> getValue) {
			result = getValue;
		}
		  
		public override string ToString() {
			if (result != null)
				return result();
			return null;
		} 
	}
}
