using System;

namespace CompareWorksheets
{
	/// <summary>How a difference is marked on the sheet; FillColor names BackgroundColor.</summary>
	internal enum MarkModes { BackgroundColor, FontColor, BottomBorder, FillColor = BackgroundColor }

	/// <summary>What "paste" of a difference takes from the opposite cell.</summary>
	internal enum PasteOptions { PasteAll, PasteFormulas, PasteFormulasAndNumberFormatting, PasteFormulasKeepSourceFormatting, PasteValues, PasteValuesAndNumberFormatting, PasteValuesKeepSourceFormatting, PasteFormatting }

	internal enum UndoRedoType { MoveDiff, MoveRow, DeleteDiff, DeleteRow }

	internal enum CloseWorkbookUserChoice { Unknown, Cancel, SaveAndClose, CloseWithoutSave, SaveCloseRemoveMarks, CloseWithoutSaveRestoreFromBackup }

	internal enum NoMoreDiffUserChoice { Unknown, Unassigned, StayInReviewDiff, SwitchToNormal }

	/// <summary>State of a review pane; OppositePaneMissed when the sheet of the other pane is not shown.</summary>
	internal enum PaneState { Normal, OppositePaneMissed }

	/// <summary>A step of the progress run, given the arguments it reports through.</summary>
	internal delegate void RunMethod(RunMethodArgs e);

	/// <summary>Rows and columns of one selected area, 0-based inside the compared range.</summary>
	internal class AreaPos
	{
		public int top, left, bottom, right;
	}
}
