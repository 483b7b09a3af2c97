namespace ObroVik.AddIns.XLMergeTables
{
   // All the images used by the add-in
   internal enum AddinImagesKind
   {
      Help = 0,
      Info = 1,
      Mail = 2,
      Key = 3,
      HelpBigOrange = 4,
      HelpSmallOrange = 5,
      TipSmallGray = 6,
      TipSmallOrange = 7,
      Update = 8,
      Equal = 9,
      Grip = 10,
      Informer = 11,
   }
}
