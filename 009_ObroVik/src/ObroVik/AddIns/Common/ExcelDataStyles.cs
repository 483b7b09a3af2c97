using System.Collections.Generic;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// The styles of an Excel XML table by ID, in the order they were added (a parent before its children).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ExcelDataStyles : Dictionary<string, ExcelDataStyle>
    {
    }
}
