/*
 * Declares the three word lists a name-parsing language supplies and a NameID enum for parts of a
 * name, whose members other than Unknown (0) are single bits from 1 to 128.
 */
namespace Ixnenex.NameParser
{
	/// <summary>
	/// Summary description for ILanguage.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface ILanguage
	{
		Couple Suffixes {get;}
		Couple LastnamePrefixes {get;}
		Couple Salutations {get;}
	}


	[System.Runtime.InteropServices.ComVisible(false)]
	public enum NameID
	{
		Unknown = 0, // аморфная куча
		Salutation = 1,
		FirstName = 2,
		MiddleName = 4,
		LastNamePrefix = 8,
		LastName = 16,
		Initial = 32,
		Suffix = 64,
		NickName = 128,
	}
}
