/*
 * Wraps a table node so that its column's delimiter can be read or shown as text. When the column
 * has no delimiter of its own, it falls back to the last delimiter stored in the options.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.TransposeByKeyColumns.Classes;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    /// <summary>
    /// Value delimiter wrapper
    /// </summary>
    class ValueDelimiterWrapper
    {
		public TableNode node { get; private set; }
		public AppOptions options { get; private set; }

		public ValueDelimiter ValueDelimiter
		{
			get
			{
				// A node whose Tag is not ColumnData has no delimiter, so this returns null.
				if (this.node.Tag is ColumnData colData)
				{
					if (!(colData.Tag2 is ValueDelimiter valueDelimiter))
					{
						valueDelimiter = this.options.LastDelimiter;
					}

					return valueDelimiter;
				}

				return null;
			}
		}

		public ValueDelimiterWrapper(TableNode node, AppOptions options)
		{
			this.node = node;
			this.options = options;
		}

		public override string ToString()
		{
			// Unchecked nodes show as empty text, as do columns with no delimiter and no fallback.
			if (this.node != null && this.node.Checked)
			{
				if (this.node.Tag is ColumnData colData)
				{
					if (!(colData.Tag2 is ValueDelimiter valueDelimiter))
					{
						valueDelimiter = this.options.LastDelimiter;
					}

					if (valueDelimiter == null)
					{
						return string.Empty;
					}

					return valueDelimiter.ToString();
				}

			}
			return string.Empty;
		}
	}
}
