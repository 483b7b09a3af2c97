/*
 * Marks the trailing words as the last name by scanning backward from the last slot that is not a
 * suffix, nickname or salutation. A word directly before a LastName becomes a LastNamePrefix when
 * it is in the prefix table and raw words precede it; otherwise it may end the scan.
 */
using System.Linq;

namespace Ixnenex.NameParser
{
	public class LastNameMapper : AbstractMapper
	{
		/// <summary>
		/// When false, lists of fewer than two parts are returned unchanged.
		/// </summary>
		protected bool matchSinglePart;
		protected Couple prefixes;

		public LastNameMapper(Couple prefixes, bool matchSinglePart)
		{
			this.matchSinglePart = matchSinglePart;
			this.prefixes = prefixes;
		}

		public override NameParts Map(NameParts parts)
		{
			if (!matchSinglePart && parts.Count < 2)
			{
				return parts;
			}
			return MapParts(parts);
		}

		protected NameParts MapParts(NameParts parts)
		{
			// k starts one past the last non-ignored index, and the loop stops before index 0, so
			// the first slot is never mapped here. Example "john van dyke": "dyke" becomes a
			// LastName, then "van" becomes a LastNamePrefix because a LastName follows it and
			// "john" is still raw.
			var k = SkipIgnoredParts(parts) + 1;
			while (--k > 0)
			{
				var value = parts[k];
				if (value == null)
				{
					continue;
				}
				var word = value.ToString();
				if (typeof(AbstractPart).IsInstanceOfType(value))
				{
					break;
				}

				if (IsFollowedByLastnamePart(parts, k))
				{
					if (IsApplicablePrefix(parts, k))
					{
						var pair = prefixes.FirstOrDefault(p => string.Compare(p.Key, GetKey(word), true) == 0);
						if (pair.Key != null)
						{
							parts[k] = new LastNamePrefix(word, pair.Value);
							continue;
						}
					}

					// A word that is not a prefix ends the scan when the next part has 3 or more
					// characters: in "mary ann lee" the scan stops at "ann" because "lee" is 3
					// long.
					if (ShouldStopMapping(parts, k))
					{
						break;
					}
				}

				// Not applied to a word that directly follows a salutation.
				if (k - 1 >= 0 && !(parts[k - 1] is Salutation))
				{
					parts[k] = new LastName(word);
				}
			}
			return parts;
		}

		protected int SkipIgnoredParts(NameParts parts)
		{
			int k = parts.Count;
			while (--k >= 0 && IsIgnoredPart(parts[k]));
			return k;
		}

		protected bool ShouldStopMapping(NameParts parts, int k)
		{
			// Also true at index 0, at the last slot, or before a LastNamePrefix; a null next slot
			// never stops the scan.
			if (k < 1 || k + 1 >= parts.Count)
			{
				return true;
			}
			var value = parts[k + 1];
			if (value == null)
			{
				return false;
			}
			if (value is LastNamePrefix)
			{
				return true;
			}
			return value.ToString().Length >= 3;
		}

		protected bool IsIgnoredPart(object value)
		{
			return value is Suffix || value is NickName || value is Salutation;
		}

		protected NameParts RemapIgnored(NameParts parts)
		{
			var k = parts.Count;
			while (--k >= 0)
			{
				var value = parts[k];
				if (value == null) 
				{
					continue;
				}
				if (!IsIgnoredPart(value)) 
				{
					break;
				}
				parts[k] = new LastName(value.ToString());
			}
			return parts;
		}

		protected bool IsFollowedByLastnamePart(NameParts parts, int index)
		{
			// When only nulls or nicknames follow, the last slot is checked instead.
			var k = SkipNicknameParts(parts, index + 1);
			return k >= 0 && k < parts.Count && typeof(LastName).IsInstanceOfType(parts[k]);
		}

		protected bool IsApplicablePrefix(NameParts parts, int index)
		{
			var value = parts[index];
			if (value == null)
			{
				return false;
			}
			var word = value.ToString();
			if (!IsPrefix(word))
			{
				return false;
			}
			return HasUnmappedPartsBefore(parts, index);
		}

		protected bool IsPrefix(string key)
		{
			return prefixes.FirstOrDefault(k => string.Compare(k.Key, GetKey(key), true) == 0).Key != null;
		}

		protected int SkipNicknameParts(NameParts parts, int startIndex)
		{
			var count = parts.Count;
			for (int k = startIndex; k < count; k++ )
			{
				var value = parts[k];
				if (value != null && !(value is NickName))
				{
					return k;
				}
			}
			return count - 1;
		}
	}
}
