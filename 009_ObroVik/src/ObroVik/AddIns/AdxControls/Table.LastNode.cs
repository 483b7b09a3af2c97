namespace ObroVik.AddIns.AdxControls
{
	public partial class Table
	{
		/// <summary>The last top-level node, or null when the table is empty.</summary>
		public TableNode LastNode { get { return nodes.Count > 0 ? nodes[nodes.Count - 1] : null; } }
	}
}
