// Namespaces the tools name in using directives; no type of theirs is used.
namespace Ixnenex.Helper { }
namespace Ixnenex.Helper.Excel { }
namespace Ixnenex.Common.Win32 { }
