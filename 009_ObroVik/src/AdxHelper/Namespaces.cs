// Namespaces the suite's files name in using directives; their types live in the files beside this one.
namespace AdxHelper { }
namespace AdxHelper.Excel { }
namespace AdxHelper.Other { }
namespace AdxHelper.Windows.App { }
namespace AdxHelper.XL { }
