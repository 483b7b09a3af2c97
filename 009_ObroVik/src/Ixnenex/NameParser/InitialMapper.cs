/*
 * Turns short raw words into Initial parts; slots that are already typed are left alone.
 */
namespace Ixnenex.NameParser
{
	public class InitialMapper : AbstractMapper
	{
		/// <summary>
		/// When false, the final slot is never treated as an initial.
		/// </summary>
		protected bool matchLastPart;

		public InitialMapper(bool matchLastPart)
		{
			this.matchLastPart = matchLastPart;
		}

		public override NameParts Map(NameParts parts)
		{
			var lastIndex = parts.Count - 1;
			for (int k = 0; k < parts.Count; k++)
			{
				var value = parts[k];
				if (value != null && !typeof(AbstractPart).IsInstanceOfType(value))
				{
					if (matchLastPart || k != lastIndex)
					{
						if (IsInitial(value))
						{
							parts[k] = new Initial(value.ToString());
						}
					}
				}
			}
			return parts;
		}

		protected bool IsInitial(object part)
		{
			var word = part != null ? part.ToString() : null;
			if (string.IsNullOrEmpty(word))
			{
				return false;
			}
			var s = word.Length;
			if (s == 1)
			{
				return true;
			}
			// A single character, or 2 to 4 characters ending in a dot: "J" and "J." qualify, "Jo"
			// and "Smith." do not.
			return s >= 2 && s <= 4 && word.Substring(s - 1) == ".";
		}
	}
}
