/*
 * Supplies the broken-links add-in's icons, each as a Styles.SpriteSet that holds one image per
 * display scaling step. Every property builds its set the first time it is read, filling it from
 * AddinImages resources. It then keeps the set in a private static field and returns that same
 * instance on every later read, so all callers share one object per icon. The worksheet,
 * broken-link and empty sets fill eight steps, from 100 to 350 percent. The five link-type sets
 * fill seven, stopping at 300.
 */
namespace ObroVik.AddIns.xlFindBrokenLinks
{
  internal class DPIImages
  {
    #region Attributes

    /// <summary>
    /// Backing cache for Broken_link; it stays null until the first read of the property.
    /// </summary>
    private static Styles.SpriteSet broken_link;
    public static Styles.SpriteSet Broken_link
    {
      get
      {
        // The set is built only while the cache is null; once assigned, later reads skip this
        // block and get the already filled instance back.
        if (broken_link == null)
        {
          broken_link = new Styles.SpriteSet();
          // Resource suffixes grow in step with the scaling percentage of the slot they fill: 16
          // at 100 percent, then 16 × 1.25 = 20 for Sprite125, 16 × 1.5 = 24 for Sprite150, up to
          // 16 × 3.5 = 56 for Sprite350.
          broken_link.Sprite100 = AddinImages.fbl_brokenlink_16;
          broken_link.Sprite125 = AddinImages.fbl_brokenlink_20;
          broken_link.Sprite150 = AddinImages.fbl_brokenlink_24;
          broken_link.Sprite175 = AddinImages.fbl_brokenlink_28;
          broken_link.Sprite200 = AddinImages.fbl_brokenlink_32;
          broken_link.Sprite250 = AddinImages.fbl_brokenlink_40;
          broken_link.Sprite300 = AddinImages.fbl_brokenlink_48;
          broken_link.Sprite350 = AddinImages.fbl_brokenlink_56;
        }
        return broken_link;
      }
    }

    /// <summary>
    /// Backing cache for Empty; its set follows the same eight-step pattern as the broken-link and
    /// worksheet sets.
    /// </summary>
    private static Styles.SpriteSet empty;
    public static Styles.SpriteSet Empty
    {
      get
      {
        if (empty == null)
        {
          empty = new Styles.SpriteSet();
          empty.Sprite100 = AddinImages.empty_16;
          empty.Sprite125 = AddinImages.empty_20;
          empty.Sprite150 = AddinImages.empty_24;
          empty.Sprite175 = AddinImages.empty_28;
          empty.Sprite200 = AddinImages.empty_32;
          empty.Sprite250 = AddinImages.empty_40;
          empty.Sprite300 = AddinImages.empty_48;
          empty.Sprite350 = AddinImages.empty_56;
        }
        return empty;
      }
    }

    /// <summary>
    /// Backing cache for LinkTypeReference; this and the other link-type caches below are filled
    /// from resources named by percentage rather than by the 16-based suffix.
    /// </summary>
    private static Styles.SpriteSet linkTypeReference;
    public static Styles.SpriteSet LinkTypeReference
    {
      get
      {
        if (linkTypeReference == null)
        {
          linkTypeReference = new Styles.SpriteSet();
          linkTypeReference.Sprite100 = AddinImages.linktype_reference_100;
          linkTypeReference.Sprite125 = AddinImages.linktype_reference_125;
          linkTypeReference.Sprite150 = AddinImages.linktype_reference_150;
          linkTypeReference.Sprite175 = AddinImages.linktype_reference_175;
          linkTypeReference.Sprite200 = AddinImages.linktype_reference_200;
          linkTypeReference.Sprite250 = AddinImages.linktype_reference_250;
          // No Sprite350 is assigned here or in the other link-type sets, so that slot keeps
          // whatever a new Styles.SpriteSet holds by default.
          linkTypeReference.Sprite300 = AddinImages.linktype_reference_300;
        }
        return linkTypeReference;
      }
    }

