/*
 * Result of a parse: holds the typed parts and exposes each role as a string. Add merges incoming
 * parts by Id, so each role has one part whose text gathers every word of that role, joined with
 * spaces. The role properties look up their part on first read and cache the text.
 */
using System.Runtime.InteropServices;
using System.Linq;

namespace Ixnenex.NameParser
{
	[ComVisible(false)]
	public class Name
	{
		string unknown;

		string salutation;
		string nickName;
		string firstName;
		string lastName;
		string lastNamePrefix;
		string middleName;
		string initial;
		string suffix;

		public NameParts Parts
		{
			get { return parts; }
		}
		NameParts parts = new NameParts();

		public Name()
		{
		}

		/// <summary>
		/// Parts are added by reference, so a merge also changes the first same-Id part object in
		/// sourceParts.
		/// </summary>
		public Name(NameParts sourceParts) : this()
		{
			Add(sourceParts);
		}

		public void Add(Name sourceName)
		{
			if (sourceName != null)
			{
				Add(sourceName.Parts);
			}
		}

		public void Add(NameParts sourceParts)
		{
			if (sourceParts != null && sourceParts.Count > 0)
			{
				foreach (var obj in sourceParts)
				{
					AbstractPart sourcePart = obj as AbstractPart;
					if (sourcePart == null && obj != null)
					{
						// Raw words are wrapped as parts with Id Unknown, so they all merge into
						// the Unknown text.
						sourcePart = new AbstractPart(obj.ToString());
					}
					AbstractPart existingPart = null;
					foreach (AbstractPart existingAp in Parts)
					{
						if (existingAp != null && existingAp.Id == sourcePart.Id)
						{
							existingPart = existingAp;
							// Example: MiddleName "paul" followed by MiddleName "george" gives one
							// part valued "paul george".
							existingAp.Value += " " + sourcePart.Value;
							break;
						}
					}
					if (existingPart == null)
					{
						Parts.Add(sourcePart);
					}
				}
			}
		}

		public string Unknown
		{
			get
			{
				// A null result is looked up again on the next read; once cached, the text does
				// not change when Add later merges more words.
				if (unknown == null)
				{
					unknown = GetValue(NameID.Unknown);
				}
				return unknown;
			}
		}

		public string Salutation
		{
			get
			{
				if (salutation == null)
				{
					salutation = GetValue(NameID.Salutation);
				}
				return salutation;
			}
		}

		public string NickName
		{
			get
			{
				if (nickName == null)
				{
					nickName = GetValue(NameID.NickName);
				}
				return nickName;
			}
		}

		public string FirstName
		{
			get
			{
				if (firstName == null)
				{
					firstName = GetValue(NameID.FirstName);
				}
				return firstName;
			}
		}

		public string LastName
		{
			get
			{
				if (lastName == null)
				{
					lastName = GetValue(NameID.LastName);
				}
				return lastName;
			}
		}

		public string LastNamePrefix
		{
			get
			{
				if (lastNamePrefix == null)
				{
					lastNamePrefix = GetValue(NameID.LastNamePrefix);
				}
				return lastNamePrefix;
			}
		}

		public string MiddleName
		{
			get
			{
				if (middleName == null)
				{
					middleName = GetValue(NameID.MiddleName);
				}
				return middleName;
			}
		}

		public string Initial
		{
			get
			{
				if (initial == null)
				{
					initial = GetValue(NameID.Initial);
				}
				return initial;
			}
		}

		public string Suffix
		{
			get
			{
				if (suffix == null)
				{
					suffix = GetValue(NameID.Suffix);
				}
				return suffix;
			}
		}

		/// <summary>
		/// Returns the raw Value of the first part with this Id, not its Normalize form; LastName
		/// excludes prefixes because they carry their own Id.
		/// </summary>
		public string GetValue(NameID key)
		{
			var part = Parts.FirstOrDefault(p => {
				var ap = p as AbstractPart;
				return ap != null && ap.Id == key;
			}) as AbstractPart;
			if (part == null)
			{
				return null;
			}
			return part.Value;
		}
	}
}
