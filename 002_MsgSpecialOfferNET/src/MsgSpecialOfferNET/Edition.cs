namespace MsgSpecialOfferNET
{
    internal enum Edition
    {
        /// <summary>
        /// Members are lower-case, so their names as text are "personal" and "business".
        /// </summary>
        personal,
        business
    }
}
