using System.Linq;

namespace Ixnenex.NameParser
{
  /// <summary>
  /// Marks every unparsed part whose key matches a suffix as a Suffix holding the raw text and its
  /// standard form. With matchFirstPart false the first word is never taken as a suffix.
  /// </summary>
  public class SuffixMapper : AbstractMapper
  {
    protected bool matchFirstPart;
    protected Couple suffixes;

    public SuffixMapper(Couple suffixes, bool matchFirstPart)
    {
      this.suffixes = suffixes;
      this.matchFirstPart = matchFirstPart;
    }

    public override NameParts Map(NameParts parts)
    {
      for (int i = matchFirstPart ? 0 : 1; i < parts.Count; i++)
      {
        object obj = parts[i];
        if (obj == null || obj is AbstractPart || this.suffixes == null)
          continue;

        string key = this.GetKey(obj.ToString());
        var pair = this.suffixes.FirstOrDefault(k => string.Compare(k.Key, key, true) == 0);
        if (pair.Key != null)
          parts[i] = new Suffix(obj.ToString(), pair.Value);
      }
      return parts;
    }
  }
}
