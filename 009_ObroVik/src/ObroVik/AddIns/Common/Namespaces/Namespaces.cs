// Namespaces the suite's files name in using directives; their types live in the files beside this one.
namespace ObroVik.AddIns.Common.Ads { }
namespace ObroVik.AddIns.Common.AdxDlgSelectRange { }
namespace ObroVik.AddIns.Common.Controls { }
namespace ObroVik.AddIns.Common.Controls.Dialogs { }
namespace ObroVik.AddIns.Common.DPICompatibility { }
namespace ObroVik.AddIns.Common.Glyphs { }
namespace ObroVik.AddIns.Common.Helpers { }
namespace ObroVik.AddIns.Common.IO { }
namespace ObroVik.AddIns.Common.Network { }
namespace ObroVik.AddIns.Common.RegEx { }
namespace ObroVik.AddIns.Common.Ribbon { }
namespace ObroVik.AddIns.Common.UI { }
namespace ObroVik.AddIns.Common.Windows { }
namespace ObroVik.AddIns.Common.XL { }
