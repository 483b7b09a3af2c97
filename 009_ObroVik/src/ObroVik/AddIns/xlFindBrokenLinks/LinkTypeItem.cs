/*
 * Pairs a LinkType with a localized caption that ToString returns.
 */
using ObroVik.AddIns.xlFindBrokenLinks.Localization;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public class LinkTypeItem
  {
    public LinkTypeItem(LinkType id)
    {
      ID = id;

      switch (id)
      {
        case LinkType.xlReference:
          text = ui.linkTypeReference;
          break;
        
        case LinkType.xlLinkToFile:
          text = ui.linkTypeFile;
          break;
        
        // Cell links are shown with the "this document" caption.
        case LinkType.xlLinkToCell:
          text = ui.linkTypeThisDocument;
          break;
        
        // Any other value, including one outside the named cases, gets the "all" caption.
        default:
          text = ui.linkTypeAll;
          break;
      }
    }

    private string text;
    public override string ToString()
    {
      return text;
    }

    #region Attrbutes

    public LinkType ID { get; private set; }

    #endregion
  }
}
