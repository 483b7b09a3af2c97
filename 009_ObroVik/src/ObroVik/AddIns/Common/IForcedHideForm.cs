/*
 * Declares a one-method interface that ComVisible(false) keeps hidden from COM clients.
 */
namespace ObroVik.AddIns.Common
{
    using global::System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IForcedHideForm
    {
        void BeforeForcedFormHiding();
    }
}
