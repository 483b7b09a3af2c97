// Namespaces the suite's files name in using directives; their types live in the files beside this one.
namespace ObroVik.AddIns.XL { }
namespace ObroVik.AddIns.XL.Classes { }
namespace ObroVik.AddIns.XL.Controls { }
namespace ObroVik.AddIns.XL.Data { }
namespace ObroVik.AddIns.XL.Dialogs { }
