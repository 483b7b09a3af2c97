/*
 * Parses a full-name string by splitting it into words and running an ordered chain of mappers
 * over one shared NameParts list, each pass typing the words it recognizes and leaving the rest
 * raw. Text with commas is instead split into segments, the first three of which are each handled
 * by a subclass with its own mapper chain, and their results are merged into one Name. Mapper
 * order matters, since the initial, last-, first- and middle-name passes skip or stop at slots an
 * earlier pass typed.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixnenex.NameParser
{
	public class SegmentParser
	{
		protected Couple prefixes;
		protected Couple suffixes;
		protected Couple salutations;
		protected List<AbstractMapper> mappers;

		public int MaxSalutationIndex { get; set; }
		public string[] NicknameDelimiters { get; set; }
		public List<ILanguage> Languages
		{
			get;
			private set;
		}

		public SegmentParser()
		{
			Languages = new List<ILanguage>() {
				new LanguageEu(),
			};

			NicknameDelimiters = new[] {
				"<>", "[]","{}", "()",
				"''", "\"\""
			};
		}
		
		public Name Parse(string name)
		{
			Name result = null;
			if (name != null)
			{
				name = name.Trim();
				if (!string.IsNullOrEmpty(name))
				{
					// Segments past the third are ignored.
					var segments = name.Trim().Split(',');
					if (segments.Length > 1)
					{
						result = ParseSplitName(segments);
					}
					else
					{
						InitMappers();
						// Splitting on single spaces keeps empty strings where spaces repeat.
						var parts = new NameParts(name.Split(' '));
						// Example "john f kennedy", assuming no earlier pass types these words:
						// "f" becomes an Initial, "kennedy" a LastName whose backward scan stops
						// at that Initial, then "john" a FirstName.
						foreach (var mapper in mappers)
						{
							mapper.Map(parts);
						}
						result = new Name(parts);
					}
				}
			}
			return result;
		}

		// Get result name and result parts for detection
		internal Name Parse(string name, NameParts parts)
		{
			Name result = null;
			if (name != null)
			{
				name = name.Trim();
				if (!string.IsNullOrEmpty(name))
				{
					var segments = name.Trim().Split(',');
					if (segments.Length > 1)
						result = ParseSplitName1(segments);
					else
					{
						InitMappers();
						var partsFrom = new NameParts(name.Split(' '));

						// The caller's list is extended in place and the mappers run over all of
						// it, including parts typed earlier; the comma branch leaves the caller's
						// list untouched.
						if (parts == null)
							parts = partsFrom;
						else
							parts.AddRange(partsFrom);

						foreach (var mapper in mappers)
							mapper.Map(parts);

						result = (parts != null) ? new Name(parts) : null;
					}
				}
			}

			return result;
		}

		protected Name ParseSplitName1(string[] segments)
		{
			if (segments != null && segments.Length > 0)
			{
				var name = new Name();
				// Every segment writes into name.Parts, so mappers for later segments also see the
				// earlier segments' parts, which are not merged by Id.
				new FirstSegmentParser().Parse(segments[0], name.Parts);
				if (segments.Length > 1)
				{
					new SecondSegmentParser().Parse(segments[1], name.Parts);
				}
				if (segments.Length > 2)
				{
					new ThirdSegmentParser().Parse(segments[2], name.Parts);
				}
				return name;
			}
			return null;
		}

		protected Name ParseSplitName(string[] segments)
		{
			if (segments != null && segments.Length > 0)
			{
				var name = new Name();
				name.Add(new FirstSegmentParser().Parse(segments[0]));
				if (segments.Length > 1)
				{
					name.Add(new SecondSegmentParser().Parse(segments[1]));
				}
				if (segments.Length > 2)
				{
					name.Add(new ThirdSegmentParser().Parse(segments[2]));
				}
				return name;
			}
			return null;
		}

		protected virtual void InitMappers()
		{
			// Built once per instance, so MaxSalutationIndex and NicknameDelimiters must be set
			// before the first Parse.
			if (mappers == null || mappers.Count == 0)
			{
				mappers = new List<AbstractMapper>() {
					new NickNameMapper(NicknameDelimiters),
					new SalutationMapper(GetSalutations(), MaxSalutationIndex),
					new SuffixMapper(GetSuffixes(), true),
					new InitialMapper(false),
					new LastNameMapper(GetPrefixes(), false),
					new FirstNameMapper(),
					new MiddleNameMapper(false)
				};
			}
		}

		protected Couple GetSalutations()
		{
			if (salutations == null)
			{
				salutations = new Couple();
				foreach (var language in Languages)
				{
					foreach (var pair in language.Salutations)
					{
						// The merged table is cached on first call; languages added to Languages
						// afterwards are not included.
						salutations.AddSafe(pair.Key, pair.Value);
					}
				}
			}
			return salutations;
		}

		protected Couple GetSuffixes()
		{
			if (suffixes == null)
			{
				suffixes = new Couple();
				foreach (var language in Languages)
				{
					foreach (var pair in language.Suffixes)
					{
						suffixes.AddSafe(pair.Key, pair.Value);
					}
				}
			}
			return suffixes;
		}

		protected Couple GetPrefixes()
		{
			if (prefixes == null)
			{
				prefixes = new Couple();
				foreach (var language in Languages)
				{
					foreach (var pair in language.LastnamePrefixes)
					{
						prefixes.AddSafe(pair.Key, pair.Value);
					}
				}
			}
			return prefixes;
		}

		protected string Normalize(string name)
		{
			// Trims and collapses each run of spaces, tabs or line breaks into one space: " a \t b
			// " gives "a b".
			return Regex.Replace(name.Trim(), @"[ \r\n\t]+", " ");
		}
	}

	internal class FirstSegmentParser : SegmentParser
	{
		protected override void InitMappers()
		{
			if (mappers == null || mappers.Count == 0)
			{
				// Last names are mapped before first names here, and InitialMapper(true) may also
				// type the final word.
				mappers = new List<AbstractMapper>
				{
					new SalutationMapper(GetSalutations(), MaxSalutationIndex),
					new SuffixMapper(GetSuffixes(), true),
					new LastNameMapper(GetPrefixes(), true),
					new FirstNameMapper(),
					new InitialMapper(true),
					new MiddleNameMapper(true)
				};
			}
		}
	}

	internal class SecondSegmentParser : SegmentParser
	{
		protected override void InitMappers()
		{
			if (mappers == null || mappers.Count == 0)
			{
				// In the second segment, first and middle names are mapped before last names, and
				// any raw slot may become an initial.
				mappers = new List<AbstractMapper>
				{
					new SalutationMapper(GetSalutations(), MaxSalutationIndex),
					new SuffixMapper(GetSuffixes(), true),
					new InitialMapper(true),
					new FirstNameMapper(),
					new MiddleNameMapper(true),
					new LastNameMapper(GetPrefixes(), false)
				};
			}
		}
	}

	internal class ThirdSegmentParser : SegmentParser
	{
		protected override void InitMappers()
		{
			if (mappers == null || mappers.Count == 0)
			{
				// The third segment is only checked for suffixes.
				mappers = new List<AbstractMapper>() {
					new SuffixMapper(GetSuffixes(), true)
				};
			}
		}
	}
}
