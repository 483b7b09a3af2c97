/*
 * A Speller subclass that gives the base class the Spanish localization resource manager through
 * InitResourceManager and overrides the hundreds, exponent and major and minor currency-name steps
 * that English and Russian also define.
 */
namespace ObroVik.AddIns.NumberToWords
{
    internal class Spanish : Speller
    {
        protected override void InitResourceManager()
        {
            this.rm = Localization.LANGUAGE_SPANISH.ResourceManager;
        }

        protected override string spellHundred(long number, int groupOfThrees, bool isDecimalPart, string currency)
        {
            return "TODO";
        }

        protected override string spellExponent(string type, long number, string currency)
        {
            return "TODO";
        }

        protected override string getCurrencyNameMajor(long amount, string currency)
        {
            return "TODO";
        }

        protected override string getCurrencyNameMinor(long amount, string currency)
        {
            return "TODO";
        }
    }
}
