/*
 * Contract returning a double similarity score for a pair of strings.
 */
namespace MakeDiffs
{
    internal interface IStringSimilarity  
    {
        double Similarity(string s1, string s2);
    }
}
