/*
 * Lists the currency choices, each pairing display text with an index. The entries are fixed in
 * parameters, and GetCurrencyOption finds an entry by its text.
 */
namespace ObroVik.AddIns.NumberToWords {
    internal class CurrencyOptions {
        /// <summary>
        /// Position 1 in parameters is USD, whose VbaIndex is also 1. adxRegistry.currencyIndex
        /// falls back to this value.
        /// </summary>
        public static int DefaultIndex = 1;

        public static CurrencyOptions[] parameters = {
                                                  new CurrencyOptions(0, "None"),
                                                  new CurrencyOptions(1, "USD"),
                                                  new CurrencyOptions(2, "EUR"),
                                                  new CurrencyOptions(3, "GBP"),
                                                  new CurrencyOptions(4, "BTC"),
                                                  new CurrencyOptions(5, "AUD")
                                              }; 
        /// <summary>
        /// Compares upper-cased text, so "usd" returns the USD entry. It returns null when no entry
        /// matches. The currency argument must not be null, because ToUpper is called on it.
        /// </summary>
        public static CurrencyOptions GetCurrencyOption(string currency)
        {            
            foreach (var item in parameters)
            {
                if (item.Text.ToUpper() == currency.ToUpper())
                    return item;
            }
            return null;
        }

        public string Text { get; set; }
        
        /// <summary>
        /// Set only by the constructor. For every entry shown, it equals the entry's position in
        /// parameters.
        /// </summary>
        public int VbaIndex { get; private set; }

        public CurrencyOptions(int vbaIndex, string text)
        {
            this.VbaIndex = vbaIndex;
            this.Text = text;
        }

        public override string ToString()
        {
            return this.Text;
        }
     }
}
