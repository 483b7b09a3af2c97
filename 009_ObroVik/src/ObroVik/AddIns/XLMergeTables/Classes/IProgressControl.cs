/*
 * Abstracts a progress bar with a Minimum-to-Maximum range, a current Position and a Step
 * increment that PerformStep applies, so progress code can drive any control that implements it.
 */
using System.Windows.Forms;
using ObroVik.AddIns.PivotTableExpress.GUI;
using ObroVik.AddIns.PivotTableExpress.Classes;

namespace ObroVik.AddIns.XLMergeTables.Classes
{
    internal interface IProgressControl
    {
        int Minimum
        {
            get;
            set;
        }
        int Maximum
        {
            get;
            set;
        }
        int Position
        {
            get;
            set;
        }
        int Step
        {
            get;
            set;
        }
        void PerformStep();
    }

}
