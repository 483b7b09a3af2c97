using System;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>The item whose select-range dialog opens or closes.</summary>
	public class ShowSelectRangeDialogEventArgs : EventArgs
	{
		public SelectRangeControllerItem Item { get; private set; }
		public ShowSelectRangeDialogEventArgs(SelectRangeControllerItem item) { Item = item; }
	}
}
