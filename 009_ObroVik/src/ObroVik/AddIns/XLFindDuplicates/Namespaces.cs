// Namespaces the tool's files name in using directives; nothing of theirs is read.
namespace ObroVik.AddIns.XLFindDuplicates.Properties { }
