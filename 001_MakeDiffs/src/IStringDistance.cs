/*
 * Contract returning a numeric distance between two strings as a double.
 */
namespace MakeDiffs
{
    internal interface IStringDistance
    {
        double Distance(string s1, string s2);
    }
}
