/*
 * Base for mapping passes that rewrite a NameParts list in place, swapping raw words for typed
 * parts; the helpers find unmapped or typed slots and build table keys.
 */
using System;

namespace Ixnenex.NameParser
{
	public abstract class AbstractMapper
	{
		public abstract NameParts Map(NameParts parts);

		/// <summary>
		/// True only if some non-null slot before index still holds a raw word.
		/// </summary>
		protected bool HasUnmappedPartsBefore(NameParts parts, int index)
		{
			for (int k = 0; k < parts.Count; k++)
			{
				var value = parts[k];
				if (value != null)
				{
					if (k == index)
					{
						break;
					}
					if (!typeof(AbstractPart).IsInstanceOfType(value))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Also matches subclasses, so asking for LastName finds a LastNamePrefix too; returns -1
		/// when nothing matches.
		/// </summary>
		protected int FindFirstMapped(Type type, NameParts parts)
		{
			for (int k = 0; k < parts.Count; k++)
			{
				var value = parts[k];
				if (value != null && type.IsInstanceOfType(value))
				{
					return k;
				};
			}
			return -1;
		}

		/// <summary>
		/// Trims dots at both ends and lowercases: "Dr." gives "dr" and "M.D." gives "m.d"; null or
		/// empty gives null.
		/// </summary>
		protected string GetKey(string word)
		{
			if (string.IsNullOrEmpty(word))
			{
				return null;
			}
			return word.Trim('.').ToLower();
		}
	}
}
