// Namespaces that only the substring tools name in their usings; none of their types is read.
namespace RallaTec.Helpers { }
namespace ObroVik.SubstringOperations.Common { }
