/*
 * Inserts an image watermark into the active worksheet's center page header and removes it again,
 * working through Excel's PageSetup interop objects. InsertWatermark takes a Watermark and fits
 * its image into a printable area built from GetPaperSize and the page margins. It then points the
 * CenterHeaderPicture at the image file and pads the center header text with "&11\n" lines so the
 * picture is pushed down the page, ending the text with ImageCode. ClearWatermark strips that
 * padding and ImageCode out with the same Replace chain, so both methods must agree on this header
 * format. Smaller helpers convert inches and pixels to millimetres, change image opacity, read the
 * clipboard and add rotated test text.
 */
using System;
using Ixnenex.Common.UI;
using ObroVik.AddIns.Common;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ObroVik.AddIns.xlWatermark
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class WatermarkManager
    {
        #region Static Methods
        /// <summary>
        /// Two characters built from char codes; the resulting ImageCode string is appended after
        /// the padding in the center header and removed again by the Replace chains in
        /// InsertWatermark and ClearWatermark.
        /// </summary>
        static char[] imageCodes = new char[] { Convert.ToChar(38), Convert.ToChar(71) };
        public static string ImageCode = new string(imageCodes);
        /// <summary>
        /// Height in millimetres counted for one "&amp;11\n" padding line; InsertWatermark divides
        /// the spare page height by it to get the number of lines.
        /// </summary>
        public static float Font11ToMm = 6.5F;
        #region Convert
        /// <summary>
        /// Truncates rather than rounds: 8 inches is 203.2 mm and returns 203, and 11 inches
        /// returns 279. GetPaperSize builds its inch-based sizes from this.
        /// </summary>
        public static int InchToMm(float value)
        {
            return ((int)(((double)value) * 25.4));
        }

        /// <summary>
        /// Treats the length as units at 96 per inch and returns millimetres without truncation: 96
        /// gives 25.4 and 192 gives 50.8. InsertWatermark passes the header graphic height through
        /// it.
        /// </summary>
        public static double LengthInMilimeter(float length)
        {
            return ((((double)length) / 96f) * 25.4);
        }

        /// <summary>
        /// Creates a throwaway Form only to get a Graphics for its horizontal DPI; the Graphics and
        /// the Form are both disposed before the value is returned.
        /// </summary>
        public static float GetDPI()
        {
            float dpi;
            Form form = new Form();
            Graphics graphics = form.CreateGraphics();
            dpi = graphics.DpiX;
            if (graphics != null)
                graphics.Dispose();
            graphics = null;
            form.Dispose();
            return dpi;
        }
        #endregion

        #region Watermaks Methods
        /// <summary>
        /// repaat stays false on every path except one in the finally block, which asks the caller
        /// to run the insert again. A null watermark throws ArgumentNullException; most other
        /// problems end in a message box and a return.
        /// </summary>
        public static void InsertWatermark(Watermark wtr, out bool repaat)
        {
            repaat = false;
            if (wtr == null)
            {
                AddinManager.Logger.AddMessage("InsertWatermark is null");
                throw new ArgumentNullException("Watermark is null");
            }

            AddinManager.Logger.AddMessage("InsertWatermark (research 2): " + wtr.GetType().Name);
            AddinManager.Logger.AddMessage("InsertWatermark Name: " + wtr.Name);
            AddinManager.Logger.AddMessage("InsertWatermark Caption: " + wtr.GetCaption());

            System.Drawing.Image image = null;
            try
            {
                // A failure is only logged. image then stays null and the check below returns.
                image = wtr.GetImage();
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("InsertWatermark GetImage error", ex);
            }

            // Both the loaded image and the file on disk are required: the image gives the size
            // used for scaling, and the file name is what the header picture loads. This return
            // comes before the try, so DeleteFile in the finally is not called on this path.
            if (image == null || !File.Exists(wtr.FileName))
            {
                Messages.ShowWarning(AddinImages.watermark_all_16_64,
                                    Localization.messages.PleaseMakeSureAllSettingsIsSet,
                                    Localization.strings.ProductNameShort);
                return;
            }

            Excel.Worksheet activeSheet = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            Excel.PageSetup pageSetup = null;
            
            string tempHeader = String.Empty;
            try
            {   
                // PrintCommunication is switched off only when Reg.DisablePrintCommunication is
                // on; the finally block switches it back on under the same two conditions.
                if ((int)ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion >= 14) // >= Excel 2010
                {
                    if (AddinManager.Getinstance().Reg.DisablePrintCommunication)
                    {
                        AddinManager.Logger.AddMessage("InsertWatermark Disable PrintCommunication = false");
                        ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.PrintCommunication = false;
                    }    
                    else
                        AddinManager.Logger.AddMessage("InsertWatermark Don't use PrintCommunication");
                }

                // Returning here still runs the finally block, which restores PrintCommunication
                // and calls wtr.DeleteFile.
                if (activeSheet == null)
                {
                    Messages.ShowInformation(AddinImages.watermark_all_16_64,
                                            Localization.messages.CouldNotInsertWatermarkToThisWorksheet,
                                            Localization.strings.ProductNameShort);
                    return;
                }

                pageSetup = ((Microsoft.Office.Interop.Excel.Worksheet)activeSheet).PageSetup;

                AddinManager.Logger.AddMessage("InsertWatermark get pageSetup");

                // Fit-to-page values are saved before the header and Zoom are changed, then
                // written back near the end of the try if they differ. On older versions they stay
                // null and that restore is skipped.
                Object fitToPagesWide = null;
                Object fitToPagesTall = null;
                if ((int)ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion >= 14)// >= Excel 2010
                {
                    fitToPagesWide = pageSetup.FitToPagesWide;
                    fitToPagesTall = pageSetup.FitToPagesTall;
                    AddinManager.Logger.AddMessage("InsertWatermark remember FitToPagesWide, FitToPagesTall");
                }

                // tempHeader keeps the untouched header so the finally block can put it back in
                // the retry case.
                tempHeader = pageSetup.CenterHeader;
                AddinManager.Logger.AddMessage("InsertWatermark current CenterHeader: " + tempHeader);
                // Removes earlier padding and any earlier ImageCode so repeated inserts don't
                // stack them. All newlines are removed too, so a multi-line user header ends up on
                // one line. Example: "Draft&11\n&11\n" followed by ImageCode becomes "Draft".
                string cleanHeader = tempHeader.Replace("\n", string.Empty).Replace("&11", string.Empty).Replace("&11\n", string.Empty).Replace(WatermarkManager.ImageCode, string.Empty).Replace(Environment.NewLine, string.Empty);
                AddinManager.Logger.AddMessage("InsertWatermark CenterHeaderValue: " + cleanHeader);

                // Width and height in millimetres; unknown sizes come back as 0 x 0.
                Size paperSize = WatermarkManager.GetPaperSize(pageSetup.PaperSize);
                AddinManager.Logger.AddMessage("InsertWatermark paperSize: " + paperSize.ToString());

                Excel.Graphic graphic = pageSetup.CenterHeaderPicture;
                AddinManager.Logger.AddMessage("InsertWatermark get CenterHeaderPicture");

                // Both stay 0 if the orientation is neither portrait nor landscape.
                double pageWorkWidth = 0;
                double pageWorkHeight = 0;
                string pictureFileName = wtr.FileName;

                // In portrait, pageWorkWidth comes from the paper height minus top, bottom, header
                // and footer margins, and pageWorkHeight from the paper width minus left and right
                // margins; landscape assigns the same expressions the other way round. Margins
                // arrive in points and are converted to millimetres first. Example: A4 portrait
                // with all six margins at 10 mm gives 297-40 = 257 and 210-20 = 190.
                if (pageSetup.Orientation == Microsoft.Office.Interop.Excel.XlPageOrientation.xlPortrait)
                {
                    AddinManager.Logger.AddMessage("InsertWatermark Orientation xlPortrait");
                    pageWorkWidth = paperSize.Height - Watermark.PointsToMillimeters(pageSetup.TopMargin) - Watermark.PointsToMillimeters(pageSetup.BottomMargin) - Watermark.PointsToMillimeters(pageSetup.HeaderMargin) - Watermark.PointsToMillimeters(pageSetup.FooterMargin);
                    pageWorkHeight = paperSize.Width - Watermark.PointsToMillimeters(pageSetup.LeftMargin) - Watermark.PointsToMillimeters(pageSetup.RightMargin);
                }
                else if (pageSetup.Orientation == Microsoft.Office.Interop.Excel.XlPageOrientation.xlLandscape)
                {
                    AddinManager.Logger.AddMessage("InsertWatermark Orientation xlLandscape");
                    pageWorkHeight = paperSize.Height - Watermark.PointsToMillimeters(pageSetup.TopMargin) - Watermark.PointsToMillimeters(pageSetup.BottomMargin) - Watermark.PointsToMillimeters(pageSetup.HeaderMargin) - Watermark.PointsToMillimeters(pageSetup.FooterMargin);
                    pageWorkWidth = paperSize.Width - Watermark.PointsToMillimeters(pageSetup.LeftMargin) - Watermark.PointsToMillimeters(pageSetup.RightMargin);
                }

                AddinManager.Logger.AddMessage("InsertWatermark get pageWorkWidth, pageWorkHeight");

                // The image's height in millimetres is checked against pageWorkWidth and its width
                // against pageWorkHeight, matching the assignments above. The smaller of the two
                // ratios is applied to both pixel dimensions, so the aspect ratio is kept.
                // Example: 300 mm against 257 gives 0.857 and 150 mm against 190 gives 1.27, so a
                // 1000x2000 pixel image becomes 857x1714.
                if (image.HeightInMm() > pageWorkWidth || image.WidthInMm() > pageWorkHeight)
                {
                    //need to scale image
                    double scaleHeight = 0;
                    double scaleWigth = 0;
                    double scabeFactor;
                    scaleHeight = pageWorkWidth / image.HeightInMm();
                    scaleWigth = pageWorkHeight / image.WidthInMm();

                    scabeFactor = Math.Min(scaleHeight, scaleWigth);
                    AddinManager.Logger.AddMessage("InsertWatermark before GetFileNameOfScaledImage");
                    pictureFileName = wtr.GetFileNameOfScaledImage(Convert.ToInt32(image.Width * scabeFactor), Convert.ToInt32(image.Height * scabeFactor));
                    // pictureFileName is reused for the first-page header below, so both pictures
                    // show the same scaled file.
                    graphic.Filename = pictureFileName;
                }
                else
                {
                    graphic.Filename = wtr.FileName;
                    AddinManager.Logger.AddMessage("InsertWatermark set graphic.Filename");
                }

                // Transparency selects the washed-out watermark color type; otherwise the picture
                // keeps automatic colors.
                if (wtr.Transparency)
                {
                    graphic.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureWatermark;
                    AddinManager.Logger.AddMessage("InsertWatermark Transparency set graphic.ColorType = MsoPictureColorType.msoPictureWatermark");
                }
                else
                {
                    graphic.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic;
                    AddinManager.Logger.AddMessage("InsertWatermark Transparency set graphic.ColorType = MsoPictureColorType.msoPictureAutomatic");
                }

                int centerEnterCount = 0;
                // Padding lines are half the spare height (work height minus picture height)
                // divided by the 6.5 mm line height, truncated. Example: pageWorkWidth 257 and
                // graphic.Height 480 give 127 mm, so (257-127)/6.5/2 = 10 lines. A negative result
                // is clamped to 0.
                centerEnterCount = (int)((pageWorkWidth - (int)(WatermarkManager.LengthInMilimeter(graphic.Height))) / Font11ToMm / 2);
                if (centerEnterCount < 0)
                    centerEnterCount = 0;

                string centerHeader = string.Empty;
                // Existing header text takes the first line, so one padding line fewer is added
                // after it; if the count was already 0 it becomes -1 and the loop adds nothing.
                if (cleanHeader.Length > 0)
                {
                    centerHeader = cleanHeader;
                    centerEnterCount--;
                }
                for (int i = 0; i < centerEnterCount; i++)
                {
                    centerHeader += "&11\n";
                }

                AddinManager.Logger.AddMessage("InsertWatermark before set pageSetup.CenterHeader");
                AddinManager.Logger.AddMessage("InsertWatermark try set pageSetup.CenterHeader: " + centerHeader + WatermarkManager.ImageCode);
                // Zoom is forced to 100 here; the saved fit-to-page values are compared and
                // written back further down.
                pageSetup.CenterHeader = centerHeader + WatermarkManager.ImageCode;
                pageSetup.Zoom = 100;

                // The first-page header has its own picture and text, so the same file, color type
                // and header text are copied there. Failures are logged and swallowed, and the
                // main header change stays in place. Each COM object fetched here is released once
                // it has been used.
                try
                {
                    //set FirstPage if DifferentFirstPageHeaderFooter
                    if (pageSetup.DifferentFirstPageHeaderFooter)
                    {
                        AddinManager.Logger.AddMessage("InsertWatermark DifferentFirstPageHeaderFooter");
                        Excel.Page firstPage = pageSetup.FirstPage;
                        if (firstPage != null)
                        {
                            AddinManager.Logger.AddMessage("InsertWatermark try set firstPageHeaderFooter");
                            Excel.HeaderFooter firstPageCenterHeader = firstPage.CenterHeader;
                            if (firstPageCenterHeader != null)

                            {
                                Excel.Graphic firstPageCenterHeaderPicture = firstPageCenterHeader.Picture;
                                if (firstPageCenterHeaderPicture != null)
                                {
                                    firstPageCenterHeaderPicture.Filename = pictureFileName;

                                    if (wtr.Transparency)
                                    {
                                        firstPageCenterHeaderPicture.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureWatermark;
                                    }
                                    else
                                    {
                                        firstPageCenterHeaderPicture.ColorType = Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic;
                                    }

                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(firstPageCenterHeaderPicture);
                                }
                                firstPageCenterHeader.Text = centerHeader + WatermarkManager.ImageCode;
                                AddinManager.Logger.AddMessage("InsertWatermark firstPage.CenterHeader: " + firstPageCenterHeader.Text);

                                System.Runtime.InteropServices.Marshal.ReleaseComObject(firstPageCenterHeader);
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(firstPage);
                        }
                    }
                    else
                    {
                        AddinManager.Logger.AddMessage("InsertWatermark not DifferentFirstPageHeaderFooter");
                    }
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("InsertWatermark", ex);
                }

                // Page Layout view shows header pictures. If switching to it fails, the user is
                // asked to change the view and the insert carries on.
                Excel.Window window = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveWindow;
                try
                {

                    window.View = Excel.XlWindowView.xlPageLayoutView;
                    AddinManager.Logger.AddMessage("InsertWatermark set activeWindow.View = XlWindowView");
                }
                catch
                {
                    Messages.ShowInformation(AddinImages.watermark_all_16_64, Localization.messages.PleaseChangeCurrentViewToSeeWatermark,
                        Localization.strings.ProductNameShort);
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(window);

                if ((int)ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion >= 14)// >= Excel 2010
                {
                    // The values come back as object, so they are compared as strings, and only a
                    // changed value is written back.
                    if (pageSetup.FitToPagesWide.ToString() != fitToPagesWide.ToString())
                    {
                        pageSetup.FitToPagesWide = fitToPagesWide;
                        AddinManager.Logger.AddMessage("InsertWatermark set FitToPagesWide");
                    }

                    if (pageSetup.FitToPagesTall.ToString() != fitToPagesTall.ToString())
                    {
                        pageSetup.FitToPagesTall = fitToPagesTall;
                        AddinManager.Logger.AddMessage("InsertWatermark set FitToPagesTall");
                    }
                }
            }
            finally
            {
                // Runs on every path out of the try. PrintCommunication is restored before the
                // setting can be cleared below; clearing it first would skip this restore and
                // leave PrintCommunication off.
                if ((int)ObroVik.AddIns.XL.adxExcelUtils.Application.appVersion >= 14 && AddinManager.Getinstance().Reg.DisablePrintCommunication)
                {
                    ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.PrintCommunication = true;
                    AddinManager.Logger.AddMessage("InsertWatermark restore PrintCommunication = true");
                }

                // The watermark's file is deleted even when the try failed.
                wtr.DeleteFile();
                AddinManager.Logger.AddMessage("InsertWatermark delete temporary file");
                AddinManager.Logger.AddMessage("InsertWatermark finally pageSetup.CenterHeader: " + (pageSetup != null ? pageSetup.CenterHeader : string.Empty));
                // If the written header contains "&O" while the PrintCommunication setting is on,
                // the setting is turned off for later calls, the original header is put back from
                // tempHeader, and repaat tells the caller to insert again.
                if (pageSetup != null && AddinManager.Getinstance().Reg.DisablePrintCommunication && pageSetup.CenterHeader.Contains("&O"))
                {
                    AddinManager.Logger.AddMessage("InsertWatermark found #20926 issue");
                    AddinManager.Getinstance().Reg.DisablePrintCommunication = false;
                    pageSetup.CenterHeader = tempHeader;
                    repaat = true;
                }

                // Releasing here frees the page setup and sheet references on every path,
                // including early returns and exceptions.
                if (pageSetup != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pageSetup);
                    pageSetup = null;
                }
                if (activeSheet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(activeSheet);
                    activeSheet = null;
                }
            }
        }

        /// <summary>
        /// Undoes InsertWatermark's header text on the active sheet: the same Replace chain removes
        /// padding and ImageCode from the center header and, when the first page differs, from its
        /// header too, and the window then goes back to Normal view. Line breaks in the user's own
        /// header text are removed as well.
        /// </summary>
        public static void ClearWatermark()
        {
            Excel.PageSetup pageSetup = (ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet).PageSetup;
            string cleanHeader = pageSetup.CenterHeader.Replace("\n", string.Empty).Replace("&11", string.Empty).Replace("&11\n", string.Empty).Replace(WatermarkManager.ImageCode, string.Empty).Replace(Environment.NewLine, string.Empty);
            pageSetup.CenterHeader = cleanHeader;
            try
            {
                if (pageSetup.DifferentFirstPageHeaderFooter)
                {
                    Excel.Page firstPage = pageSetup.FirstPage;
                    Excel.HeaderFooter firstPageCenterHeader = firstPage.CenterHeader;
                    firstPageCenterHeader.Text = firstPageCenterHeader.Text.Replace("\n", string.Empty).Replace("&11", string.Empty).Replace("&11\n", string.Empty).Replace(WatermarkManager.ImageCode, string.Empty).Replace(Environment.NewLine, string.Empty);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(firstPageCenterHeader);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(firstPage);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("ClearWatermark", ex);
            }
            ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveWindow.View = Excel.XlWindowView.xlNormalView;
        }

        /// <summary>
        /// Adds a WordArt text effect at 100,100 with size 54, selects it and rotates the selection
        /// by -45 degrees. Selection is typed as object, so its ShapeRange is read through
        /// late-bound reflection; if that fails, the error is logged and no rotation happens.
        /// </summary>
        public static void TestAddText(string text)
        {
            Excel.Worksheet currentSheet = ObroVik.AddIns.XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
            if (currentSheet != null)
            {
                Excel.Shapes shapes = currentSheet.Shapes;
                if (shapes != null)
                {
                    shapes.AddTextEffect(Microsoft.Office.Core.MsoPresetTextEffect.msoTextEffect30, text, "+mn-lt", 54, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, 100, 100).Select(Type.Missing);
                    Object oSelection = ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp.Selection;
                    Microsoft.Office.Interop.Excel.ShapeRange shapeRange = null;
                    try
                    {
                        shapeRange = oSelection.GetType().InvokeMember("ShapeRange", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, oSelection, new object[0]) as Microsoft.Office.Interop.Excel.ShapeRange;
                    }
                    catch (Exception ex)
                    {
                        AddinManager.Logger.AddException("TestAddText", ex);
                    }
                    if (shapeRange != null)
                    {
                        shapeRange.IncrementRotation(-45);
                    }
                }
            }
        }

        /// <summary>
        /// Returns width x height in whole millimetres for the paper kind; inch sizes go through
        /// InchToMm and truncate, so Letter becomes 203 x 279. C, D and E sheets, user-defined
        /// paper and any unlisted size return 0 x 0, and InsertWatermark then works from a zero
        /// paper size.
        /// </summary>
        public static Size GetPaperSize(Excel.XlPaperSize xlPaperSize)
        {
            switch (xlPaperSize)
            {
                case Excel.XlPaperSize.xlPaperLetter: return new Size(WatermarkManager.InchToMm(8.0F), WatermarkManager.InchToMm(11.0F));
                case Excel.XlPaperSize.xlPaperLetterSmall: return new Size(WatermarkManager.InchToMm(8.0F), WatermarkManager.InchToMm(11.0F));
                case Excel.XlPaperSize.xlPaperTabloid: return new Size(WatermarkManager.InchToMm(11.0F), WatermarkManager.InchToMm(17.0F));
                case Excel.XlPaperSize.xlPaperLedger: return new Size(WatermarkManager.InchToMm(17.0F), WatermarkManager.InchToMm(11.0F));
                case Excel.XlPaperSize.xlPaperLegal: return new Size(WatermarkManager.InchToMm(8.0F), WatermarkManager.InchToMm(14.0F));
                case Excel.XlPaperSize.xlPaperStatement: return new Size(WatermarkManager.InchToMm(5.0F), WatermarkManager.InchToMm(8.0F));
                case Excel.XlPaperSize.xlPaperExecutive: return new Size(WatermarkManager.InchToMm(7.0F), WatermarkManager.InchToMm(10.0F));
                case Excel.XlPaperSize.xlPaperA3: return new Size(297, 420);
                case Excel.XlPaperSize.xlPaperA4: return new Size(210, 297);
                case Excel.XlPaperSize.xlPaperA4Small: return new Size(210, 297);
                case Excel.XlPaperSize.xlPaperA5: return new Size(148, 210);
                case Excel.XlPaperSize.xlPaperB4: return new Size(250, 354);
                case Excel.XlPaperSize.xlPaperB5: return new Size(148, 210);
                case Excel.XlPaperSize.xlPaperFolio: return new Size(WatermarkManager.InchToMm(8.0F), WatermarkManager.InchToMm(13.0F));
                case Excel.XlPaperSize.xlPaperQuarto: return new Size(215, 275);
                case Excel.XlPaperSize.xlPaper10x14: return new Size(WatermarkManager.InchToMm(10.0F), WatermarkManager.InchToMm(14.0F));
                case Excel.XlPaperSize.xlPaper11x17: return new Size(WatermarkManager.InchToMm(11.0F), WatermarkManager.InchToMm(17.0F));
                case Excel.XlPaperSize.xlPaperNote: return new Size(WatermarkManager.InchToMm(8.0F), WatermarkManager.InchToMm(11.0F));
                case Excel.XlPaperSize.xlPaperEnvelope9: return new Size(WatermarkManager.InchToMm(3.0F), WatermarkManager.InchToMm(8.0F));
                case Excel.XlPaperSize.xlPaperEnvelope10: return new Size(WatermarkManager.InchToMm(4.0F), WatermarkManager.InchToMm(9.0F));
                case Excel.XlPaperSize.xlPaperEnvelope11: return new Size(WatermarkManager.InchToMm(1.0F), WatermarkManager.InchToMm(10.0F));
                case Excel.XlPaperSize.xlPaperEnvelope12: return new Size(WatermarkManager.InchToMm(4.0F), WatermarkManager.InchToMm(11.0F));
                case Excel.XlPaperSize.xlPaperEnvelope14: return new Size(WatermarkManager.InchToMm(5.0F), WatermarkManager.InchToMm(11.0F));
                case Excel.XlPaperSize.xlPaperCsheet: return new Size(0, 0);
                case Excel.XlPaperSize.xlPaperDsheet: return new Size(0, 0);
                case Excel.XlPaperSize.xlPaperEsheet: return new Size(0, 0);
                case Excel.XlPaperSize.xlPaperEnvelopeB4: return new Size(250, 353);
                case Excel.XlPaperSize.xlPaperEnvelopeB5: return new Size(176, 250);
                case Excel.XlPaperSize.xlPaperEnvelopeB6: return new Size(176, 125);
                case Excel.XlPaperSize.xlPaperEnvelopeC3: return new Size(324, 458);
                case Excel.XlPaperSize.xlPaperEnvelopeC4: return new Size(229, 324);
                case Excel.XlPaperSize.xlPaperEnvelopeC5: return new Size(162, 229);
                case Excel.XlPaperSize.xlPaperEnvelopeC6: return new Size(114, 162);
                case Excel.XlPaperSize.xlPaperEnvelopeC65: return new Size(114, 229);
                case Excel.XlPaperSize.xlPaperEnvelopeDL: return new Size(110, 220);
                case Excel.XlPaperSize.xlPaperEnvelopeItaly: return new Size(110, 230);
                case Excel.XlPaperSize.xlPaperEnvelopeMonarch: return new Size(WatermarkManager.InchToMm(3.0F), WatermarkManager.InchToMm(7.0F));
                case Excel.XlPaperSize.xlPaperEnvelopePersonal: return new Size(WatermarkManager.InchToMm(3.0F), WatermarkManager.InchToMm(6.0F));
                case Excel.XlPaperSize.xlPaperFanfoldLegalGerman: return new Size(WatermarkManager.InchToMm(8.0F), WatermarkManager.InchToMm(13.0F));
                case Excel.XlPaperSize.xlPaperFanfoldStdGerman: return new Size(WatermarkManager.InchToMm(8.0F), WatermarkManager.InchToMm(13.0F));
                case Excel.XlPaperSize.xlPaperFanfoldUS: return new Size(WatermarkManager.InchToMm(14.0F), WatermarkManager.InchToMm(11.0F));
                case Excel.XlPaperSize.xlPaperUser: return new Size(0, 0);
                default: return new Size(0, 0);
            }
        }
        #endregion

        /// <summary>
        /// Redraws the image into a new bitmap of the same pixel size, with the color matrix's
        /// alpha entry Matrix33 set to opacity. The rest of the matrix stays identity, so only
        /// transparency changes: 0.5 halves every pixel's alpha. A null input returns null. On
        /// failure the error is logged, shown in a message box, and null is returned. The caller
        /// owns the returned bitmap.
        /// </summary>
        public static Image SetImageOpacity(Image image, float opacity)
        {
            if (image == null)
                return null;
            try
            {
                Bitmap bmp = new Bitmap(image.Width, image.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    System.Drawing.Imaging.ColorMatrix colormatrix = new System.Drawing.Imaging.ColorMatrix();
                    colormatrix.Matrix33 = opacity;
                    System.Drawing.Imaging.ImageAttributes ImgAttributes = new System.Drawing.Imaging.ImageAttributes();
                    ImgAttributes.SetColorMatrix(colormatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                    g.DrawImage(image, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImgAttributes);
                }
                return bmp;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("SetImageOpacity", ex);
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns null when the clipboard holds no image.
        /// </summary>
        public static Image GetClipboardImage()
        {
            Image image = null;
            if (Clipboard.ContainsImage())
            {
                image = Clipboard.GetImage();
            }
            return image;
        }
        #endregion

    }
}
