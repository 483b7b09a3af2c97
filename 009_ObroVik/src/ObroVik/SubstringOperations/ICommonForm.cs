using System;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;

namespace ObroVik.SubstringOperations
{
    /// <summary>The operation kinds of the substring tools: each has its form and its operation.</summary>
    internal enum OperationType
    {
        RemoveSubstrings,
        RemoveRowsBySubstrings,
        ExtractSubstrings,
        ReplaceSubstrings,
        AddSubstrings
    }

    /// <summary>Where Add Substrings puts the text: next to a found substring, or at a cell's start or end.</summary>
    internal enum AddPlace
    {
        Before,
        After,
        AtTheBeginning,
        AtTheEnd
    }

    /// <summary>What the operation reads from any substring tool's dialog once it closes with OK.</summary>
    internal interface ICommonForm : IDisposable
    {
        SelectRangeControllerItem SelectRangeControllerItemDataRange { get; }
        SelectRangeControllerItem SelectRangeControllerItemParamsRange { get; }
        bool CaseSensitive { get; }
        bool ReplaceWholeWordsOnly { get; }
        DialogResult ShowDialogEx(IntPtr activeWindow, bool xlRangeSupport);
    }

    /// <summary>Remove Substrings keeps the same options as Extract Substrings (the delimiters, the custom text and its list).</summary>
    public class adxRegistryRemoveSubstrings : adxRegistryExtractSubstrings
    {
    }
}
