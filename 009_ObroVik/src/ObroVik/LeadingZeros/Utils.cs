/*
 * Declares an empty internal helper class for the leading-zeros feature, hidden from COM.
 */
using ExcelAPI = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
namespace ObroVik.LeadingZeros {
	[ComVisible(false)]
	internal class Utils {
	}
}
