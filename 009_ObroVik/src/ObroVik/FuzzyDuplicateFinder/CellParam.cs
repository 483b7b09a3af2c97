/*
 * Pairs a cell address string with its edit distance from the start string; Distance builds these
 * and filters them by Sensitivity.
 */
namespace ObroVik.FuzzyDuplicateFinder
{

[System.Runtime.InteropServices.ComVisible(false)]
    public class CellParam
    {
        public string Adress
        {
            get;
            set;
        }

        public int Distance
        {
            get;
            set;
        }

        public CellParam(string adress, int distance)
        {
            Adress = adress;
            Distance = distance;
        }
    }
}
