/*
 * Callback type with no parameters and no return value.
 */
namespace ObroVik.AddIns.XLExtractRows
{
    public delegate void DelegateProgressBarStep();
}
