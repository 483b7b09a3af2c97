/*
 * Contract to handle a Windows Forms message passed by reference, returning a boolean.
 */
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace MakeDiffs
{
    internal interface IInternalMessaging
    {
        bool ProcessNativeMessages(ref Message m);
    }
}
