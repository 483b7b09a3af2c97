/*
 * Mutable box for a value, letting SheetInfo increment duplicate-name counters stored in a
 * dictionary.
 */
namespace ObroVik.AddIns.XLCombineRows.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class Wrapper<T>
    {
        internal T Value { get; set; }
    }
}
