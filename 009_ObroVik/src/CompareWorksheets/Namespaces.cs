// Namespaces that only the compare tool's files name in using directives; no type of theirs is used.
namespace ObroVik.Helpers.Dispatching { }
namespace ObroVik.Diff { }
namespace ObroVik.ControlAutomation { }
namespace ObroVik.AddIns.Serialization { }
namespace ObroVik.OpenXML { }
namespace Ixnenex.US.ThreadUtils { }
namespace Ixnenex.CommonUsLib.Dispatcher { }
namespace CompareWorksheets.Settings { }
namespace CompareWorksheets.Properties { }
