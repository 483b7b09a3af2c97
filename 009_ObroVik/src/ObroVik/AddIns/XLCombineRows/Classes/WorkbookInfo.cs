/*
 * Tracks one Excel workbook, either one already open in Excel or one known only by file path that
 * Open loads later. Only a workbook created from a path is marked closable, so Close leaves books
 * that were already open untouched. Sheets lists every worksheet and is filled on first use, while
 * ProcessSheets holds the sheets chosen for processing. After Open, SetOpenedWorksheets links
 * these by name to the live worksheets. Close and Dispose drop these references and close the book
 * when allowed.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLCombineRows.Classes;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    /// <summary>
    /// information about the workbook
    /// </summary>
    [ComVisible(false)]
    public class WorkbookInfo
    {
        #region private fields
        private _Workbook workbook;
        /// <summary>
        /// Backing field for CanClose; the constructors set it from how the instance was created.
        /// </summary>
        public bool canClose = false;
        #endregion
        private List<SheetInfo> sheets;

        internal WorkbookInfo(bool canClose)
        {
            CanClose = canClose;
            ProcessSheets = new List<SheetInfo>();
            this.sheets = new List<SheetInfo>();
        }
        /// <summary>
        /// A workbook passed in is already open, so it is marked not closable and its names are
        /// copied from it at once.
        /// </summary>
        internal WorkbookInfo(_Workbook book) : this(false)
        {
            this.workbook = book;
            if (workbook != null)
            {
                FullName = workbook.FullName;
                Name = workbook.Name;
            }
        }

        /// <summary>
        /// Only the path is known here; Workbook stays null and IsOpened is false until Open
        /// succeeds.
        /// </summary>
        internal WorkbookInfo(string fileName) : this(true)
        {
            this.workbook = null;
            FullName = fileName;
            Name = Path.GetFileName(fileName);
        }
        internal SheetInfo GetSelectedSheet()
        {
            SheetInfo sheet = null;
            // sheet stays null unless a SheetInfo in Sheets holds the same worksheet object that
            // is reported as active.
            ExcelHelper.GetActiveSheet(workbook, ws =>
            {
                sheet = Sheets.FirstOrDefault(si => si.Worksheet == ws);
            });

            return sheet;
        }
        /// <summary>
        /// get workbook instance
        /// </summary>
        public _Workbook Workbook
        {
            get { return this.workbook; }
            protected set
            {
                // Assigns and tests in one step; setting null keeps the old FullName and Name so
                // the book can be reopened by path.
                if ((this.workbook = value) != null)
                {
                    FullName = this.workbook.FullName;
                    Name = this.workbook.Name;
                }
            }
        }
        /// <summary>
        ///  get full name of workbook
        /// </summary>
        public string FullName { get; protected set; }
        /// <summary>
        ///  get name of workbook
        /// </summary>
        public string Name { get; protected set; }
        /// <summary>
        /// get starting sheet name to open
        /// </summary>
        public string StartSheetName { get; set; }
        /// <summary>
        /// could this instance close
        /// </summary>
        public bool CanClose { get { return canClose; } set { canClose = value; } }
        /// <summary>
        /// returns list of worksheets in process 
        /// </summary>
        internal List<SheetInfo> ProcessSheets { get; private set; }
        /// <summary>
        /// returns list of all worksheets in workbook
        /// </summary>
        internal List<SheetInfo> Sheets
        {
            get
            {
                // The list is rebuilt only while a workbook is set and the list is empty; with no
                // workbook the current list, possibly empty, is returned.
                if (this.workbook != null)
                {
                    if (this.sheets == null || this.sheets.Count == 0)
                    {
                        this.sheets = new List<SheetInfo>();
                        ExcelHelper.EnumWorksheets(workbook, sheet =>
                        {
                            this.sheets.Add(new SheetInfo(this, sheet));
                            // Returning false keeps the sheet alive for the SheetInfo that holds it.
                            return false;
                        });
                    }
                }
                return this.sheets;
            }
        }
        /// <summary>
        /// enum opened sheets
        /// </summary>
        internal void FillSheets()
        {
            if (this.sheets == null || this.sheets.Count == 0)
            {
                this.sheets = new List<SheetInfo>();
                ExcelHelper.EnumWorksheets(this.Workbook, sheet =>
                {
                    this.sheets.Add(new SheetInfo(this, sheet as Worksheet, string.Empty));
                    return false;
                });
            }
        }
        /// <summary>
        /// get the value indicating if this workbook is opened in Excel
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return Workbook != null;
            }
        }
        /// <summary>
        /// activate opened workbook
        /// </summary>
        public void Activate()
        {
            if (this.Workbook != null)
            {
                try
                {
                    // Activation errors are swallowed, so a failed activation leaves the caller's
                    // flow unchanged.
                    adxWorkbookUtils.ActivateIfNotActive((Workbook)this.Workbook);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Open current workbook
        /// </summary>
        public virtual void Open()
        {
            if (this.Workbook == null)
            {
                // Assigning through the property also refreshes FullName and Name from the opened
                // book.
                this.Workbook = ExcelHelper.OpenWorkbook(adxExcelUtils.Application.excelApp, this.FullName);
                if (Workbook != null)
                {
                    SetOpenedWorksheets();
                }
                else
                {
                    adxUtils.WriteLine("@@@cdwActionProcess.Open: Book is null");
                }
            }
        }
        /// <summary>
        /// set opened worksheets
        /// call after workbook open
        /// </summary>
        internal void SetOpenedWorksheets()
        {
            if (IsOpened)
            {
                ExcelHelper.EnumWorksheets(Workbook, sheet =>
                {
                    if (sheet != null)
                    {
                        if (sheet.Visible == XlSheetVisibility.xlSheetVisible)
                        {
                            // Only visible sheets are matched, by exact, case-sensitive name, to
                            // the sheets chosen for processing.
                            var currentSheet = ProcessSheets.FirstOrDefault(s => s.SheetName == sheet.Name);
                            if (currentSheet != null)
                            {
                                currentSheet.Worksheet = sheet as Worksheet;
                                // Returning false keeps the matched sheet alive; the lambda returns true,
                                // releasing the sheet, for sheets that are null, hidden or unmatched.
                                return false;
                            }
                        }
                    }
                    else
                    {
                        adxUtils.WriteLine("@@@cdwActionProcess.Open: sheet is null");
                    }
                    return true;
                });
            }
        }
        /// <summary>
        /// append new sheet in opened workbook
        /// </summary>
        /// <param name="sheetInfo">sheet instance</param>
        /// <returns>true if success</returns>
        internal bool AppendSheet(SheetInfo sheetInfo)
        {
            var sheetName = sheetInfo.SheetName;
            // Names compare without case, so "Sheet1" and "sheet1" count as the same sheet and the
            // second is refused. Reading Sheets here may first enumerate the workbook.
            var currentSheet = Sheets.FirstOrDefault(s => string.Compare(s.SheetName, sheetName, true) == 0);
            if (currentSheet == null)
            {
                this.Sheets.Add(sheetInfo);
                return true;
            }
            return false;
        }
        /// <summary>
        /// close workbook if poosible
        /// </summary>
        /// <param name="saveChanges">save workbook</param>
        public virtual void Close(bool saveChanges)
        {
            // Worksheet references are cleared on every sheet even when the book is not closable,
            // so no SheetInfo keeps a live worksheet.
            Sheets.ForEach(sheet =>
            {
                if (sheet != null)
                {
                    sheet.Worksheet = null;
                }
            });
            if (this.Workbook != null && CanClose)
            {
                try
                {
                    // Only closable books are closed, so one that was already open in Excel stays
                    // open and keeps its reference.
                    this.Workbook.Close(saveChanges, Type.Missing, false);
                    this.Workbook = null;
                }
                catch (Exception)
                {
                    // If closing throws, the reference is still dropped through the field,
                    // bypassing the setter.
                    this.workbook = null;
                }
            }
        }
        public void Dispose()
        {
            // Clearing the workbook first makes the Sheets getter below return the existing list
            // instead of enumerating the workbook again.
            Workbook = null;
            foreach (var sheet in ProcessSheets)
            {
                sheet.Dispose();
            }
            ProcessSheets.Clear();
            foreach (var sheet in Sheets)
            {
                sheet.Dispose();
            }
            Sheets.Clear();
        }
    }
}
