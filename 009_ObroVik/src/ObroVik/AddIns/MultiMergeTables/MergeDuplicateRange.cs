/*
 * Buffers the extra rows produced when several lookup rows match one master row. The constructor
 * claims the rows still in the Duplicated state and sizes a one-based buffer. UpdateValues fills
 * one buffer column per lookup column from the lookup data. CopyValuesTo or SetData then moves the
 * buffer into a larger array or straight onto a sheet range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Office.Interop.Excel;

using CvErr = ObroVik.AddIns.Common.ExcelHelper;

namespace ObroVik.AddIns.MultiMergeTables {

    [ComVisible(false)]
    internal class MergeDuplicateRange
    {
        private object[,] values;
        private List<MergeDataRow> rows;
        private bool updateStatus;
        private int statusColumn = -1;
        private int masterJoinID = -1;

        #region Internal properties
        internal int RowsCount
        {
            get
            {
                return rows.Count;
            }
        }
        internal int MasterID
        {
            get { return masterJoinID; }
        }
        #endregion

        internal MergeDuplicateRange(MergeDuplicateTable owner, List<MergeDataRow> duplicates, int columnsCount)
        {
            rows = new List<MergeDataRow>();

            // Only rows still marked Duplicated are taken, and each is set to Joined, so a row
            // cannot end up in two ranges.
            duplicates.ForEach(d =>
            {
                if (d.State == DataRowState.Duplicated)
                {
                    d.State = DataRowState.Joined;
                    rows.Add(d);
                }
            });

            // With no rows taken, values stays null, MasterID stays -1 and CopyValuesTo writes
            // nothing.
            if (rows.Count > 0)
            {
                values = (object[,])Array.CreateInstance(typeof(object), new int[2] { rows.Count, columnsCount }, new int[2] { 1, 1 });
                // The status mark goes in the last buffer column, so columnsCount must already
                // include room for it when the option is on.
                statusColumn = Options.Instance.AddStatusColumn ? values.GetLength(1) : -1;
                // The master link is taken from the first claimed row.
                masterJoinID = rows[0].JoinID;
            }

            updateStatus = statusColumn >= 0;
        }

        /// <summary>
        /// Copies, for each buffered row, the lookup cell at that row's ID into buffer column
        /// masterID. The status text is written only on the first call, because updateStatus is
        /// cleared at the end.
        /// </summary>
        internal void UpdateValues(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn)
        {
            object value = null;
            int row = 1;
            rows.ForEach(lrow =>
            {
                value = lookupColumn.Values[lrow.ID, 1];
                if (value is int) {
                    values[row, masterID] = ExcelHelperLocal.CreateCVErr((int)value);
                } else
                values[row, masterID] = value;

                if (updateStatus && statusColumn > 0)
                {
                    values[row, statusColumn] = Localization.ui.IsDuplicate;
                }
                row++;
            });
            updateStatus = false;
        }

        /// <summary>
        /// Appends the buffer to dest starting at startRow, with the same column indexes, and
        /// advances startRow past it; for example, three rows starting at 5 fill rows 5 to 7 and
        /// leave startRow at 8.
        /// </summary>
        internal void CopyValuesTo(object[,] dest, ref int startRow)
        {
            object value = null;
            if (values != null)
            {
                for (int row = 1; row <= values.GetLength(0); row++)
                {
                    for (int col = 1; col <= values.GetLength(1); col++)
                    {
                        value = values[row, col];
                        if (value is int) {
                            dest[startRow, col] = ExcelHelperLocal.CreateCVErr((int)value);
                        }
                        else
                            dest[startRow, col] = value;
                    }
                    startRow++;
                }
            }
        }

        /// <summary>
        /// The range must match the buffer's shape. When the option is off, Color.Empty is passed
        /// in place of the extra-rows colour.
        /// </summary>
        internal void SetData(Range range)
        {
            range.set_Value(Type.Missing, values);

            CvErr.FillBackground(range, 
                Options.Instance.SetColorForAdditionalRows ? Options.Instance.AdditionalRowsColor : Color.Empty);
        }
    }
}
