/*
 * Lists the formats for writing the fractional part, each pairing display text with the int value
 * of a DecimalOption. ToString returns the text, for example for list display.
 */
namespace ObroVik.AddIns.NumberToWords {
    internal class DecimalOptions {
        /// <summary>
        /// Position 1 is "and 10 cents". adxRegistry.letterDecimalIndex falls back to this value.
        /// </summary>
        public static int DefaultIndex = 1;
        public static DecimalOptions[] parameters = {
                new DecimalOptions(DecimalOption.NONE, "None"),
                new DecimalOptions(DecimalOption.AND_NUM_CENTS, "and 10 cents"),
                new DecimalOptions(DecimalOption.POINT_NUM_CENTS, "point 10 cents"),
                new DecimalOptions(DecimalOption.EQUAL_NUM_CENTS, "= 10 cents"),
                new DecimalOptions(DecimalOption.AND_WORD_CENTS, "and ten cents"),
                new DecimalOptions(DecimalOption.POINT_WORD_CENTS, "point ten cents") };
        public string Text { get; set; }
        public int VbaIndex { get; private set; }

        public DecimalOptions(DecimalOption vbaIndex, string text)
        {
            // Stores the enum as its int value, so the option is saved as an index.
            VbaIndex = (int) vbaIndex;
            this.Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
