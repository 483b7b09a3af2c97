/*
 * Marks one word as the first name: a lone word is taken outright, otherwise the first raw word
 * after any salutation and before the first LastName slot.
 */
namespace Ixnenex.NameParser
{
	public class FirstNameMapper : AbstractMapper
	{
		public override NameParts Map(NameParts parts)
		{
			// A one-element list becomes a FirstName unless that element is already typed.
			if (parts.Count < 2)
			{
				var part = HandleSinglePart(parts[0]);
				if (part != null)
				{
					parts[0] = part;
				}
				return parts;
			}
			var position = FindFirstNamePosition(parts);
			// Example: [Salutation, "john", LastName] starts scanning at 1 and maps "john"; a
			// result of -1 leaves the list unchanged.
			if (position >= 0)
			{
				var value = parts[position];
				if (value != null)
				{
					parts[position] = new FirstName(value.ToString());
				}
			}
			return parts;
		}

		protected AbstractPart HandleSinglePart(object value)
		{
			if (value == null)
			{
				return null;
			}
			if (typeof(AbstractPart).IsInstanceOfType(value))
			{
				return (AbstractPart)value;
			}
			return new FirstName(value.ToString());
		}

		protected int FindFirstNamePosition(NameParts parts)
		{
			var result = -1;
			var count = parts.Count;
			var startIndex = GetStartIndex(parts);
			for (int k = startIndex; k < count; k++)
			{
				var value = parts[k];

				if (typeof(LastName).IsInstanceOfType(value))
				{
					break;
				}

				// A null slot also counts as unmapped here; Map then skips it.
				if (!(value is AbstractPart))
				{
					return k;
				}
			}
			return result;
		}

		protected int GetStartIndex(NameParts parts)
		{
			var sIndex = FindFirstMapped(typeof(Salutation), parts);
			if (sIndex < 0) {
				return 0;
			}
			// A salutation in the last slot does not move the start, so scanning begins at 0.
			if (sIndex == parts.Count - 1) 
			{
				return 0;
			}
			return sIndex + 1;
		}
	}
}
