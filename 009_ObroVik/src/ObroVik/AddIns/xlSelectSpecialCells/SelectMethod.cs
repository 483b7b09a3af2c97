/*
 * Holds one selection option: an enum value, display text, surrounding text and two flags.
 * ToString returns the description, so a list control bound to these objects shows that text.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.xlSelectSpecialCells.Localization;

namespace ObroVik.AddIns.xlSelectSpecialCells
{
    [ComVisible(false)]
    public class SelectMethod
    {
        public ValuesMethods Method;
        public string Description;
        public bool OnlyForText;
        public string TextBefore;
        public string TextAfter;
        public bool ToVisible;
        public SelectMethod(ValuesMethods method, string description, string textBefore, string textAfter, bool toVisible, bool onlyForText)
        {
            this.Method = method;
            this.Description = description;
            this.TextBefore = textBefore;
            this.TextAfter = textAfter;
            this.ToVisible = toVisible;
            this.OnlyForText = onlyForText;
        }

        public override string ToString()
        {
            return Description;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Equality compares only Method, so two instances with different descriptions, texts or
        /// flags still count as equal. Any non-SelectMethod object, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is SelectMethod)) return false;
            if ((obj as SelectMethod).Method != this.Method) return false;
            return true;
        }
    }
}
