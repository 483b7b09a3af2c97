/*
 * A generic animation callback taking CustomAnimationEventArgs<T>, the date fields from day to
 * year, and date functions keyed by a character.
 */
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Ixnenex.Common;
using Ixnenex.Common.Installer;

namespace ObroVik.AddIns.xlDatePicker
{
    #region Nested type: CustomAnimationHandler

    internal delegate void CustomAnimationHandler<T>(CustomAnimationEventArgs<T> e);

    #endregion

    #region Nested type: DateFieldType

    internal enum DateFieldType
    {
        Day,
        Week,
        Month,
        Year,
    }

    #endregion

    #region Nested type: DateFunction

    internal enum DateFunction
    {
        /// <summary>
        /// Char constants convert to their character codes: None is 32, Plus 43 and Minus 45, so
        /// casting an operator character gives its member.
        /// </summary>
        None = ' ',
        Plus = '+',
        Minus = '-'
    }

    #endregion
}
