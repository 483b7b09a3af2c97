// A namespace that only Text to Date's manager names in its usings; none of its types is read.
namespace adxloc { }
