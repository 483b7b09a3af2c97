using System;
using ObroVik.AddIns.Controllers;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
    internal partial class ActionProcess {
        /// <summary>
        /// Puts the address picked in the range dialog into the wizard's master or lookup range box; its address-changed
        /// handler then sets the table's selection. done gets the new range when the address was taken.
        /// </summary>
        private void TryUpdateSelection(string address, bool isMaster, Action<Excel.Range> done, bool select) {
            MtwWizard wizard = MtwWizard.Instance;
            if (wizard == null) {
                return;
            }
            SelectRangeControllerItem item = isMaster ? wizard.selectRangeControllerItemMaster : wizard.selectRangeControllerItemLookup;
            if (item.SetAddress(address, select, true, false) && done != null) {
                done(item.GetRange());
            }
        }
    }
}
