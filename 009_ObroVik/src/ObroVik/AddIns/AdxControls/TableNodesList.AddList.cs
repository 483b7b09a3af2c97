using System.Collections.Generic;

namespace ObroVik.AddIns.AdxControls
{
	public partial class TableNodesList
	{
		/// <summary>Adds the nodes of a list built apart (new TableNodesList(table, parent)), in order.</summary>
		public void Add(TableNodesList nodes)
		{
			AddRange(nodes);
		}
	}
}
