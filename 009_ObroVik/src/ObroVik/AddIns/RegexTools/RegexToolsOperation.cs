/*
 * Base class for the regex tools' operations. It walks a block of cell values in place and calls
 * the per-value Process on each one. It counts processed and changed values and checks for
 * cancellation after each row.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.RegexTools
{
    [ComVisible(false)]
    internal abstract class RegexToolsOperation
    {
        protected RegexTools regexTools;

        internal abstract bool Process(Excel.Range cell, ref SetValueResult result);

        internal RegexToolsOperation(RegexTools regexTools)
        {
            this.regexTools = regexTools;
        }

        internal virtual bool Process(object[,] values, ref long countChanges, ref long countProcessed,
            Func<bool> cancel)
        {
            if (values != null)
            {
                int rows = values.GetLength(0);
                int cols = values.GetLength(1);
                // Arrays read from Excel ranges are 1-based, so both loops run from 1 to the
                // length of their dimension.
                for (int i = 1; i <= rows; i++)
                {
                    for (int j = 1; j <= cols; j++)
                    {
                        object value = values[i, j];
                        Process(ref value);
                        countProcessed++;
                        // Object.Equals compares by value, so an identical string returned by an
                        // operation is not counted as a change.
                        if (!Object.Equals(value, values[i, j])) { countChanges++; }
                        values[i, j] = value;
                    }
                    if (cancel()) break;
                }
            }
            // Returns false when cancellation was requested, even if it came after the last row.
            return !cancel();
        }

        internal virtual void Process(ref object value)
        {
        }
    }
}
