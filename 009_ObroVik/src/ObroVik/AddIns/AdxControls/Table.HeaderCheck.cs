namespace ObroVik.AddIns.AdxControls
{
	public partial class Table
	{
		/// <summary>On: a node's check sets the header check box from all top nodes. Off: the owner sets HeaderCheckState itself.</summary>
		public bool AutoUpdateHeaderCheckbox { get; set; } = true;

		/// <summary>Off while a derived table sets the header state itself from the nodes.</summary>
		protected bool raiseAutoCheck = true;
	}
}
