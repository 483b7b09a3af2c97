/*
 * Option enums for copy destination, paste mode, consolidation mode and control state. The first
 * three number their values from 1, while ControlState numbers its three states from 0.
 */
namespace ObroVik.AddIns.XLDupRemover {
    public enum CopyDestination {
        coNewWorksheet = 1,
        coNewWorkbook = 2,
        coExistingWorksheet = 3
    }

    public enum CopyPasteMode {
        PasteAll = 1,
        PasteValues = 2,
        PasteLinks = 3
    }

    public enum ConsolidationMode {
        ConsolidateToOneSheet = 1,
        CopyToOneSheet = 2,
        CopyToOneSheetPerBook = 3,
        CopyAndGroupSameNameSheet = 4,
        CopySheetsToOneBook = 5
    }

    internal enum ControlState {
        isUp = 0,
        isFocused = 1,
        isPressed = 2
    }
}
