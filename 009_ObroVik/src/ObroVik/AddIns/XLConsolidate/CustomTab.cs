using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>A page of the wizards (CwwWizard); the wizard reads its buttons and caption.</summary>
	[System.ComponentModel.ToolboxItem(false), System.Runtime.InteropServices.ComVisible(false)]
	public class CustomTab : UserControl
	{
		internal CwwWizard owner;
		internal StepsPainter StepsPainter;

		public CustomTab() { }

		public CustomTab(CwwWizard wizard, WizardTabId id)
		{
			owner = wizard;
			Id = id;
			StepsPainter = new StepsPainter(this, wizard.Step(id), wizard.Steps, true);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WizardTabId Id { get; set; }
		public int DPI { get { return owner != null ? owner.DPI : (int)DPIUtils.DPI; } }

		internal virtual void Initialize() { }
		internal new virtual bool Validate() { return true; }

		public virtual bool SelectionManagerEnabled { get { return false; } }
		public virtual string CaptionBackButton { get { return Localization.ui.btnBack; } }
		public virtual string CaptionNextButton { get { return Localization.ui.btnNext; } }
		public virtual string CaptionCancelButton { get { return Localization.ui.btnCancel; } }
		public virtual bool BackButtonVisible { get { return true; } }
		public virtual bool NextButtonVisible { get { return true; } }
		public virtual bool CancelButtonVisible { get { return true; } }
		public virtual bool BarVisible { get { return false; } }
	}
}
