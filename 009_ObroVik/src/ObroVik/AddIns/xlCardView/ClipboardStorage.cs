/*
 * Snapshots every clipboard format into a dictionary and later puts them back, so the clipboard
 * can be used for another operation and then restored. SaveClipboardData must come before
 * RestoreClipboardData. Restore empties the dictionary, so each snapshot can be restored only
 * once, and a restore without a save places an empty data object on the clipboard. All errors are
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlCardView
{
    class ClipboardStorage
    {
        private Dictionary<string, object> clipboardData;

        internal ClipboardStorage()
	{
            this.clipboardData = new Dictionary<string, object>();
	}

        internal void SaveClipboardData()
        {
            // Clearing first drops any previous snapshot so its formats cannot collide on Add.
            clipboardData.Clear();
            IDataObject dataObj = null;
            try
            {
                dataObj = Clipboard.GetDataObject();
                if (dataObj != null)
                {
                    string[] formats = dataObj.GetFormats();
                    string format;
                    object data;
                    foreach (string item in formats)
                    {
                        try    // there are some formats that cause errors - exclude them
                        {
                            format = item;
                            // Enhanced metafile data is never saved, so it is absent after a
                            // restore.
                            if (format == DataFormats.EnhancedMetafile)
                                continue;
                            if (dataObj.GetDataPresent(format))
                            {
                                data = dataObj.GetData(format);
                                // A format name seen twice would throw on Add; the inner catch
                                // skips it, and the loop goes on.
                                clipboardData.Add(format, data);
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception) { }
        }

        internal void RestoreClipboardData()
        {
            try
            {
                DataObject dataObj = new DataObject();
                if (dataObj != null)
                {
                    // A failing SetData stops copying the remaining formats, yet the partly filled
                    // object is still placed on the clipboard below.
                    try
                    {
                        object data = null;
                        foreach (string format in clipboardData.Keys)
                        {
                            data = clipboardData[format];
                            dataObj.SetData(format, data);  // append the data to the new dataObj
                        }
                    }
                    catch (Exception) { }
                }
                Clipboard.SetDataObject(dataObj);
            }
            catch (Exception) { }
            finally
            {
                clipboardData.Clear();
            }
        }
    }
}
