/*
 * Marks raw words after the first name as middle names, stopping at the first LastName-type slot.
 */
namespace Ixnenex.NameParser
{
	public class MiddleNameMapper : AbstractMapper
	{
		protected bool mapWithoutLastName;

		public MiddleNameMapper(bool mapWithoutLastName)
		{
			this.mapWithoutLastName = mapWithoutLastName;
		}

		public override NameParts Map(NameParts parts)
		{
			var firstIndex = FindFirstMapped(typeof(FirstName), parts);
			// With mapWithoutLastName false, the last slot is held back for the last name. Example
			// [FirstName, "paul", "smith"]: the limit is 2, so "paul" becomes a MiddleName and
			// "smith" stays raw. With no FirstName the index is -1 and mapping starts at 0.
			int lastNameMinimalIndex = parts.Count - (mapWithoutLastName ? 0 : 1);
			if ((firstIndex + 1) < lastNameMinimalIndex)
			{
				MapFrom(firstIndex + 1, parts);
			}
			return parts;
		}

		protected void MapFrom(int start, NameParts parts)
		{
			int end = parts.Count - (mapWithoutLastName ? 0 : 1);
			for (int k = start; k < end; k++)
			{
				var value = parts[k];
				if (value != null)
				{
					if (typeof(LastName).IsInstanceOfType(value))
					{
						break;
					}
					if (!typeof(AbstractPart).IsInstanceOfType(value))
					{
						parts[k] = new MiddleName(value.ToString());
					}
				}
			}
		}
	}
}
