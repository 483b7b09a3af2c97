/*
 * Tracks one Excel workbook for the duplicate remover, as either a book that is already open or a
 * file name to open later. CanClose records which of the two it is and decides whether Close
 * really closes the book. Sheets lists the book's worksheets and fills itself from the open book
 * when first needed. ProcessSheets holds the sheets chosen for processing; after Open,
 * SetOpenedWorksheets binds them by name to live worksheets. Close drops every sheet's worksheet
 * reference, and Dispose releases both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.XL;
using System.IO;
using ObroVik.AddIns.XLDupRemover.Core;
using System.Diagnostics.Eventing.Reader;
using ObroVik.AddIns.Common;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;


namespace ObroVik.AddIns.XLDupRemover.Classes
{
    [ComVisible(false)]
    public class WorkbookInfo
    {
        Microsoft.Office.Interop.Excel._Workbook workbook;
        /// <summary>
        /// Where this book has been opened (the file is opened differently: in the same process, in a secondary process etc)
        /// </summary>
        public bool canClose;

        List<SheetInfo> sheets;
        #region Construstors
        /// <summary>
        /// Both lists start empty, so the first read of Sheets on an open book enumerates its
        /// worksheets.
        /// </summary>
        internal WorkbookInfo(bool canClose)
        {
            CanClose = canClose;
            ProcessSheets = new List<SheetInfo>();
            sheets = new List<SheetInfo>();
        }

        /// <summary>
        /// Wraps a book that is already open, so CanClose is false and Close leaves the book open;
        /// a null book leaves FullName and Name null.
        /// </summary>
        internal WorkbookInfo(Microsoft.Office.Interop.Excel._Workbook book) :
            this(false)
        {
            workbook = book;
            if (workbook != null)
            {
                FullName = this.workbook.FullName;
                Name = this.workbook.Name;
            }
        }

        /// <summary>
        /// Nothing is opened here: Workbook stays null until Open, and for "C:\data\a.xlsx" Name
        /// becomes "a.xlsx".
        /// </summary>
        internal WorkbookInfo(string fileName) :
            this(true)
        {
            workbook = null;
            FullName = fileName;
            Name = Path.GetFileName(fileName);
        }

        #endregion


        internal SheetInfo GetSelectedSheet()
        {
            SheetInfo result = null;
            // result stays null if the helper does not call back or no SheetInfo holds the active
            // worksheet.
            ExcelHelper.GetActiveSheet(workbook, ws => result = this.Sheets.FirstOrDefault(si => si.Worksheet == ws));

            return result;
        }
            #region Public Properties

        public _Workbook Workbook { get { return workbook; }
            // Setting null keeps the old FullName and Name, so Open can reopen the same file after
            // Close.
            protected set
            {
                workbook = value;
                if (workbook != null)
                {
                    FullName = workbook.FullName;
                    Name = workbook.Name;
                }
            }
        }

        public string FullName { get; protected set; }

        public string Name { get; protected set; }

        public string StartSheetName { get; set; }
     
        public bool CanClose { get { return canClose; } set => canClose = value; }

        /// <summary>
        /// The list of sheets, processed by DupRemover algorithm
        /// </summary>
        internal List<SheetInfo> ProcessSheets { get; }

        /// <summary>
        /// Enumerates worksheets only while a book is open and the list is empty; with no book it
        /// returns the list as it stands, which AppendSheet may have filled.
        /// </summary>
        internal List<SheetInfo> Sheets { get
            {
                if (Workbook != null)
                {
                    if (sheets == null || sheets.Count == 0)
                    {
                        sheets = new List<SheetInfo>();
                        ExcelHelper.EnumWorksheets(workbook, (sheet) =>
                        {
                            sheets.Add(new SheetInfo(this, sheet));

                            // Returning false from the callback keeps the sheet alive for the
                            // SheetInfo that holds it.
                            return false;
                        });
                    }
                }
                return sheets;
            }
        }

        #endregion

        #region Public Methods

        public bool IsOpened
        {
            get
            {
                return this.Workbook != null;
            }
        }

        public void Activate()
        {
            if (this.Workbook != null)
            {
                try
                {
                    // Any failure to activate is swallowed, so the caller sees no error.
                    adxWorkbookUtils.ActivateIfNotActive((Microsoft.Office.Interop.Excel.Workbook)this.Workbook);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Does nothing if a book is already held; the setter fills FullName and Name from the
        /// opened book.
        /// </summary>
        public virtual void Open()
        {
            if (Workbook == null)
            {
                Workbook = ExcelHelper.OpenWorkbook(adxExcelUtils.Application.excelApp, FullName);
                if (Workbook != null)
                {
                    // Only the entries in ProcessSheets are bound here; Sheets fills itself when
                    // it is next read.
                    this.SetOpenedWorksheets();
                }
                else
                {
                    adxUtils.WriteLine("@@@cdwActionProcess.Open: Book is null");
                }
            }
        }
        #endregion

        /// <summary>
        /// Binds visible worksheets to ProcessSheets entries by name. Returning false keeps a
        /// matched sheet alive for its entry; a sheet with no match is released (true).
        /// </summary>
        internal void SetOpenedWorksheets()
        {
            if (this.IsOpened)
                ExcelHelper.EnumWorksheets(this.Workbook, sheet =>
                {
                    if (sheet != null)
                    {
                        // Hidden sheets fall through to return true, so their ProcessSheets
                        // entries stay unbound.
                        if (sheet.Visible == XlSheetVisibility.xlSheetVisible)
                        {
                            // This name match is case-sensitive, unlike the comparison in
                            // AppendSheet.
                            SheetInfo si = this.ProcessSheets.FirstOrDefault(s => s.SheetName == sheet.Name);

                            if (si != null)
                            {
                                si.Worksheet = sheet as Microsoft.Office.Interop.Excel.Worksheet;

                                return false;
                            }
                        }
                    } else
                        adxUtils.WriteLine("@@@cdwActionProcess.Open: sheet is null");
                    return true;
                });
        }

        internal bool AppendSheet(SheetInfo sheetInfo)
        {
            string sheetName = sheetInfo.SheetName;
            // Names are compared without regard to case, so "Data" and "DATA" count as the same
            // sheet; reading Sheets here may first enumerate the open book.
            var sheet = this.Sheets.FirstOrDefault(s => String.Compare(s.SheetName, sheetName, true) == 0);
            if (sheet == null)
            {
                this.Sheets.Add(sheetInfo);
            }

            // True when the sheet was added, false when a sheet with the same name was already
            // present.
            return sheet == null ;
        }
        internal SheetInfo AppendSheet(string sheetName, int HeaderRowsCount)
        {
            var sheet = this.Sheets.FirstOrDefault(s => String.Compare(s.SheetName, sheetName, true) == 0);

            if (sheet == null)
            {
                sheet = new SheetInfo(this, sheetName, string.Empty,  HeaderRowsCount);
                this.Sheets.Add(sheet);
            }
            else if (sheet.SelectedRange == null)
            {
                // An existing sheet that has no range yet gets one with the given header count; a
                // sheet that has a range is returned unchanged.
                sheet.SetSelectedRange(this, sheetName, string.Empty, HeaderRowsCount );
            }
            return sheet;
        }




        public virtual void Close(bool saveChanges)
        {
            // Drops each sheet's worksheet first so that no SheetInfo keeps a sheet of a closed
            // book.
            this.Sheets.ForEach(sheet => 
            {
                if (sheet != null) sheet.Worksheet = null;
            });
            if (this.Workbook != null && this.CanClose)
            {
                try
                {
                    this.Workbook.Close(saveChanges, Type.Missing, false);
                    this.Workbook = null;
                }
                catch (Exception)
                {
                    // Clears the field directly, so Workbook is null after a failed close as well
                    // and IsOpened turns false.
                    this.workbook = null;
                }
            }
        }

        public void Dispose()
        {
            // Clearing the book first means the Sheets getter below returns the current list and
            // does not enumerate worksheets again.
            this.Workbook = null;
            foreach (SheetInfo si in ProcessSheets)
            {
                si.Dispose();
            }

            ProcessSheets.Clear();
            foreach (var si in Sheets)
            {
                si.Dispose();
            }
            Sheets.Clear();
        }

    }
}
