// How a difference is marked on the sheet: one enum, MakeDiffs' MarkModeFlags, under the name the tool's files use.
global using MarkModes = MakeDiffs.MarkModeFlags;
using System;

namespace CompareWorksheets
{
	/// <summary>The mark mode that colours whole cells (24-bit colour fill).</summary>
	internal static class MarkMode
	{
		internal const MarkModes Mode24bitColor = MarkModes.BackgroundColor;
	}

	/// <summary>What "paste" of a difference takes from the opposite cell.</summary>
	internal enum PasteOptions { PasteAll, PasteFormulas, PasteFormulasAndNumberFormatting, PasteFormulasKeepSourceFormatting, PasteValues, PasteValuesAndNumberFormatting, PasteValuesKeepSourceFormatting, PasteFormatting }

	internal enum UndoRedoType { MoveDiff, MoveRow, DeleteDiff, DeleteRow, IgnoreDiff, IgnoreRow }

	internal enum CloseWorkbookUserChoice { Unknown, Cancel, SaveAndClose, CloseWithoutSave, SaveCloseRemoveMarks, CloseWithoutSaveRestoreFromBackup }

	internal enum NoMoreDiffUserChoice { Unknown, Unassigned, StayInReviewDiff, SwitchToNormal }

	/// <summary>State of a review pane; OppositePaneMissed when the sheet of the other pane is not shown.</summary>
	internal enum PaneState { Normal, OppositePaneMissed }

	/// <summary>A step of the progress run, given the arguments it reports through.</summary>
	internal delegate void RunMethod(RunMethodArgs e);

	/// <summary>Rows and columns of one selected area, 0-based inside the compared range.</summary>
	internal class AreaPos : ICloneable
	{
		public int top, left, bottom, right;
		public object Clone() => MemberwiseClone();
	}

	/// <summary>Pages of the two-sheet wizard (the step IDs).</summary>
	internal enum FormStepCodes { Limitation = 1, Sheets = 2, Mode = 3, Columns = 4, Options = 5 }

	/// <summary>The match mode bits of Options.DiffMode that the wizard reads.</summary>
	internal static class EDiffMode
	{
		internal const MakeDiffs.MatchModes Columns = MakeDiffs.MatchModes.KeyColumns;
	}

	/// <summary>The match mode bits as the key columns page reads them: CustomizedKeys is the key columns mode.</summary>
	internal static class DiffMode
	{
		internal const MakeDiffs.MatchModes Default = 0, CustomizedKeys = MakeDiffs.MatchModes.KeyColumns;
	}

	/// <summary>The mark mode that draws on the edge of the row above (bottom border).</summary>
	internal static class StatusMark
	{
		internal const MarkModes Sandbox = MarkModes.BottomBorder;
	}

	/// <summary>Commands posted to the progress window (WParam of FormProgress.MsgProgressCommand), numbered as the engine posts them.</summary>
	internal enum ProgressCommand { cmdParamChanged = 1, cmdTerminateThread = 2, cmdBreak = 3, cmdStartComparer = 5, cmdStartRollback = 6 }

	/// <summary>Steps of the same-name compare (WParam of FormProgress.MsgSameNameCommand).</summary>
	internal enum SameNameMacroActions { smaStart = 0, smaComparing = 2 }

	/// <summary>The progress values that RunMethodArgs posts to the progress window.</summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
	internal struct RunMethodParams
	{
		public string Text;
		public int Position;
		public System.Windows.Forms.ProgressBarStyle Style;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)]
		public bool CancelButtonEnabled;
		public int Maximum;
	}

	partial class FormProgress
	{
		internal enum MsgProgressFunction { CLOSE = (int)ProgressCommand.cmdTerminateThread }
	}
}
