/*
 * Three outcome codes: isOK 0, isReadOnly 1 and isFormula 2.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.RegexTools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SetValueResult
    {
        isOK = 0,
        isReadOnly,
        isFormula
    } ;
}
