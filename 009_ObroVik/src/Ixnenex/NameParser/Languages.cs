/*
 * Static lookups over one LanguageEu instance created in the static constructor; each Find method
 * returns the display form for an exact, case-sensitive key, or null when the key is absent.
 */
using System.Runtime.InteropServices;
using System.Linq;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public static class Languages
	{
		static Couple salutations, suffixes, lastNamePrefixes;
		static ILanguage language;

		static Languages()
		{
			language = new LanguageEu();
			salutations = language.Salutations;
			suffixes = language.Suffixes;
			lastNamePrefixes = language.LastnamePrefixes;
		}

		public static string FindSalutation(string key)
		{
			// Salutations are read from the cached field; the other two Find methods read through
			// the language property on each call, which returns the same table objects.
			var pair = salutations.FirstOrDefault(k => k.Key == key);
			return pair.Key != null ? pair.Value : null;
		}

		public static string FindSuffix(string key)
		{
			var pair = language.Suffixes.FirstOrDefault(k => k.Key == key);
			return pair.Key != null ? pair.Value : null;
		}

		public static string FindLastnamePrefix(string key)
		{
			var pair = language.LastnamePrefixes.FirstOrDefault(k => k.Key == key);
			return pair.Key != null ? pair.Value : null;
		}
	}
}
