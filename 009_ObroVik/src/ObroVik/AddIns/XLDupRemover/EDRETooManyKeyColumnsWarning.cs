/*
 * A warning exception that passes its message unchanged to the add-in warning base.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLDupRemover
{
	[ComVisible(false)]
	class EDRETooManyKeyColumnsWarning : ObroVik.AddIns.XL.EAdxExcelAddinWarning
	{
		public EDRETooManyKeyColumnsWarning(string message)
			: base(message)
		{
		}
	}
}
