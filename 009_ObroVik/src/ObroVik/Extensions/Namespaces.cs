// Namespaces the suite's files name in using directives; their types live in the files beside this one.
namespace ObroVik.Extensions { }
namespace ObroVik.Extensions.Math { }
namespace ObroVik.Extensions.Text { }
