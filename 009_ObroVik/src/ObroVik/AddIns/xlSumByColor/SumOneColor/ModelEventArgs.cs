/*
 * Event data that carries no fields; ComVisible(false) hides the type from COM clients.
 */
using System;

namespace ObroVik.AddIns.xlSumByColor.SumOneColor
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ModelEventArgs : System.EventArgs
	{
		#region Constructor
		public ModelEventArgs() : base()
		{
		}
		#endregion Constructor
	}
}
