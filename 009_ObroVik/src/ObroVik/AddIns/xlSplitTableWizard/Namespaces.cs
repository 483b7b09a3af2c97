// Namespaces Split Table's files name in using directives; the files call no type of them.
namespace ObroVik.AddIns.xlSplitTableWizard.HelpFunctions { }
namespace ObroVik.AddIns.xlSplitTableWizard.Modes { }
namespace ObroVik.AddIns.xlSplitTableWizard.Settings { }
namespace IxneNex.Common { }
