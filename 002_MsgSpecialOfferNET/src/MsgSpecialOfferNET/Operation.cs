/*
 * Names three operations: install, uninstall, and uninstall without statistic.
 */
namespace MsgSpecialOfferNET
{
    using System.Security.Principal;

    internal enum Operation
    {
        install,
        uninstall,
        uninstall_without_statistic
    }
}
