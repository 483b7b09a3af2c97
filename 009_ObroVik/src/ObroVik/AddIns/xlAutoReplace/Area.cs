/*
 * Holds ten shared rectangles in two parallel groups, the plain set and the set suffixed Field,
 * and hit-tests points against them. IsInside and IsInsideRect report whether a point lies in any
 * rectangle of one group. GetActualArea and GetActualAreaField return the most specific rectangle
 * that holds the point, testing inner columns only once the point is inside their enclosing table.
 * All members are static, so every caller reads and changes the same instances. Until a caller
 * gives them bounds, they keep the default -1 values, and those match no point.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlAutoReplace
{
    [ComVisible(false)]
    static public class Area
    {
        /// <summary>
        /// Each field starts as a default AreaParam: X=-1 and Width=-1 give FinalX=-2, so x&gt;=-1
        /// &amp;&amp; x&lt;=-2 fails and the rectangle matches nothing.
        /// </summary>
        static public AreaParam MasterTable = new AreaParam();
        static public AreaParam KeyColumn = new AreaParam();

        static public AreaParam LookupTable = new AreaParam();
        static public AreaParam LookupColumn = new AreaParam();
        static public AreaParam ReplaceColumn = new AreaParam();

        static public AreaParam MasterTableField = new AreaParam();
        static public AreaParam KeyColumnField = new AreaParam();

        static public AreaParam LookupTableField = new AreaParam();
        static public AreaParam LookupColumnField = new AreaParam();
        static public AreaParam ReplaceColumnField = new AreaParam();

        /// <summary>
        /// Returns on the first match, so the order of checks does not change the result; a point
        /// on a shared edge counts as inside because IsInArea is inclusive.
        /// </summary>
        static public bool IsInside(int x, int y)
        {
            if (MasterTable.IsInArea(x, y))
                return true;

            if (KeyColumn.IsInArea(x, y))
                return true;

            if (LookupTable.IsInArea(x, y))
                return true;

            if (LookupColumn.IsInArea(x, y))
                return true;

            if (ReplaceColumn.IsInArea(x, y))
                return true;

            return false;
        }

        /// <summary>
        /// Same test as IsInside, run over the Field group instead.
        /// </summary>
        static public bool IsInsideRect(int x, int y)
        {
            if (MasterTableField.IsInArea(x, y))
                return true;

            if (KeyColumnField.IsInArea(x, y))
                return true;

            if (LookupTableField.IsInArea(x, y))
                return true;

            if (LookupColumnField.IsInArea(x, y))
                return true;

            if (ReplaceColumnField.IsInArea(x, y))
                return true;

            return false;
        }

        /// <summary>
        /// KeyColumn is only tested after MasterTable matches, so any part of the key column
        /// outside the master table returns the empty result here.
        /// </summary>
        static public AreaParam GetActualArea(int x, int y)
        {
            // Returned when nothing matches, so the result is never null; callers get a fresh -1
            // rectangle rather than one of the shared fields.
            AreaParam area = new AreaParam();

            if (MasterTable.IsInArea(x, y))
            {
                if (KeyColumn.IsInArea(x, y))
                    return KeyColumn;

                return MasterTable;
            }

            if (LookupTable.IsInArea(x, y))
            {
                if (LookupColumn.IsInArea(x, y))
                    return LookupColumn;

                // LookupColumn is tested first, so where it overlaps ReplaceColumn the lookup
                // column is returned.
                if (ReplaceColumn.IsInArea(x, y))
                    return ReplaceColumn;

                return LookupTable;
            }

            return area;
        }

        /// <summary>
        /// Mirrors GetActualArea over the Field group with the same nesting and precedence.
        /// </summary>
        static public AreaParam GetActualAreaField(int x, int y)
        {
            AreaParam area = new AreaParam();

            if (MasterTableField.IsInArea(x, y))
            {
                if (KeyColumnField.IsInArea(x, y))
                    return KeyColumnField;

                return MasterTableField;
            }

            if (LookupTableField.IsInArea(x, y))
            {
                if (LookupColumnField.IsInArea(x, y))
                    return LookupColumnField;

                if (ReplaceColumnField.IsInArea(x, y))
                    return ReplaceColumnField;

                return LookupTableField;
            }

            return area;
        }
    }
}
