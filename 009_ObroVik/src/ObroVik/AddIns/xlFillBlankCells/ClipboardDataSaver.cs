/*
 * Copies the clipboard's contents into a static dictionary keyed by format, and later writes them
 * back; Save must come before Restore, because Restore builds a new data object from the
 * dictionary and then empties it. Errors at each step are logged through Log.AddException rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObroVik.XL;

namespace ObroVik.AddIns.xlFillBlankCells {
  internal static class ClipboardDataSaver {

    static  Dictionary<string, object> clipboardData = new Dictionary<string, object>();

    internal static void Save() {
      // Clearing first keeps formats from an earlier Save out of this snapshot.
      clipboardData.Clear();

      IDataObject clipBoard = null;
      try {
        clipBoard = Clipboard.GetDataObject();
      }
      catch (Exception e) {
        Log.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetDataObject", e.Message);
      }

      if (null != clipBoard) {
        try {
          string[] clipBoardFormats = clipBoard.GetFormats();
          foreach (string format in clipBoardFormats) {
            try {
              // Enhanced metafile data is left out of the snapshot, so Restore never puts it back.
              if (format == DataFormats.EnhancedMetafile) {
                continue;
              }

              if (clipBoard.GetDataPresent(format)) {
                object data = clipBoard.GetData(format);
                // If this fails, only this format is lost; the error is logged and the loop
                // continues.
                clipboardData.Add(format, data);
              }
            }
            catch (Exception e) {
              Log.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetData", e.Message);
            }
          }
        }
        catch (Exception e) {
          Log.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetFormats", e.Message);
        }
      }
    }

    internal static void Restore() {
      try {
        DataObject clipBoard = new DataObject();
        if (null != clipBoard) {
          try {
            foreach (string format in clipboardData.Keys) {
              object data = clipboardData[format];
              clipBoard.SetData(format, data);
            }
          }
          catch (Exception e) {
            Log.AddException(" #### ClipboardDataSaver.RestoreClipboardData() SetData", e.Message);
          }
        }
        Clipboard.SetDataObject(clipBoard);
      }
      catch (Exception e) {
        Log.AddException(" #### ClipboardDataSaver.RestoreClipboardData()", e.Message);
      }
      finally {
        // The snapshot is emptied even when restoring fails, so calling Restore again without a
        // new Save puts an empty data object on the clipboard.
        clipboardData.Clear();
      }
    }
  }
}
