// Namespaces the suite's files name in using directives; the files call no type of them.
namespace Ixnenex.Helper { }
namespace Ixnenex.Helper.Excel { }
namespace Ixnenex.Helper.XL { }
namespace Ixnenex.Helper.ObroVik { }
