/*
 * Holds one token's text together with its TokenValueType; both can be changed after construction.
 */
namespace ObroVik.AddIns.XLSplitNames
{
    internal class TokenCollectionItem
    {
        public TokenCollectionItem(string AValue, TokenValueType ATokenType)
        {
            TokenValue = AValue;
            TokenType = ATokenType;
        }

        public string TokenValue { get; set; }
        public TokenValueType TokenType { get; set; }

    }
}
