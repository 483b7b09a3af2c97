// Namespaces the Combine Rows files name in their usings.
namespace ObroVik.AddIns.Utils { }
