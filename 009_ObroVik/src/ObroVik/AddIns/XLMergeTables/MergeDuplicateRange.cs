/*
 * Builds a block of extra output rows for lookup rows that share a key. The constructor claims
 * only rows still in the Duplicated state and switches them to Joined so no later range takes them
 * again. It sizes a 1-based grid of rows × columnsCount and takes MasterID from the first claimed
 * row's JoinID. UpdateValues fills one grid column per call from a lookup column, and CopyValuesTo
 * or SetData then output the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeDuplicateRange
    {
        private Object[,] values;
        private List<MergeDataRow> rows;
        /// <summary>
        /// Set to the last grid column when the status option is on, otherwise -1; with
        /// columnsCount 6 it is 6.
        /// </summary>
        private int statusColumn = -1;
        private bool updateStatus;
        /// <summary>
        /// Stays -1 when no row was claimed.
        /// </summary>
        private int masterJoinID = -1;

        internal int RowsCount
        {
            get { return rows.Count; }
        }

        internal int MasterID
        {
            get { return masterJoinID; }
        }

        internal MergeDuplicateRange(MergeDuplicateTable owner, List<MergeDataRow> duplicates, int columnsCount)
        {
            rows = new List<MergeDataRow>();

            duplicates.ForEach(delegate(MergeDataRow d)
            {
                if (d.State == DataRowState.Duplicated)
                {
                    d.State = DataRowState.Joined;
                    rows.Add(d);
                }
            });

            // With no claimed rows, values stays null and CopyValuesTo writes nothing.
            if (rows.Count > 0)
            {
                values = (Object[,])Array.CreateInstance(typeof(Object), new int[]{rows.Count, columnsCount}, new int[]{1, 1});
                statusColumn = Options.Instance.AddStatusColumn ? values.GetLength(1) : -1;
                masterJoinID = rows[0].JoinID;
            }
            updateStatus = (statusColumn >= 0);
        }

        /// <summary>
        /// Copies the grid row by row into dest, keeping the same column indexes, and advances
        /// startRow through ref so successive ranges stack. For example, startRow 10 with 3 rows
        /// fills rows 10–12 and leaves startRow at 13.
        /// </summary>
        internal void CopyValuesTo(Object[,] dest, ref int startRow)
        {
            Object val = null;
            if (values != null)
            {
                // Values is 2d array we need to copy content to the resulting 2d array by rows.
                for (int r = 1; r <= values.GetLength(0); r++)
                {
                    for (int c = 1; c <= values.GetLength(1); c++)
                    {
                        val = values[r, c];
                        // Int32 values stand for error cells, so they are written out as the same
                        // error rather than as numbers.
                        if (val is Int32)
                        {
                            dest[startRow, c] = ExcelHelper.CreateCVErr((int)val);
                        }
                        else
                        {
                            dest[startRow, c] = val;
                        }
                    }
                    startRow++;
                }
            }
            
        }

        /// <summary>
        /// Each claimed row's ID indexes the lookup column's buffer, and masterID is the grid
        /// column written. Int values become CVErr errors, as in CopyValuesTo. The status text is
        /// written on the first call only, because updateStatus is cleared at the end.
        /// </summary>
        internal void UpdateValues(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn)
        {
            object val = null;

            int index = 1;
            rows.ForEach(delegate(MergeDataRow lrow)
            {
                val = lookupColumn.Values[lrow.ID, 1];
                if (val is int)
                {
                    values[index, masterID] = ExcelHelper.CreateCVErr((int)val);
                }
                else
                {
                    values[index, masterID] = val;
                }

                if (updateStatus && statusColumn > 0)
                {
                    values[index, statusColumn] = ui.IsDuplicate;
                }

                index++;
            });
            updateStatus = false;
        }

        /// <summary>
        /// The range must match the grid's shape; its background gets the additional-rows color, or
        /// Color.Empty when that option is off.
        /// </summary>
        internal void SetData(Microsoft.Office.Interop.Excel.Range range)
        {
            range.set_Value(Type.Missing, values);

            ExcelHelper.FillBackground(range, Options.Instance.SetColorForAdditionalRows ? Options.Instance.AdditionalRowsColor : System.Drawing.Color.Empty); 
        }
    }
}
