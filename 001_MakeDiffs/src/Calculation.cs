/*
 * Declares two delegate signatures: a completion event carrying a sender, and a progress event
 * without one.
 */
namespace MakeDiffs
{
    using System.ComponentModel;
    using System.Security.Cryptography;

    public delegate void CalculatePrimeCompletedEventHandler(object sender, CalculatePrimeCompletedEventArgs e);

    public delegate void ProgressChangedEventHandler(ProgressChangedEventArgs e);
}
