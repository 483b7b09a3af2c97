/*
 * String-to-string dictionary; AddSafe adds a pair but swallows any exception, so a duplicate or
 * null key leaves it unchanged.
 */
namespace Ixnenex.NameParser
{
    using System.Runtime.InteropServices;
    using System.Collections.Generic;

    [ComVisible(false)]
    public class Couple : Dictionary<string, string>
    {
        public void AddSafe(string key, string value)
        {
            try
            {
                Add(key, value);
            }
            catch (System.Exception) { }
        }
    }
}
