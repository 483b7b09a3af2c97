using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// One step the DataManager applies to every value of the range (trim spaces, change case...).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal abstract class DataManagerOperation
    {
        protected DataManager dataManager;

        internal DataManagerOperation(DataManager dataManager)
        {
            this.dataManager = dataManager;
        }

        internal abstract bool Process(Excel.Range cell, ref SetValueResult result);

        internal abstract void Process(ref object value);
    }
}
