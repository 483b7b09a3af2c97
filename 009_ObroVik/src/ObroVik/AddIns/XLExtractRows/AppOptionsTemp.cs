/*
 * Holds choices made for a source range: its address, header row count, a chosen column and the
 * columns switched off. ResetIfRangeChanged clears the column choices when a different address
 * comes in. The chosen column and the off list are matched by name against a SourceColumn list
 * whose inIndex values are treated as 1-based.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace ObroVik.AddIns.XLExtractRows
{
    class AppOptionsTemp
    {
        internal List<string> ListColumnsOff = new List<string>();

        internal string stRangeAddress { get; set;}
        internal int inHeaderRows { get; set;}
        internal string stColumn { get; set;}
        internal bool boTable { get; set; }

        internal bool CheckIsSameRange(string stRangeAddressNew)
        {
            // No stored address counts as a different range.
            if (stRangeAddress == null)
                return false;

            // The comparison is case-sensitive, so "A1" and "a1" differ.
            if (String.Compare(stRangeAddress, stRangeAddressNew, false) == 0)
                return true;//If equal
            else
                return false;//If not equal
        }

        internal void ResetIfRangeChanged(string stRangeAddressNew)
        {
            // A null stored address against a non-null new one counts as changed. The stored
            // address and boTable are left as they are.
            if (String.Compare(stRangeAddress, stRangeAddressNew, false) != 0)
            {
                inHeaderRows = 0;
                stColumn = null;
                ListColumnsOff.Clear();
            }
        }

        internal int GetColumnIndex(List<SourceColumn> SourceColumns)
        {
            foreach (SourceColumn objSourceColumn in SourceColumns)
            {
                // Returns the match's inIndex minus one, so inIndex 3 gives 2. No match gives 0,
                // the same as the first column.
                if (stColumn == objSourceColumn.stColumn)
                    return (objSourceColumn.inIndex - 1);
            }
            return 0;
        }

        internal void SetColumnIndex(List<SourceColumn> SourceColumns, int inColumn)
        {
            // inColumn is 1-based, so 1 selects SourceColumns[0]. A value of 0, or one greater
            // than Count, throws ArgumentOutOfRangeException.
            stColumn = SourceColumns[inColumn - 1].stColumn;
        }

        internal void SaveListColumnsOff(List<SourceColumn> SourceColumns)
        {
            // The list is rebuilt from scratch and holds the names of columns whose boUse is
            // false.
            ListColumnsOff.Clear();
            foreach (SourceColumn objSourceColumn in SourceColumns)
            {
                if (objSourceColumn.boUse == false)
                {
                    ListColumnsOff.Add(objSourceColumn.stColumn);
                }
            }
        }
        internal void LoadListColumnsOff(List<SourceColumn> SourceColumns)
        {
            // This only turns boUse off. Unlisted columns keep their current boUse, and only the
            // first column with a matching name is changed.
            foreach (string stColumn in ListColumnsOff)
            {
                foreach (SourceColumn objSourceColumn in SourceColumns)
                {
                    if (stColumn == objSourceColumn.stColumn)
                    {
                        objSourceColumn.boUse = false;
                        break;
                    }
                }//foreach (SourceColumn objSourceColumn in SourceColumns)
            }//foreach (string stColumn in ListColumnsOff)
        }
    }//class
}
