using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    public partial class ValueDelimiter
    {
        /// <summary>
        ///  message constants
        /// </summary>
        private enum xlCVError
        {
            /// <summary>
            /// division by zero error #DIV0!
            /// </summary>     
            Div0 = 2007,
            /// <summary>
            /// no value is available #N/A
            /// </summary>      
            NA = 2042,
            /// <summary>
            /// wrong function or range name #NAME!
            /// </summary>       
            Name = 2029,
            /// <summary>
            /// incorrect range #NULL!
            /// </summary>        
            Null = 2000,
            /// <summary>
            /// number valueerror #NUM!
            /// </summary>           
            Num = 2036,
            /// <summary>
            /// reference error#REF!
            /// </summary>           
            Ref = 2023,
            /// <summary>
            /// wrong type of function argument value error #VALUE!
            /// </summary>          
            Value = 2015,
        }
        /// <summary>
        /// Excel reads an ErrorWrapper whose code has 0x800A0000 in the high bits as a cell error,
        /// e.g. 2007 shows as #DIV/0!.
        /// </summary>
        private static object CVErr(int xlError)
        {
            return new ErrorWrapper(unchecked((int)0x800A0000) | xlError);
        }
    }
}
