using Ixnenex.NameParser;
using ObroVik.AddIns.NumberToWords;
using Xunit;

public class TextToolsTests
{
	// Split Names: the parser the tool's names go through.
	[Fact]
	public void SplitNames_FullNameGivesItsParts()
	{
		var name = new SegmentParser().Parse("Dr. John Quincy Adams Jr.");
		Assert.Equal("Dr.", name.Salutation);
		Assert.Equal("John", name.FirstName);
		Assert.Equal("Quincy", name.MiddleName);
		Assert.Equal("Adams", name.LastName);
		Assert.Equal("Jr.", name.Suffix);
	}

	[Fact]
	public void SplitNames_CommaSegmentsAndParticles()
	{
		// Each segment is parsed alone and same parts are joined: a lone first word is a first name.
		var name = new SegmentParser().Parse("Adams, John Q., Sr");
		Assert.Equal("Adams John", name.FirstName);
		Assert.Equal("Q.", name.Initial);
		Assert.Equal("Sr", name.Suffix);
		Assert.Null(name.LastName);
		var beethoven = new SegmentParser().Parse("Ludwig van Beethoven");
		Assert.Equal("van", beethoven.LastNamePrefix);
		Assert.Equal("Beethoven", beethoven.LastName);
		Assert.Null(new SegmentParser().Parse("   "));
	}

	// Number to Words: the speller its formula and the NumberToWords function call.
	[Fact]
	public void NumberToWords_SpellsCurrency()
	{
		Assert.Equal("One Thousand Two Hundred Thirty-Four Dollars and 50 Cents", Speller.spellCurrency(1234.5));
		Assert.Equal("twenty-one euros and twenty-one cents", Speller.spellCurrency(21.21, "EUR", LetterCaseOption.lowercase, DecimalOption.AND_WORD_CENTS));
		Assert.Equal("ONE POUND", Speller.spellCurrency(1, "GBP", LetterCaseOption.uppercase));
		Assert.Equal("twelve USD 35/100", Speller.spellCurrencyShort(12.345, "en", "USD"));
	}

	[Fact]
	public void NumberToWords_RussianFormsAndCustomCurrency()
	{
		Assert.Equal("двадцать одна тысяча двести два рубля", Speller.spellCurrency(21202, "RUR", LetterCaseOption.lowercase, DecimalOption.NONE, false, "ru"));
		Assert.Equal("Five Crowns = 7 Pennies", Speller.spellCurrency(5.07, "crown,crowns;penny,pennies", LetterCaseOption.titlecase, DecimalOption.EQUAL_NUM_CENTS));
		Assert.Equal("minus seven", Speller.spellNumber(-7, "en").ToLower());
		Assert.Throws<System.ArgumentException>(() => Speller.spellNumber(1, "xx"));
	}
}
