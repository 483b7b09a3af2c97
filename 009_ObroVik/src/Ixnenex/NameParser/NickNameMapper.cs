using System.Text.RegularExpressions;

namespace Ixnenex.NameParser
{
  /// <summary>
  /// Replaces the first unparsed part that contains text wrapped in one of the delimiter pairs with
  /// a NickName holding the wrapped text.
  /// </summary>
  public class NickNameMapper : AbstractMapper
  {
    protected string pattern = null;
    protected string[] delimiters = new string[] { "<>", "[]", "{}", "()", "''", @"""""" };

    public NickNameMapper(string[] delimiters)
    {
      if (delimiters != null)
        this.delimiters = delimiters;
    }

    public override NameParts Map(NameParts parts)
    {
      for (int i = 0; i < parts.Count; i++)
      {
        object obj = parts[i];
        if (obj == null)
          continue;

        if (typeof(AbstractPart).IsInstanceOfType(obj))
          continue;

        Regex regex = new Regex(this.BuildRegexp());
        var match = regex.Match(obj.ToString());
        if (match != null && match.Length > 0)
        {
          string nick = match.Result("$1");
          parts[i] = new NickName(nick);
          break;
        }
      }
      return parts;
    }

    protected string BuildRegexp()
    {
      if (pattern == null)
      {
        string baseRegexp = @"[\S\s]+";

        string startDelimiter = null;
        string endDelimiter = null;

        foreach (string delimiter in this.delimiters)
        {
          if (string.IsNullOrEmpty(delimiter))
            continue;

          // Each pair's first char becomes an opening class member; a one-char entry adds no
          // closing char.
          startDelimiter += EscapeClassChar(delimiter[0]);
          if (delimiter.Length > 1)
            endDelimiter = EscapeClassChar(delimiter[1]) + endDelimiter;
        }

        // With one pair "()", "Bob (Bobby) Smith" gives "[\S\s]*[(]([\S\s]+)[)]", capturing
        // "Bobby"; text on either side of the brackets is optional. The greedy leading run makes
        // the last opening bracket with a closing one after it the one matched, so "A (x) B (y)"
        // gives "y".
        pattern = string.Format(@"{0}[{1}]({2})[{3}]",
        @"[\S\s]*", startDelimiter, baseRegexp, endDelimiter);
      }
      return pattern;
    }

    protected static string EscapeClassChar(char ch)
    {
      // These chars are special inside a character class, so they are escaped with a backslash.
      return @"\]^-".IndexOf(ch) >= 0 ? @"\" + ch : ch.ToString();
    }
  }
}
