/*
 * Holds the result of one consolidation run: the destination range and counts of source and
 * processed sheets. Setting DestinationRange releases the COM range it replaces, and Clear relies
 * on that to release it while zeroing the counts.
 */
using System;

using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLConsolidate
{
	#region ActionResult class

	[ComVisible(false)]
	internal sealed class ActionResult
	{
		#region Properties

		private Range destinationRange;

		public Range DestinationRange
		{
			get { return this.destinationRange; }
			set
			{
				if (this.destinationRange != null)
					Marshal.ReleaseComObject(this.destinationRange);

				this.destinationRange = value;
			}
		}

		public int SourceSheetsCount { get; set; }

		public int ProcessedSheetsCount { get; set; }

		public void Clear()
		{
			this.DestinationRange = null;
			this.SourceSheetsCount = 0;
			this.ProcessedSheetsCount = 0;
		}
		#endregion
	}
	#endregion
}
