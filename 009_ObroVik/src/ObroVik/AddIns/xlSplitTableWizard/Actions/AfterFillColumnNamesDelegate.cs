/*
 * Declares a callback taking a sender object and a Boolean AOnlyRefreshText flag.
 */
namespace ObroVik.AddIns.xlSplitTableWizard.Actions
{
    public delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);
}
