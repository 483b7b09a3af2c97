using System;

namespace SyteRen
{
    class Program
    {
        /// <summary>
        /// Runs the operation named by the first argument; a missing or unknown name prints the
        /// usage and returns 1.
        /// </summary>
        static int Main(string[] args)
        {
            Type type = args.Length > 0 ? Type.GetType("SyteRen." + args[0]) : null;
            if (type == null || !type.IsSubclassOf(typeof(ProcessOperation)))
            {
                Console.Error.WriteLine("Usage: SyteRen.exe RegisterIxnenexLoaderPERUSER|UnRegisterIxnenexLoaderPERUSER|RegisterIxnenexLoaderPERMACHINE|UnRegisterIxnenexLoaderPERMACHINE [loader folder] [UltimateSuite|UltimateSuiteBusiness]");
                return 1;
            }
            ((ProcessOperation)Activator.CreateInstance(type)).Do(args);
            return 0;
        }
    }
}
