// Namespaces Merge Same's manager names in using directives; it calls no type of them.
namespace Excel_Template { }
namespace Swop.Merge_Same { }
namespace Templates { }
