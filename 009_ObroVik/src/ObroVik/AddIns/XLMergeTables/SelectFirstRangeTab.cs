using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>Step 1: the main table's range; the wizard's master range item reads and writes textBoxRange.</summary>
	public class SelectFirstRangeTab : CustomTab
	{
		private readonly MtwWizard owner;
		public ObroVik.AddIns.AdxControls.TextBox textBoxRange;

		public SelectFirstRangeTab(MtwWizard wizard) : base(wizard)
		{
			owner = wizard;
			ID = 1;
			stepsPainter.LineStep = ID;
			textBoxRange = new ObroVik.AddIns.AdxControls.TextBox { Location = new System.Drawing.Point(18, 60), Width = 400, Name = "textBoxRange" };
			Controls.Add(textBoxRange);
			SetCaption(ui.txtSelectFirstRangeTab);
		}

		internal override void Initialize()
		{
			// Fills from the selection only when no range is set yet, so coming back to this step
			// keeps the chosen range.
			if (owner.selectRangeControllerItemMaster.IsEmptyRange())
				owner.selectRangeControllerItemMaster.ResetFromSelection();
		}

		internal override void SetRangeAddress(string address)
		{
			owner.selectRangeControllerItemMaster.Reset(address);
		}

		/// <summary>The main table must be a range with data.</summary>
		internal override bool Validate()
		{
			// Fails also when the process has no master table or selection, even if the range item
			// holds an address.
			if (owner.selectRangeControllerItemMaster.IsEmptyRange() || ActionProcess.Instance.MasterTable == null || ActionProcess.Instance.MasterTable.Selection == null)
			{
				Messages.ShowWarning(AddinImages.merge_tables_all_16_64, messages.msgSelectMasterTable, strings.ProductNameShort);
				return false;
			}
			return true;
		}
	}
}
