/*
 * Copies every clipboard format except the enhanced metafile into a shared static dictionary, then
 * later writes them back as a single DataObject. Save must run before Restore; Restore empties the
 * dictionary in its finally block, so a second Restore without a new Save puts an empty data
 * object on the clipboard. Read and write failures are logged per step, so one unreadable format
 * is left out instead of stopping the whole save.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools {
  ///<summary>
  ///  Helper class for saving and restoring clipboard contents.
  ///</summary> 
  [ComVisible(false)]
  internal static class ClipboardDataSaver {
    /// <summary>
    /// Keyed by clipboard format name; filled by Save and consumed by Restore.
    /// </summary>
    private static Dictionary<String, Object> clipboardData = new Dictionary<string, Object>();

    ///<summary>
    /// Save the clipboard to be restored later
    ///</summary>
    internal static void Save() {
      // Drops anything left from an earlier Save that was never restored.
      clipboardData.Clear();
      IDataObject clipboard = null;
      try {
        clipboard = Clipboard.GetDataObject();
      } catch (Exception X) {
        AddinManager.Logger.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetDataObject", X);
      }
      if (clipboard != null) {
        try {
          foreach (string format in clipboard.GetFormats()) {
            try {
              // This format is never stored, so Restore never puts it back.
              if (format == DataFormats.EnhancedMetafile) {
                continue;
              }
              if (clipboard.GetDataPresent(format)) {
                Object data = clipboard.GetData(format);
                clipboardData.Add(format, data);
              }
            }
            catch (Exception X) {
              AddinManager.Logger.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetData", X);
            }
          }
        } catch (Exception X) {
          AddinManager.Logger.AddException(" #### ClipboardDataSaver.SaveClipboardData() GetFormats", X);
        }
      }
    }

    ///<summary>
    /// Restore the Clipboard to what it contained when the save method was called
    ///</summary>
    internal static void Restore() {
      try {
        DataObject dataObj = new DataObject();
        if (dataObj != null) {
          try {
            foreach (string format in clipboardData.Keys) {
              Object data = clipboardData[format];
              dataObj.SetData(format, data);
            }
          }
          catch (Exception X) {
            AddinManager.Logger.AddException(" #### ClipboardDataSaver.RestoreClipboardData() SetData", X);
          }
        }
        // Runs even when the SetData loop failed partway, so the clipboard then gets only the
        // formats set before the failure.
        Clipboard.SetDataObject(dataObj);
      } catch (Exception X) {
        AddinManager.Logger.AddException(" #### ClipboardDataSaver.RestoreClipboardData()", X);
      }
      finally {
        clipboardData.Clear();
      }
    }
  }
}
