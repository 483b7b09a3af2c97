/*
 * Lookup tables for one language setting: suffixes, salutations and last-name prefixes, each keyed
 * by a lowercase word with its outer dots removed and mapped to the display form a matching part
 * should take. The tables are private fields exposed only through the explicit ILanguage
 * properties, so they are read through an ILanguage reference, as Languages and SegmentParser do.
 * Some keys occur in more than one table, such as "hr", "prof", "cio" and "cmo" as both suffix and
 * salutation and "do" as both suffix and prefix, so the table that claims a word depends on which
 * mapper reaches it first.
 */
using System.Runtime.InteropServices;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class LanguageEu : ILanguage
	{
		/// <summary>
		/// Explicit implementation: a LanguageEu variable must be cast to ILanguage to reach this
		/// property.
		/// </summary>
		Couple ILanguage.Suffixes
		{
			get { return suffixes; }
		}

		Couple ILanguage.LastnamePrefixes
		{
			get { return lastname_prefixes; }
		}

		Couple ILanguage.Salutations
		{
			get { return salutations; }
		}

		/// <summary>
		/// Keys keep inner dots, matching what AbstractMapper.GetKey yields: "Ph.D." becomes key
		/// "ph.d" with display "Ph.D", while "PhD" becomes "phd" with display "PhD". Bare digits 1
		/// to 6 get a trailing dot in their display form, and Roman numerals up to "vi" are
		/// uppercased.
		/// </summary>
		Couple suffixes = new Couple
		{
			{ "junior", "Junior" },
			{ "jr", "Jr" },
			{ "jnr", "Jnr" },
			{ "jun", "Jun" },

			{ "senior", "Senior" },
			{ "seniority", "Seniority" },
			{ "sr", "Sr." },
			{ "snr", "Snr." },

			{ "1st", "1st" },
			{ "2nd", "2nd" },
			{ "3rd", "3rd" },
			{ "4th", "4th" },
			{ "5th", "5th" },
			{ "6th", "6th" },

			{ "1", "1." },
			{ "2", "2." },
			{ "3", "3." },
			{ "4", "4." },
			{ "5", "5." },
			{ "6", "6." },

			{ "i", "I" },
			{ "ii", "II" },
			{ "iii", "III" },
			{ "iv", "IV" },
			{ "v", "V" },
			{ "vi", "VI" },

			{ "apr", "APR" },
			{ "cme", "CME" },
			{ "md", "MD" },
			{ "m.d", "MD" },
			{ "phd", "PhD" },
			{ "ph.d", "Ph.D" },
			{ "dphil", "DPhil" },
			{ "d.phil", "D.Phil" },

			{ "potus", "POTUS" },

			{ "lld", "LLD" },
			{ "ll.d", "LL.D" },
			{ "ret", "Ret." },
			{ "usa", "USA" },
			{ "usaf", "USAF" },
			{ "usmc", "USMC" },
			{ "usn", "USN" },
			{ "uscg", "uscg" },
			{ "d.o", "D.O." },
			{ "d.c", "D.C." },
			{ "r.ph", "R.Ph." },
			{ "p.e", "P.E." },
			{ "j.d", "J.D." },
			{ "m.s", "M.S." },
			{ "m.a", "M.A." },
			{ "np", "NP" },
			{ "mp", "MP" },
			{ "crnp", "CRNP" },
			{ "np-c", "NP-C" },
			{ "pa", "PA" },
			{ "pa-c", "PA-C" },
			{ "dds", "DDS" },
			{ "dmd", "DMD" },
			{ "rn", "RN" },
			{ "cna", "CNA" },
			{ "ceo", "CEO" },
			{ "vp", "VP" },
			{ "cfo", "CFO" },
			{ "cvo", "CVO" },
			{ "coo", "COO" },
			{ "cso", "CSO" },
			{ "cio", "CIO" },
			{ "ciso", "CISO" },
			{ "cto", "CTO" },
			{ "cpa", "CPA" },
			{ "cmo", "CMO" },
			{ "cao", "CAO" },
			{ "cco", "CCO" },
			{ "cdo", "CDO" },
			{ "can", "CAN" },
			{ "qc", "QC" },
			{ "hr", "HR" },
			{ "pr", "PR" },
			{ "admin", "Admin" },
			{ "do", "DO" },
			{ "dir", "Dir" },
			{ "dep", "Dep" },
			{ "dep.dir", "Dep. Dir." },
			{ "asst.ed", "Asst. Ed." },
			{ "asst", "Asst." },
			{ "ed", "Ed." },
			{ "prof", "Prof." },
			{ "b.sc", "B.Sc." },
			{ "mba", "MBA" },
			{ "m.sc", "M.Sc." },
			{ "b", "B" },
			{ "m", "M" },
			{ "ma", "MA" },
			{ "pe", "PE" },
			{ "rph", "RPh" },
			{ "esq", "Esq." },
		};

		/// <summary>
		/// Several keys share a display form, as "mister" and "mr" both give "Mr."; "hr" gives
		/// "Herr" here while the suffix table gives "HR". The key "assoc.prof" is what GetKey
		/// produces for the single token "Assoc.Prof.", whereas "Assoc. Prof." is split into two
		/// tokens.
		/// </summary>
		Couple salutations = new Couple
		{
			{ "fr", "Fr." },
			{ "frau", "Frau" },
			{ "herr", "Herr" },
			{ "hr", "Herr" },
			{ "madam", "Madam" },
			{ "madame", "Madame" },
			{ "missus", "Missus" },
			{ "monsieur", "Monsieur" },
			{ "master", "Master" },
			{ "miss", "Miss" },
			{ "missis", "Missis" },
			{ "mister", "Mr." },
			{ "lady", "Lady" },
			{ "mr", "Mr." },
			{ "mrs", "Mrs." },
			{ "ms", "Ms." },
			{ "mme", "Mme." },
			{ "mx", "Mx." },
			{ "sir", "Sir" },
			{ "sra", "Sra" },
			{ "srta", "Srta" },

			{ "the", "The" },
			{ "cio", "CIO" },
			{ "cmo", "CMO" },
			{ "dr", "Dr." },
			{ "doctor", "Doctor" },

			{ "hon", "Hon" },
			{ "honorable", "Honorable" },
			{ "honourable", "Honourable" },

			{ "atty", "Atty." },
			{ "prof", "Prof." },
			{ "professor", "Professor" },
			{ "assoc.prof", "Assoc. Prof." },
			{ "assoc", "Assoc." },
			{ "sci", "Sci." },
			{ "pte", "Pte." },
			{ "pvt", "Pvt." },
			{ "pfc", "Pfc." },
			{ "cpl", "Cpl." },
			{ "spec", "Scpec." },
			{ "sgt", "Sgt." },
			{ "ens", "Ens." },
			{ "ensign", "Ensign" },
			{ "adm", "Adm." },
			{ "maj", "Maj." },
			{ "lcdr", "LCDR" },
			{ "lt", "Lt." },
			{ "ltc", "Ltc." },
			{ "ltg", "LTG" },
			{ "capt", "Capt." },
			{ "cpt", "CPT" },
			{ "cmdr", "Cmdr." },
			{ "cdr", "Cdr." },
			{ "col", "Col." },
			{ "brig", "Brig." },
			{ "bg", "BG" },
			{ "gen", "GEN" },
			{ "mg", "MG" },

			{ "rev", "Rev" },
			{ "revs", "Revs" },
			{ "bish", "Bish." },
			{ "br", "Br." },
			{ "ch", "Ch." },
			{ "chapln", "Chapln" },
			{ "rabbi", "Rabbi" },
			{ "mgr", "Mgr" },
			{ "msgr", "Msgr" },
			{ "mons", "Mons." },

			{ "queen", "Queen" },
			{ "king", "King" },
			{ "prince", "Prince" },
			{ "princess", "Princess" },
			{ "president", "President" },
			{ "duke", "Duke" },
			{ "lord", "Lord" },
			{ "hrm", "HRM" },
			{ "sister", "Sister" },
			{ "father", "Father" },
			{ "officer", "Officer" },
			{ "agent", "Agent" },
			{ "judge", "Judge" },
			{ "brother", "Brother" },
			{ "minister", "Minister" },
			{ "prime", "Prime" },
			{ "san", "San" },
			{ "saint", "Saint" },
			{ "sen", "Sen." },
			{ "sec", "Sec." },
			{ "rep", "Rep." },
			{ "pres", "Pres." },
			{ "supt", "Supt." },
			{ "gov", "Gov." },
			{ "amb", "Amb." },
			{ "treas", "Treas." },
		};

		/// <summary>
		/// Compared case-insensitively against GetKey of a word in LastNameMapper. Most values keep
		/// the lowercase form, while ones like "mac", "o'" and "st" get capitals, and
		/// LastNamePrefix.Normalize returns these values. The keys "d'" and "o'" match only when
		/// that form stands as its own word, since "O'Neil" is a single token and GetKey strips
		/// only dots.
		/// </summary>
		Couple lastname_prefixes = new Couple
		{
			{ "am", "am" },
			{ "aus", "aus" },
			{ "d'", "d'" },
			{ "da", "da" },
			{ "dal", "dal" },
			{ "de", "de" },
			{ "del", "del" },
			{ "della", "della" },
			{ "der", "der" },
			{ "des", "des" },
			{ "di", "di" },
			{ "do", "do" },
			{ "dos", "dos" },
			{ "das", "das" },
			{ "du", "du" },
			{ "el", "el" },
			{ "la", "la" },
			{ "lan", "lan" },
			{ "las", "las" },
			{ "le", "le" },
			{ "les", "les" },
			{ "li", "li" },
			{ "lo", "lo" },
			{ "los", "los" },
			{ "mac", "Mac" },
			{ "mag", "Mag" },
			{ "mc", "Mc" },
			{ "mhic", "Mhic" },
			{ "mhig", "Mhig" },
			{ "maol", "Maol" },
			{ "mael", "Mael" },
			{ "mug", "Mug" },
			{ "o'", "O'" },
			{ "pietro", "pietro" },
			{ "st", "St." },
			{ "ter", "ter" },
			{ "und", "und" },
			{ "van", "van" },
			{ "den", "den" },
			{ "vel", "vel" },
			{ "ver", "ver" },
			{ "vere", "vere" },
			{ "von", "von" },
			{ "vom", "vom" },
			{ "zu", "zu" },
			{ "zum", "zum" },
			{ "zur", "zur" },
		};
	}
}
