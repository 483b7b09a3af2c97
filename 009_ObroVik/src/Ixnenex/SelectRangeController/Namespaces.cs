// Namespaces the suite's files name in using directives; the files call no type of them.
namespace Ixnenex.SelectRangeController { }
