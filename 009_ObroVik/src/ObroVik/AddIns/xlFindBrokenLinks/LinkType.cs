namespace ObroVik.AddIns.xlFindBrokenLinks
{
  /// <summary>What a link points at: a formula reference to another workbook, or a hyperlink to a file, a cell of this workbook or an e-mail address; xlAll stands for every kind.</summary>
  public enum LinkType
  {
    xlAll,
    xlReference,
    xlLinkToFile,
    xlLinkToCell,
    xlLinkToEmail
  }

  /// <summary>The state a link check gives: Valid (also named Ok, one value) the target exists, WrongDir/WrongFile/WrongSheet the part that is missing, NotSupported a target the tool can't check (web address, e-mail).</summary>
  public enum LinkState
  {
    Valid,
    Ok = Valid,
    WrongDir,
    WrongFile,
    WrongSheet,
    NotSupported
  }
}
