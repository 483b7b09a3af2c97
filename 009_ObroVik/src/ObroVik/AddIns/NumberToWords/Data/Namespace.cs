// adxRegistry names this namespace; none of its types is read.
namespace ObroVik.AddIns.NumberToWords.Data { }
