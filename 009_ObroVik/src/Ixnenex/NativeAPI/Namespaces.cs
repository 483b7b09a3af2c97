// Namespaces the suite's files name in using directives; their types live in the files beside this one.
namespace Ixnenex.NativeAPI { }
namespace Ixnenex.NativeAPI.win { }
