/*
 * Two one-character string constants named for machine and user assignment; the private
 * constructor prevents instances.
 */
namespace WindowsInstaller
{
    sealed internal class MsiAdvertiseProductFlag
    {
        public static readonly string MachineAssign = '\0'.ToString();
        public static readonly string UserAssign = '\u0001'.ToString();

        private MsiAdvertiseProductFlag()
        {
        }
    }
}
