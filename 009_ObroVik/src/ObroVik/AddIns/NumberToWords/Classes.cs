/*
 * Option enums for number-to-words output: how a decimal part is rendered and which letter case is
 * applied.
 */
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using toolbox = ObroVik.AddIns.Common;

namespace ObroVik.AddIns.NumberToWords
{
    #region Nested type: DecimalOption

    public enum DecimalOption
    {
        NONE,
        AND_NUM_CENTS,
        POINT_NUM_CENTS,
        EQUAL_NUM_CENTS,
        AND_WORD_CENTS,
        POINT_WORD_CENTS,
        /// <summary>
        /// def is 99, set well apart from the sequential members 0 to 5; the same value appears in
        /// LetterCaseOption, after members 0 to 3.
        /// </summary>
        def = 99
    }

    #endregion

    #region Nested type: LetterCaseOption

    public enum LetterCaseOption
    {
        lowercase,
        sentencecase,
        uppercase,
        titlecase,
        def = 99
    }

    #endregion
}
