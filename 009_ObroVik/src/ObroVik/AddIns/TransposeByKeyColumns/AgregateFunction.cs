/*
 * Names the ten aggregate choices used for transposing by key columns; internal, so only this
 * assembly sees it.
 */
namespace ObroVik.AddIns.TransposeByKeyColumns
{
	internal enum AgregateFunction
	{
		/// <summary>
		/// NONE is value 0, so it is the default of any unset field of this type.
		/// </summary>
		NONE, AVERAGE, COUNT, COUNTA, MAX, MIN, PRODUCT, STDV_P,	STDV_S, SUM
	}
}
