// Namespaces that only the Regex Tools pane (and Extract Substrings: Localization) names in its usings; none of their types is read.
namespace ObroVik.AddIns.Nonvisual { }
namespace ObroVik.AddIns.XMP { }
namespace ObroVik.AddIns.XML.EventsCollector { }
namespace ObroVik.AddIns.ExcelDataExtractor { }
namespace XLTools { }
namespace ObroVik.AddIns { static class Consts { internal static int GetDefaultPanelWidth(int dpi) { return ObroVik.AddIns.Common.DPIUtils.GetDefaultPanelWidth(dpi); } } }
namespace Localization { }
