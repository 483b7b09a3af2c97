/*
 * Lists the letter-case choices, each pairing display text with the int value of a
 * LetterCaseOption. ToString returns the text.
 */
namespace ObroVik.AddIns.NumberToWords {
    internal class LetterCaseOptions {
        /// <summary>
        /// Position 3 is the fourth entry, "Title Case". adxRegistry.letterCaseIndex falls back to
        /// this value.
        /// </summary>
        public static int DefaultIndex = 3;
        public static LetterCaseOptions[] parameters = {

                                                  new LetterCaseOptions(LetterCaseOption.lowercase,      "lower case"),
                                                  new LetterCaseOptions(LetterCaseOption.sentencecase,   "Sentence case"),
                                                  new LetterCaseOptions(LetterCaseOption.uppercase,      "UPPER CASE"),
                                                  new LetterCaseOptions(LetterCaseOption.titlecase,      "Title Case")
                                              };
        public string Text { get; set; }
        public int VbaIndex { get; private set; }
        /// <summary>
        /// Stores the enum's int value as VbaIndex. Text is kept for display.
        /// </summary>
        public LetterCaseOptions(LetterCaseOption vbaIndex, string text)
        {
            VbaIndex = (int)vbaIndex;
            this.Text = text;
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
