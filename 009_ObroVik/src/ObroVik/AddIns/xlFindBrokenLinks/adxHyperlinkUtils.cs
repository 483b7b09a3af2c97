/*
 * Resolves a hyperlink address to an absolute Uri, first parsing it as given and, failing that,
 * combining it with the workbook's hyperlink base or else the workbook's folder. GetHyperlinkBase
 * supplies that base from the workbook's built-in document properties without leaving the workbook
 * marked as modified. The out parameter reports the combined path only when the hyperlink base was
 * used and a Uri resulted.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    public static class adxHyperlinkUtils
    {
        /// <summary>
        /// Returns null when no absolute Uri can be made, and each failure is logged. Example: a
        /// relative "docs\a.xlsx" with no hyperlink base in a workbook at "C:\Work" becomes
        /// "C:\Work\docs\a.xlsx".
        /// </summary>
        public static Uri GetDestinationUri(string address,
                                            _Workbook adxDocument, 
            out string derivedFromHyperlinkBase)
        {
			bool debug = false;

			derivedFromHyperlinkBase = null;
			Uri address_uri = null;
			if (!string.IsNullOrEmpty(address))
			{
				try
				{
					address_uri = new Uri(address);
				}
				catch (UriFormatException uex)
				{
					if (debug)
						AddinManager.Logger.AddMessage("address=" + address);
					AddinManager.Logger.AddException("GetUri 1", uex);
				}
				catch (Exception ex)
				{
					AddinManager.Logger.AddException("GetUri 2", ex);
				}
			}
			// The fallback runs only when direct parsing failed; an empty string still reaches it.
			if (address_uri == null && address != null)
			{
				string destination = null;
				string hyperlinkBase = null;
				try
				{
					hyperlinkBase = GetHyperlinkBase(adxDocument);
					if (string.IsNullOrEmpty(hyperlinkBase))
					{
						destination = Path.Combine(adxDocument.Path, address);
					}
					else
					{
						destination = Path.Combine(hyperlinkBase, address);
						derivedFromHyperlinkBase = destination;
					}
					address_uri = new Uri(destination);
				}
				catch (Exception ex)
				{
					if (debug)
					{
						string msg = string.Format("{0} {1} {2} {3}", 
							address, hyperlinkBase, destination, address_uri);
						AddinManager.Logger.AddMessage(msg);
					}
					AddinManager.Logger.AddException("GetUri 3", ex);
					address_uri = null;
				}
				// A Uri that is not absolute is rejected and logged like a failure.
				if (address_uri != null && !address_uri.IsAbsoluteUri)
				{
					if (debug)
					{
						string msg = string.Format("{0} {1} {2} {3}",
							address, hyperlinkBase, destination, address_uri);
						AddinManager.Logger.AddMessage( msg);
					}
					AddinManager.Logger.AddException("GetUri 4", new Exception());
					address_uri = null;
				}
			}
			// derivedFromHyperlinkBase is cleared on failure, so a non-null value always comes
			// with a returned Uri.
			if (address_uri == null)
			{
				derivedFromHyperlinkBase = null;
			}
			return address_uri;
        }

        /// <summary>
        /// Returns the string value of the built-in property at index 29, or an empty string when
        /// the workbook is null or the value is null.
        /// </summary>
        public static string GetHyperlinkBase(_Workbook
                                         adxDocument)
        {
            DocumentProperties docProperties = null;
            DocumentProperty documentProperty = null;
            if (null != adxDocument)
            {
                try
                {
                    bool originalSavedValue = adxDocument.Saved;
                    docProperties = (adxDocument.BuiltinDocumentProperties as DocumentProperties);
                    if (null != docProperties)
                    {
                        // If getting the property collection cleared the workbook's Saved flag, it
                        // is set back so the read doesn't leave the workbook marked as changed.
                        if (originalSavedValue == true && adxDocument.Saved == false)
                        {
                            adxDocument.Saved = true;
                        }
                        documentProperty = (DocumentProperty)docProperties[29];
                        return ((documentProperty.Value == null) ? string.Empty : documentProperty.Value.ToString());
                    }
                }
                finally
                {
                    // Both COM objects are released in the finally block, so they are released
                    // even when the property read throws.
                    if (null != docProperties)
                    {
                        Marshal.ReleaseComObject(docProperties);
                    }
                    if (null != documentProperty)
                    {
                        Marshal.ReleaseComObject(documentProperty);
                    }
                }
            }
            return string.Empty;
        }
    }
}
