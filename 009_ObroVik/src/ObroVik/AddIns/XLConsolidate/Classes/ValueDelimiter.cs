/*
 * Pairs a delimiter string with display text and an order index, all fixed at construction;
 * ToString returns Text, so formatting the object shows that text rather than the delimiter.
 */
namespace ObroVik.AddIns.XLConsolidate.Classes
{
    public class ValueDelimiter
    {
        public string Text { get; private set; }

        public string Delimiter { get; private set; }

        public int OrderIndex { get; private set; }

        public ValueDelimiter(string delimiter, string text, int orderIndex)
        {
            Delimiter = delimiter;
            Text = text;
            OrderIndex = orderIndex;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
