/*
 * Declares a callback type that takes an object and a flag for refreshing only text.
 */
using System;
using System.Windows.Forms;
using ObroVik.AddIns.PivotTableExpress.GUI;
using ObroVik.AddIns.PivotTableExpress.Classes;

namespace ObroVik.AddIns.XLMergeTables.Actions
{
    internal delegate void AfterFillColumnNamesDelegate(Object Obj, Boolean AOnlyRefreshText);
}
