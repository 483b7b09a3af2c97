using System;
using System.Windows.Forms;

namespace MakeDiffs
{
    /// <summary>
    /// Modes of the program and the message it posts.
    /// </summary>
    internal static class Utilities
    {
        internal enum MakeDifsModes
        {
            Undefined,
            CheckLaunch,
            Comparing,
            Rollback,
            Batch
        }

        /// <summary>
        /// Message posted to the window given by /hwnd: WParam is a MakeDifsProgressMessages, LParam a MakeDifsTaskState.
        /// </summary>
        internal const int MsgProgress = 21027;

        /// <summary>
        /// Queues the message for a window of this process; the window takes it through IInternalMessaging once its
        /// message loop runs. user32 does not exist here, so a window of another process is not reached (returns false).
        /// </summary>
        internal static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control control = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (!(control is IInternalMessaging target))
                return false;
            control.BeginInvoke((Action)(() =>
            {
                Message m = Message.Create(hWnd, msg, wParam, lParam);
                target.ProcessNativeMessages(ref m);
            }));
            return true;
        }
    }

    internal enum MakeDifsProgressMessages
    {
        OpeningDocument,
        PreparingDocuments,
        SearchForDifferences,
        PreparingResults,
        ProcessingOutputData,
        Result,
        RollingBackChanges
    }

    internal enum MakeDifsTaskState
    {
        Started,
        Completed,
        Cancelled,
        Failed
    }

    // How the compare tool marks a difference; numbered as the tool's option pages store it (their radio buttons' Tag).
    internal enum MarkModeFlags
    {
        Borders,
        TextColor,
        FillColor,
        BottomBorder = Borders,
        FontColor = TextColor,
        BackgroundColor = FillColor
    }

    // Spreadsheet values as the status stream keeps them (the order of Aspose.Cells' BackgroundType, CellBorderType and ThemeColorType).
    internal enum CellBackground
    {
        None, Solid, Gray50, Gray75, Gray25, HorizontalStripe, VerticalStripe, ReverseDiagonalStripe, DiagonalStripe, DiagonalCrosshatch,
        ThickDiagonalCrosshatch, ThinHorizontalStripe, ThinVerticalStripe, ThinReverseDiagonalStripe, ThinDiagonalStripe, ThinHorizontalCrosshatch,
        ThinDiagonalCrosshatch, Gray12, Gray6
    }

    internal enum CellBorder
    {
        None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, MediumDashed, DashDot, MediumDashDot, DashDotDot, MediumDashDotDot, SlantedDashDot
    }

    internal enum CellColorType
    {
        Background1, Text1, Background2, Text2, Accent1, Accent2, Accent3, Accent4, Accent5, Accent6, Hyperlink, FollowedHyperlink
    }
}
