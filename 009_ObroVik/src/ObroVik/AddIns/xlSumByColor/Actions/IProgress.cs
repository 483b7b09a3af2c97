/*
 * Declares the sum-by-color callback type, which takes an object and a flag for refreshing only
 * text.
 */
using System;
using System.Windows.Forms;
using ObroVik.AddIns.PivotTableExpress.GUI;
using ObroVik.AddIns.PivotTableExpress.Classes;

namespace ObroVik.AddIns.xlSumByColor.Actions
{
    internal delegate void AfterFillColumnNamesDelegate(Object Obj, Boolean AOnlyRefreshText);
}
