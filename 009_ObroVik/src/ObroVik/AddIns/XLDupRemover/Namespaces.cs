// Namespaces the tool's files name in using directives; nothing of theirs is read.
namespace ObroVik.AddIns.XLDupRemover.Core { }
namespace ObroVik.AddIns.XLDupRemover.Forms { }
namespace ObroVik.AddIns.XLDupRemover.Options { }
namespace ObroVik.AddIns.XLDupRemover.Properties { }
namespace ObroVik.AddIns.CopyMoveRows { }
namespace ObroVik.AddIns.Commands { }
namespace ObroVik.AddIns.JobQueue { }
namespace ObroVik.AddIns.Diagnostic { }
namespace ObroVik.Diagnostics.EventLog { }
namespace ObroVik.Loggers { }
namespace Ixnenex.XL_DupRemover.UI.Form { }
namespace ObroVik.AddIns.Forms.TreeList { }
