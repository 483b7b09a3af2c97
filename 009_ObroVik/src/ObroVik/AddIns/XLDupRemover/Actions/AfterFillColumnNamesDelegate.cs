/*
 * Callback signature taking an object and an only-refresh-text flag.
 */
namespace ObroVik.AddIns.XLDupRemover.Actions
{
    internal delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);
}
