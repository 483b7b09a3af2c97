/*
 * Turns each plain-text entry of a name-part list whose key matches a known salutation into a
 * Salutation holding the original word and the mapped form. Null entries and entries already typed
 * as parts are left as they are.
 */
using System.Linq;

namespace Ixnenex.NameParser
{
  public class SalutationMapper : AbstractMapper
  {
    protected int maxIndex;
    protected Couple salutations;

    public SalutationMapper(Couple salutations, int maxIndex)
    {
      this.salutations = salutations;
      this.maxIndex = maxIndex;
    }

    public override NameParts Map(NameParts parts)
    {
      // There is no break, so every matching entry is converted, not just the first.
      for (int i = 0; i < parts.Count; i++)
      {
        object obj = parts[i];
        if (obj == null)
          continue;

        if (typeof(AbstractPart).IsInstanceOfType(obj))
          continue;

        var value = obj.ToString();
        string normalizedValue = null;
        if (this.IsSalutation(value, ref normalizedValue))
        {
          parts[i] = new Salutation(value, normalizedValue);
        }
      }
      return parts;
    }

    protected bool IsSalutation(string word, ref string normalized)
    {
      if (this.salutations != null && this.salutations.Count > 0)
      {
        string key = this.GetKey(word);
        // Keys are compared ignoring case. A null Key on the result means no salutation matched.
        var salutationWithVariant = this.salutations.FirstOrDefault(k => string.Compare(k.Key, key, true) == 0);
        if (salutationWithVariant.Key != null)
        {
          normalized = salutationWithVariant.Value;
          return true;
        }
      }
      return false;
    }
  }
}
