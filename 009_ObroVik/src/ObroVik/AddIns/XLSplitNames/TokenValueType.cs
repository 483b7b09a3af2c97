namespace ObroVik.AddIns.XLSplitNames
{
   /// <summary>
   /// Lists possible token values
   /// </summary>
   internal enum TokenValueType
   {
      /// <summary>
      /// The first five match NamePartValues bit for bit, so a token type can be cast to a name
      /// part.
      /// </summary>
      Prefix = 1,
      FirstName = 2,
      MiddleName = 4,
      LastName = 8,
      Suffix = 16,
      Unprocessed = 32,
      CommaSeparator = 64,
      Ignored = 128
   }
}
