/*
 * Holds a value and a fallback, and reports the value's text, or the fallback's text when the
 * value is null or prints as empty.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.MultiMergeTables
{
	[ComVisible(false)]
	internal class NodeValueWrapper
	{
		object value;
		object defValue;

		internal bool IsEmpty
		{
			get;
			private set;
		}

		internal NodeValueWrapper(object value, object defValue)
		{
			this.value = value;
			this.defValue = defValue;
			IsEmpty = value == null;
			// IsEmpty is computed once here, so ToString relies on the value's text at
			// construction time.
			if (!IsEmpty)
				IsEmpty = value.ToString() == string.Empty;
		}

		public override string ToString()
		{
			if (!IsEmpty)
				return value.ToString();
			else
				if (defValue != null)
					return defValue.ToString();

			// Reached only when the value is empty and there is no fallback.
			return string.Empty;
		}
	}
}
