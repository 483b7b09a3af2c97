/*
 * Takes a snapshot of the clipboard into a static map keyed by format name and later puts it back
 * as one new DataObject. Save clears any earlier snapshot first, and Restore empties the map in
 * its finally block, so each snapshot can be restored once and a second Restore writes an empty
 * data object. Every failure is logged through AddinManager.Logger and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlCommentsManager
{
    [ComVisible(false)]
    static class ClipboardDataSaver
    {
        /// <summary>
        /// Static, so only one snapshot exists at a time.
        /// </summary>
        static Dictionary<string, object> clipboardData = new Dictionary<string, object>();
        internal static void Save()
        {
            clipboardData.Clear();

            IDataObject ido = null;
            try
            {
                ido = Clipboard.GetDataObject();
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("ClipboardDataSaver.SaveClipboardData() GetDataObject", ex);
            }
            if (ido != null)
            {
                try
                {
                    // Errors are caught per format so the remaining formats are still saved; a
                    // failure in enumerating formats stops the loop but keeps what was already
                    // saved.
                    foreach (string s in ido.GetFormats())
                    {
                        try
                        {
                            if (s == DataFormats.EnhancedMetafile) // EMF always throws exceptions
                                continue;// and Excel does not need them

                            if (ido.GetDataPresent(s))
                            {
                                object data = ido.GetData(s);
                                // Add throws on a repeated format name; the inner catch logs it
                                // and keeps the first value.
                                clipboardData.Add(s, data);
                            }
                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException("ClipboardDataSaver.SaveClipboardData() GetData", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("ClipboardDataSaver.SaveClipboardData() GetFormats", ex);
                }
            }
        }

        internal static void Restore()
        {
            try
            {
                System.Windows.Forms.DataObject ido = new DataObject();
                if (ido != null)
                {
                    try
                    {
                        foreach (string s in clipboardData.Keys)
                        {
                            object data = clipboardData[s];
                            ido.SetData(s, data);
                        }
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("ClipboardDataSaver.RestoreClipboardData() SetData", ex);
                    }
                }
                // Runs even when copying the map failed partway, so the clipboard gets whatever
                // formats were set before the failure.
                Clipboard.SetDataObject(ido);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("ClipboardDataSaver.RestoreClipboardData()", ex);
            }
            finally
            {
                clipboardData.Clear();
            }
        }
    }
}
