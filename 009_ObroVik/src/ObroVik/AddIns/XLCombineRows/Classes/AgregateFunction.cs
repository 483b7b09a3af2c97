/*
 * Public copy of the same choices, kept out of COM by ComVisible(false).
 */
namespace ObroVik.AddIns.XLCombineRows.Classes
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum AgregateFunction
	{
		/// <summary>
		/// Same order as the other enum, so equal names share values 0 through 9.
		/// </summary>
		NONE, AVERAGE, COUNT, COUNTA, MAX, MIN, PRODUCT, STDV_P, STDV_S, SUM
	}
}
