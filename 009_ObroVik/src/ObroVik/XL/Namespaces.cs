// Namespaces the suite's files name in using directives; their types live in the files beside this one.
namespace ObroVik.XL { }
namespace ObroVik.XL.Enums { }
namespace ObroVik.XL.WorkbookEvents { }
namespace ObroVik.XL.XMP { }
