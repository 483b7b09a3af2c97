/*
 * Scans the values of an Excel range for strings that are close to a start string, and returns
 * their cell addresses with Levenshtein distances. Callers set StartString, StartStringLen,
 * StartAdressShort, Sensitivity and RefStyle before calling GetDistanceList. GetDistanceList
 * stores the range geometry in private static fields, picks one of four scanners by reference
 * style and column count, then keeps only results whose distance is at most Sensitivity. All
 * settings are static, so one search runs at a time.
 */
namespace ObroVik.FuzzyDuplicateFinder {

    using System;
    using System.Collections.Generic;
    using Microsoft.Office.Interop.Excel;
    using ObroVik.AddIns.Templates;
    using ObroVik.AddIns.XL;

    /// <summary>
    /// Distance class
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Distance
    {
        /// <summary>
        /// Must match the address format the scanners produce, such as "C12" or "R12C3", or the
        /// start cell is not skipped.
        /// </summary>
        public static string StartAdressShort {get;set;}
        public static string StartString {get;set;}
        /// <summary>
        /// Must equal StartString.Length, because getLevensteinDistance indexes StartString up to
        /// this value.
        /// </summary>
        public static int StartStringLen {get;set;}
        /// <summary>
        /// Serves as both the largest accepted distance and the largest allowed length difference.
        /// </summary>
        public static int Sensitivity {get;set;}
        /// <summary>
        /// A value of 1 selects letter-column addresses; any other value selects row/column
        /// numbers.
        /// </summary>
        public static int RefStyle {get;set;}
        /// <summary>
        /// These four are set by GetDistanceList and read by the scanners, so they are only valid
        /// during a call.
        /// </summary>
        static int rowsCount {get;set;}
        static int colsCount {get;set;}
        static int rangeRow {get;set;}
        static int rangeColumn {get;set;}

        /// <summary>
        /// return vaid distance list
        /// </summary>
        /// <param name="range">The cell range</param>
        /// <param name="e">The progress argument</param>
        /// <returns></returns>
        public static List<CellParam> GetDistanceList(Range range, int colcnt, ProgressValueArgs e)
        {
            List<CellParam> distList = new List<CellParam>();
            List<CellParam> resultList = new List<CellParam>();

            // Anything other than a two-dimensional array yields an empty result.
            var obj_values = CellValue.GetValue(range);
            if (!(obj_values is object[,]))
            {
                return resultList;
            }
            object[,] values = ((object[,])obj_values);

            // Only the row count comes from the array; the column count comes from the caller.
            int rowcnt = values.GetLength(0);

            colsCount = colcnt;
            rowsCount = rowcnt;
            rangeRow = range.Row;
            rangeColumn = range.Column;

            if (RefStyle == 1)
            {
                resultList = colsCount == 1 ? getFromColumn(values,e) : getFromTable(values, e);
            }
            else
            {
                resultList = colsCount == 1 ? getFromColumnR1C1(values, e) : getFromTableR1C1(values, e);
            }

            // A cancelled scan returns an empty list, not a partial one.
            if (e.Cancel)
            {
                return distList;
            }

            // With Sensitivity 2, distances 0, 1 and 2 are kept and 3 is dropped.
            foreach (CellParam elem in resultList)
            {
                if (elem.Distance <= Sensitivity)
                {
                    distList.Add(elem);
                }
            }

            return distList;
        }

        private static List<CellParam> getFromColumn(object[,] values, ProgressValueArgs e)
        {
            List<CellParam> result = new List<CellParam>();
            // Progress advances once per 25 cells. For 100 rows, MaxValue is (100+2)/25 = 4, and
            // UpdatePosition fires at counts 0, 25, 50 and 75: four calls.
            e.MaxValue = (rowsCount + 2) / 25;
            string strAdress = string.Empty;
            string alpha = string.Empty;
            string strCompare = string.Empty;


            int update_pos = 0;

            int strCompareLen = 0;

            // Every result lies in the range's first column, so its letter name is computed once.
            alpha = adxRangeUtils.ColumnNumberToName(rangeColumn);

            // The loop runs from 1 to rowsCount, so it expects a 1-based array.
            for (int i = 1; i <= rowsCount; i++)
            {
                if (e.Cancel)
                {
                    return new List<CellParam>();
                }

                if (update_pos++ % 25 == 0)
                {
                    e.UpdatePosition();
                }

                // Cells holding int values are skipped; other non-null values, numbers of other
                // types included, are compared through ToString.
                if (values[i, 1] == null || (values[i, 1] is int))
                {
                    continue;
                }

                strCompare = values[i, 1].ToString().Trim();

                if (string.IsNullOrEmpty(strCompare))
                {
                    continue;
                }

                strCompareLen = strCompare.Length;

                // compare start compare strings
                if (!(strCompareLen <= StartStringLen + Sensitivity && strCompareLen >= StartStringLen - Sensitivity))
                {
                    continue;
                }

                // Converts the array row to a sheet row. For a range starting at C10, i = 3 gives
                // "C12".
                strAdress = string.Format("{0}{1}", alpha, i + rangeRow - 1);

                // Keeps the start cell from matching itself with distance 0.
                if (strAdress == StartAdressShort)
                {
                    continue;
                }

                result.Add(new CellParam(strAdress, getLevensteinDistance(strCompare)));
            }

            return result;
        }


        private static List<CellParam> getFromColumnR1C1(object[,] values, ProgressValueArgs e)
        {
            List<CellParam> result = new List<CellParam>();
            e.MaxValue = (rowsCount + 2) / 25;
            string strAdress = string.Empty;
            string alpha = string.Empty;
            string strCompare = string.Empty;


            int update_pos = 0;

            int strCompareLen = 0;

            // In this style the column stays a number, such as 3 rather than "C".
            alpha = rangeColumn.ToString();

            for (int i = 1; i <= rowsCount; i++)
            {

                if (e.Cancel)
                {
                    return new List<CellParam>();
                }

                if (update_pos++ % 25 == 0)
                {
                    e.UpdatePosition();
                }

                if (values[i, 1] == null || (values[i, 1] is int))
                {
                    continue;
                }

                strCompare = values[i, 1].ToString().Trim();

                if (string.IsNullOrEmpty(strCompare))
                {
                    continue;
                }
                strCompareLen = strCompare.Length;

                // compare start compare strings
                if (!(strCompareLen <= StartStringLen + Sensitivity && strCompareLen >= StartStringLen - Sensitivity))
                {
                    continue;
                }

                // The placeholders are swapped so the row comes first. Row 12 in column 3 gives
                // "R12C3".
                strAdress = string.Format("R{1}C{0}", alpha, i + rangeRow - 1);

                if (strAdress == StartAdressShort)
                {
                    continue;
                }

                result.Add(new CellParam(strAdress, getLevensteinDistance(strCompare)));
            }

            return result;
        }

        private static List<CellParam> getFromTable(object[,] values, ProgressValueArgs e)
        {
            List<CellParam> result = new List<CellParam>();
            // The same 25-cell step as the column scan, counted over every cell of the table.
            e.MaxValue = (rowsCount * colsCount + 2) / 25;
            string strAdress = string.Empty;
            string alpha = string.Empty;
            string strCompare = string.Empty;

            int strCompareLen = 0;

            int update_pos_idx = 0;

            // Scans column by column, so results are ordered by column and then by row.
            for (int j = 1; j <= colsCount; j++)
            {
                if (e.Cancel)
                {
                    return new List<CellParam>();
                }

                // Converts the array column j to the sheet column name, offset from the range's
                // first column.
                alpha = adxRangeUtils.ColumnNumberToName(j + rangeColumn - 1);

                for (int i = 1; i <= rowsCount; i++)
                {

                    if (e.Cancel)
                    {
                        return new List<CellParam>();
                    }
                    if (update_pos_idx++ % 25 == 0)
                    {
                        e.UpdatePosition();
                    }
                    if (values[i, j] == null || (values[i, j] is int))
                    {
                        continue;
                    }

                    strCompare = values[i, j].ToString().Trim();

                    if (string.IsNullOrEmpty(strCompare))
                    {
                        continue;
                    }

                    strCompareLen = strCompare.Length;

                    // compare start compare strings
                    if (!(strCompareLen <= StartStringLen + Sensitivity && strCompareLen >= StartStringLen - Sensitivity))
                    {
                        continue;
                    }

                    strAdress = string.Format("{0}{1}", alpha, i + rangeRow - 1);

                    if (strAdress == StartAdressShort)
                    {
                        continue;
                    }

                    result.Add(new CellParam(strAdress, getLevensteinDistance(strCompare)));
                }
            }

            return result;
        }

        private static List<CellParam> getFromTableR1C1(object[,] values, ProgressValueArgs e)
        {
            List<CellParam> result = new List<CellParam>();
            e.MaxValue = (rowsCount * colsCount + 2) / 25;
            string strAdress = string.Empty;
            string alpha = string.Empty;
            string strCompare = string.Empty;

            int strCompareLen = 0;

            int update_pos_idx = 0;

            for (int j = 1; j <= colsCount; j++)
            {
                if (e.Cancel)
                {
                    return new List<CellParam>();
                }
                // The sheet column number as text, offset the same way as in the letter-based
                // scan.
                alpha = (j + rangeColumn - 1).ToString();

                for (int i = 1; i <= rowsCount; i++)
                {
                    if (e.Cancel)
                    {
                        return new List<CellParam>();
                    }

                    if (update_pos_idx++ % 25 == 0)
                    {
                        e.UpdatePosition();
                    }
                    if (values[i, j] == null || (values[i, j] is int))
                    {
                        continue;
                    }

                    strCompare = values[i, j].ToString().Trim();

                    if (string.IsNullOrEmpty(strCompare))
                    {
                        continue;
                    }

                    strCompareLen = strCompare.Length;

                    // compare start compare strings
                    if (!(strCompareLen <= StartStringLen + Sensitivity && strCompareLen >= StartStringLen - Sensitivity))
                    {
                        continue;
                    }

                    // Row first, then column, as in the single-column R1C1 scan.
                    strAdress = string.Format("R{1}C{0}", alpha, i + rangeRow - 1);

                    if (strAdress == StartAdressShort)
                    {
                        continue;
                    }

                    result.Add(new CellParam(strAdress, getLevensteinDistance(strCompare)));
                }
            }
            return result;
        }

        /// <summary>
        /// Computes the edit distance between str and StartString with a full dynamic-programming
        /// matrix. Characters are compared exactly, so case differences count as edits.
        /// </summary>
        private static int getLevensteinDistance(string str)
        {

            int level = 0;

            int strlen = str.Length;

            // Strings longer than 16383 characters return the fixed value 9 without building the
            // matrix.
            if (strlen > 16383)
            {
                return 9;
            }
            // create matrix
            int[,] mat = new int[StartStringLen + 1, strlen + 1];

            // The first column is the cost of deleting i characters: 0, 1, 2 and so on.
            for (int i = 0; i <= StartStringLen; mat[i, 0] = i++)
            {

            }

            // The first row is the cost of inserting j characters.
            for (int j = 0; j <= strlen; mat[0, j] = j++)
            {
            }

            for (int i = 1; i <= StartStringLen; i++)
            {
                for (int j = 1; j <= strlen; j++)
                {

                    level = str[j - 1] == StartString[i - 1] ? 0 : 1;
                    // Takes the cheapest of a deletion, an insertion, or a match or substitution.
                    // For "kitten" against "sitting", the final cell is 3.
                    mat[i, j] = Math.Min(Math.Min(mat[i - 1, j] + 1, mat[i, j - 1] + 1), mat[i - 1, j - 1] + level);

                }
            }
            // The bottom-right cell holds the distance between the full strings.
            return mat[StartStringLen, strlen];
        }
    }
}
