// Namespaces the suite's files name in using directives; their types live in the files beside this one.
namespace ObroVik.AddIns.Templates.ActivationWizard { }
namespace ObroVik.AddIns.Templates.CommonDialogs { }
namespace ObroVik.AddIns.Templates.Comparison { }
namespace ObroVik.AddIns.Templates.Core { }
namespace ObroVik.AddIns.Templates.CustomControls.CollectionsListView { }
namespace ObroVik.AddIns.Templates.Data { }
namespace ObroVik.AddIns.Templates.Dialogs { }
namespace ObroVik.AddIns.Templates.Globalization.AdxHelper { }
namespace ObroVik.AddIns.Templates.SelectRangeController { }
namespace ObroVik.AddIns.Templates.Wizard { }
namespace ObroVik.AddIns.Controllers.Data { }
namespace ObroVik.AddIns.Controllers.Helpers { }
namespace ObroVik.Controllers.Templates { }
namespace AddIns.Templates.IdleDetection { }
namespace AddIns.Templates.Localization { }