    private static Styles.SpriteSet linkTypeFile;
    public static Styles.SpriteSet LinkTypeFile
    {
      get
      {
        if (linkTypeFile == null)
        {
          linkTypeFile = new Styles.SpriteSet();
          linkTypeFile.Sprite100 = AddinImages.linktype_file_100;
          linkTypeFile.Sprite125 = AddinImages.linktype_file_125;
          linkTypeFile.Sprite150 = AddinImages.linktype_file_150;
          linkTypeFile.Sprite175 = AddinImages.linktype_file_175;
          linkTypeFile.Sprite200 = AddinImages.linktype_file_200;
          linkTypeFile.Sprite250 = AddinImages.linktype_file_250;
          linkTypeFile.Sprite300 = AddinImages.linktype_file_300;
        }
        return linkTypeFile;
      }
    }

    private static Styles.SpriteSet linkTypeSheet;
    public static Styles.SpriteSet LinkTypeSheet
    {
      get
      {
        if (linkTypeSheet == null)
        {
          linkTypeSheet = new Styles.SpriteSet();
          linkTypeSheet.Sprite100 = AddinImages.linktype_sheet_100;
          linkTypeSheet.Sprite125 = AddinImages.linktype_sheet_125;
          linkTypeSheet.Sprite150 = AddinImages.linktype_sheet_150;
          linkTypeSheet.Sprite175 = AddinImages.linktype_sheet_175;
          linkTypeSheet.Sprite200 = AddinImages.linktype_sheet_200;
          linkTypeSheet.Sprite250 = AddinImages.linktype_sheet_250;
          linkTypeSheet.Sprite300 = AddinImages.linktype_sheet_300;
        }
        return linkTypeSheet;
      }
    }

    /// <summary>
    /// Backing cache for LinkTypeUnknown, built in the same lazy way as the other link-type sets.
    /// </summary>
    private static Styles.SpriteSet linkTypeUnknown;
    public static Styles.SpriteSet LinkTypeUnknown
    {
      get
      {
        if (linkTypeUnknown == null)
        {
          linkTypeUnknown = new Styles.SpriteSet();
          linkTypeUnknown.Sprite100 = AddinImages.linktype_unknown_100;
          linkTypeUnknown.Sprite125 = AddinImages.linktype_unknown_125;
          linkTypeUnknown.Sprite150 = AddinImages.linktype_unknown_150;
          linkTypeUnknown.Sprite175 = AddinImages.linktype_unknown_175;
          linkTypeUnknown.Sprite200 = AddinImages.linktype_unknown_200;
          linkTypeUnknown.Sprite250 = AddinImages.linktype_unknown_250;
          linkTypeUnknown.Sprite300 = AddinImages.linktype_unknown_300;
        }
        return linkTypeUnknown;
      }
    }

    /// <summary>
    /// Backing cache for LinkTypeAll, built in the same lazy way as the other link-type sets.
    /// </summary>
    private static Styles.SpriteSet linkTypeAll;
    public static Styles.SpriteSet LinkTypeAll
    {
      get
      {
        if (linkTypeAll == null)
        {
          linkTypeAll = new Styles.SpriteSet();
          linkTypeAll.Sprite100 = AddinImages.linktype_all_100;
          linkTypeAll.Sprite125 = AddinImages.linktype_all_125;
          linkTypeAll.Sprite150 = AddinImages.linktype_all_150;
          linkTypeAll.Sprite175 = AddinImages.linktype_all_175;
          linkTypeAll.Sprite200 = AddinImages.linktype_all_200;
          linkTypeAll.Sprite250 = AddinImages.linktype_all_250;
          linkTypeAll.Sprite300 = AddinImages.linktype_all_300;
        }
        return linkTypeAll;
      }
    }

    /// <summary>
    /// Backing cache for Worksheet; like Broken_link and Empty it fills all eight slots up to
    /// Sprite350.
    /// </summary>
    private static Styles.SpriteSet worksheet;
    public static Styles.SpriteSet Worksheet
    {
      get
      {
        if (worksheet == null)
        {
          worksheet = new Styles.SpriteSet();
          worksheet.Sprite100 = AddinImages.worksheet_16;
          worksheet.Sprite125 = AddinImages.worksheet_20;
          worksheet.Sprite150 = AddinImages.worksheet_24;
          worksheet.Sprite175 = AddinImages.worksheet_28;
          worksheet.Sprite200 = AddinImages.worksheet_32;
          worksheet.Sprite250 = AddinImages.worksheet_40;
          worksheet.Sprite300 = AddinImages.worksheet_48;
          worksheet.Sprite350 = AddinImages.worksheet_56;
        }
        return worksheet;
      }
    }
    
    #endregion
  }
}
