/*
 * Holds one saved merge setup: the master and lookup workbooks with their sheets, the column pairs
 * used to match rows, update columns and add columns, and the options. It is saved as indented
 * JSON through Newtonsoft, writing only the JsonProperty members in their stated order, or as XML
 * through ReadWriteSerializeHelper. The matching static methods load it back. The Add...Table
 * methods keep a sheet from being listed as both master and lookup, and give a new sheet the
 * header row count of the first sheet already on its side. Column pairs are converted to and from
 * MergeSettingsItem values, keeping each item's ID as the column's NumberInOrder.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.Controllers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing;
using Color = System.Drawing.Color;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using ObroVik.AddIns.XL;
using Clipboard = System.Windows.Forms.Clipboard;
using DataObject = System.Windows.Forms.DataObject;
using Environment=System.Environment;
using Excel = Microsoft.Office.Interop.Excel;
using Missing = System.Type;

namespace ObroVik.AddIns.MultiMergeTables
{
[Serializable]
[ComVisible(false)]
[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
public class Scenario
{
    /// <summary>
    /// The constructor also runs before JSON and XML loading, so a file that omits a list still
    /// leaves it empty rather than null for the Add, Get and Clear methods.
    /// </summary>
    public Scenario()
    {
        MasterBooks = new List<MultiMergeBook>();
        LookupBooks = new List<MultiMergeBook>();

        MatchingColumns = new List<MatchingColumn>();
        UpdatedColumns = new List<UpdateColumn>();
        AddedColumns = new List<AddColumn>();
    }


    /// <summary>
    /// Order 8 places the options last in JSON and XML output, after the column lists.
    /// </summary>
    [JsonProperty("options", Order = 8)]
    [XmlElement(Order = 8)]
    public ScenarioParams Options = new ScenarioParams();

    /// <summary>
    /// Base folder under the user's Documents for the default MultiMerge.xml and MultiMerge.json
    /// paths; it has no JsonProperty, so it is never written to JSON.
    /// </summary>
    internal string DefaultFileDirectoryName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Ixnenex", "MultiMerge");

    /// <summary>
    /// Each of these characters becomes '_' in a file name; the dot is included, so "v1.2" turns
    /// into "v1_2".
    /// </summary>
    private const string fileNameForbiddenSymbols = @"<>[]:|*?""'\/.";

    [JsonIgnore]
    public bool UseCurrentWorkbook { get; set; }

    /// <summary>
    /// Has no setter and simply mirrors UseCurrentWorkbook.
    /// </summary>
    [JsonIgnore]
    public bool UseCurrentWorksheet 
    {
        get
        {
            return UseCurrentWorkbook;
        }
    }

    /// <summary>
    /// Здесь записывается путь к файлу учитывая, что активен другой файл
    /// </summary>
    [JsonIgnore]
    public string UseActiveWorkbookForThisFilePath { get; set; }
    
    [JsonProperty("name", Order = 1)]
    [XmlElement(Order = 1)]
    public string Name { get; set; }


    [JsonIgnore]
    public string FileName
    {
        // A null Name makes the cleanup throw NullReferenceException on its first Trim.
        get { return ClearFileNameForbiddenSymbols(Name) ; }
    }

    [JsonIgnore]
    public string FilePathToSave
    {
        get
        {
           
            // Reading this property has side effects: it creates the company folder and then the
            // add-in folder under Documents when they are missing.
            if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), MultiMergeSavedSettings.CompanyFolder)))
            {
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), MultiMergeSavedSettings.CompanyFolder));
            }

            if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), MultiMergeSavedSettings.CompanyFolder, MultiMergeSavedSettings.AddinFolder)))
            {
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), MultiMergeSavedSettings.CompanyFolder, MultiMergeSavedSettings.AddinFolder));  
            }

            // The returned path joins MultiMergeSavedSettings.DefaultScenariousPath with the
            // cleaned name and the JSON extension, e.g. Name "Q3: EU" gives "Q3_ EU" plus that
            // extension.
            return Path.Combine(MultiMergeSavedSettings.DefaultScenariousPath, FileName + MultiMergeSavedSettings.JsonFileExtension);
            
        }
    }
    /// <summary>
    /// Set by LoadFromJsonFile and used by Delete to remove the file the scenario came from.
    /// </summary>
    [JsonIgnore]
    public string OpenedFilePath { get; set; }

    [JsonProperty("scenario-type", Order = 2)]
    [XmlElement(Order = 2)]
    public ScenarioType ScenarioType { get; set; }

    [JsonProperty("master-books", Order = 3)]
    [XmlElement(Order = 3)]
    public List<MultiMergeBook> MasterBooks { get; set; }

    [JsonProperty("lookup-books", Order = 4)]
    [XmlElement(Order = 4)]
    public List<MultiMergeBook> LookupBooks { get; set; }

    [JsonProperty("matching-columns", Order = 5)]
    [XmlElement(Order = 5)]
    public List<MatchingColumn> MatchingColumns { get; set; }

    [JsonProperty("updated-columns", Order = 6)]
    [XmlElement(Order = 6)]
    public List<UpdateColumn> UpdatedColumns { get; set; }

    [JsonProperty("added-columns", Order = 7)]
    [XmlElement(Order = 7)]
    public List<AddColumn> AddedColumns { get; set; }

    /// <summary>
    /// For example, "  Q3: sales/EU.\r\n" is trimmed to "Q3: sales/EU.", and then ':', '/' and '.'
    /// are replaced, giving "Q3_ sales_EU_". Newlines inside the name are removed rather than
    /// replaced.
    /// </summary>
    public static string ClearFileNameForbiddenSymbols(string s)
    {
        s = s.Trim();
        s = s.Replace(Environment.NewLine, "");
        s = s.Replace("\n", "");
        s = s.Replace("\r", "");

        for (int i = 0; i < Scenario.fileNameForbiddenSymbols.Length; i++)
        {
            s = s.Replace(Scenario.fileNameForbiddenSymbols[i], '_');
        }
        
        return s.Trim();
    }


    /// <summary>
    /// Creates the default folder on first read, so callers get a path whose directory exists.
    /// </summary>
    internal string DefaultXMLFilePath
    {
        get
        {
            if (!Directory.Exists(DefaultFileDirectoryName))
            {
                Directory.CreateDirectory(DefaultFileDirectoryName);
            }
            return Path.Combine(DefaultFileDirectoryName, "MultiMerge.xml");
        }
    }

    internal string DefaultJsonFilePath
    {
        get
        {
            if (!Directory.Exists(DefaultFileDirectoryName))
            {
                Directory.CreateDirectory(DefaultFileDirectoryName);
            }
            return Path.Combine(DefaultFileDirectoryName, "MultiMerge.json");
        }
    }

    /// <summary>
    /// GetFromFile returns a new instance for a missing file, so a missing path yields an empty
    /// Scenario rather than null.
    /// </summary>
    public static Scenario LoadFromXMLFile(string filePath)
    {
        return ReadWriteSerializeHelper.GetFromFile(filePath, typeof(Scenario)) as Scenario;
    }
    /// <summary>
    /// Returns a new Scenario read from the default JSON path; the current instance is left
    /// unchanged.
    /// </summary>
    public Scenario	LoadFromJsonFile()
    {
        return LoadFromJsonFile(DefaultJsonFilePath);
    }
    public static Scenario LoadFromJsonFile(string filePath)
    {
        // Unlike the XML loader, this one throws from File.ReadAllText when the file is missing.
        Scenario result = JsonConvert.DeserializeObject<Scenario>( File.ReadAllText(filePath));
        if (result != null)
        {
            result.OpenedFilePath = filePath;

            // A nameless scenario is named after its file, e.g. C:\s\a.json gives "(no name in
            // a.json)", so FileName and IsReadyForRunning have a non-empty name to work with.
            if ( string.IsNullOrEmpty(result.Name))
            {
              result.Name =  string.Format("(no name in {0})", Path.GetFileName(filePath));
            }
        }
        return result;
    }

    private void SaveToXML(string filePath)
    {
        // Overwrite is true, so an existing file at filePath is deleted and replaced.
        ReadWriteSerializeHelper.SaveToFile(filePath, true, this);


    }
    internal void SaveToJson()
    {
        // Writes to FilePathToSave, so the file name follows Name; after a rename, this saves to a
        // new file and leaves the old one untouched.
        SaveToJson(FilePathToSave);
    }

    internal void Delete()
    {
        // Only the file this scenario was loaded from is removed. For a scenario never loaded,
        // OpenedFilePath is null, File.Exists returns false and nothing happens.
        if (File.Exists(OpenedFilePath))
            File.Delete(OpenedFilePath);
    }

    internal void SaveToJson(string filePath)
    {
        // Null members such as an unset Name are left out of the JSON instead of being written as
        // null.
        File.WriteAllText(filePath, JsonConvert.SerializeObject(this, 
            Formatting.Indented, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore}));
    }

    // Удалить все те таблицы/листы, котоыре консольный режим проставил как дополнительные таблицы
    internal void RemoveAdditionalTables()
    {
        // ScenarioType decides which side is cleaned: lookups for
        // MergeMasterFromMultipleLookupTables, masters for
        // MergeSeveralTablesFromSingleLookupTable, and nothing for any other type. Flagged sheets
        // go first, then flagged books, so an unflagged book may be kept with no sheets.
        if (ScenarioType == ScenarioType.MergeMasterFromMultipleLookupTables)
        {
            foreach (var LookupBook in LookupBooks)
            {
                LookupBook.Sheets.RemoveAll(sh => sh.IsAdditionalTable == true);
            }
            this.LookupBooks.RemoveAll(b=> b.IsAdditionalTable == true);

        }
        if (ScenarioType == ScenarioType.MergeSeveralTablesFromSingleLookupTable)
        {
            foreach (var masterBook in MasterBooks)
            {
                masterBook.Sheets.RemoveAll(sh => sh.IsAdditionalTable == true);
            }
            this.MasterBooks.RemoveAll(b => b.IsAdditionalTable == true);
        }
    }

    public static Scenario GetTestData()
    {
        return null;
    }

    /// <summary>
    /// Only a non-empty Name is checked; CheckFilesAndSheets covers the books and matching columns.
    /// </summary>
    public bool IsReadyForRunning
    {
        get
        {
            return !string.IsNullOrEmpty(this.Name);
        }
    }
    

    public void Clear()
    {
        // Name, ScenarioType and Options are kept; only the five lists are emptied.
        MasterBooks.Clear();
        LookupBooks.Clear();
        
        MatchingColumns.Clear();
        UpdatedColumns.Clear();
        AddedColumns.Clear();
    }

    public string CheckFilesAndSheets()
    {
        // Checks run in this order: masters, lookups, matching columns. The first failure's
        // localized message is returned, and an empty string means all three lists have entries.
        if (MasterBooks.Count == 0)
            return Localization.messages.msgThereIsNoMasterWorkbooksInSettings;
        
        if (LookupBooks.Count == 0)
            return Localization.messages.msgThereIsNoLookupWorkbooksInSettings;
        
        if (MatchingColumns.Count == 0)
            return Localization.messages.msgThereIsNoUpdateOrAddColumnsInSettings;

        return string.Empty;
    }
    public void AddMaster(RangeWrapper rw)
    {
        // Each callback adds a new book with one sheet, even when the same workbook is already
        // listed. AddMasterTable, by contrast, reuses a book found by FilePath. The header row
        // count comes from the callback.
        rw.GetWorkbookSheetRange(
                (wb, wsh, wholeRange, dataRange, headerRange, HeaderRowsCount) =>
                {
                    var wbb = new MultiMergeBook(wb);
                    var sh = new MultiMergeSheet(wbb, wsh, wholeRange);
                    wbb.Sheets.Add(sh);
                    sh.HeaderRowsCount = HeaderRowsCount;
                    MasterBooks.Add(wbb);
                }
            );
    }
    public void AddLookup(RangeWrapper rw)
    {
        // Same as AddMaster but into LookupBooks, with no check against the masters.
        rw.GetWorkbookSheetRange(
                (wb, wsh, wholeRange, dataRange, headerRange, HeaderRowsCount) =>
                    {
                        var wbb = new MultiMergeBook(wb);
                        var sh = new MultiMergeSheet(wbb, wsh, wholeRange);
                        sh.HeaderRowsCount = HeaderRowsCount;
                        wbb.Sheets.Add(sh);
                        LookupBooks.Add(wbb);
                    }
                );
    }
    public void AddMaster(Excel.Range range)
    {
        var wbb = new MultiMergeBook((range.Parent as Excel.Worksheet).Parent as Excel.Workbook);
    }
    public int GetMasterHeaderRowsCount()
    {
        // The first sheet of the first master book sets the count for the whole side; with no book
        // or no sheet the result is 0.
        if (MasterBooks.Count > 0 && MasterBooks[0].Sheets.Count > 0)
            return MasterBooks[0].Sheets[0].HeaderRowsCount;
        else
            return 0;
    }
    public int GetLookupHeaderRowsCount()
    {
        if (LookupBooks.Count > 0 && LookupBooks[0].Sheets.Count > 0)
            return LookupBooks[0].Sheets[0].HeaderRowsCount;
        else
            return 0;
    }
    /// <summary>
    /// A sheet that is already a lookup table is never added as a master too. A new master sheet
    /// takes the master header row count.
    /// </summary>
    public void AddMasterTable(string workBookFilePath, string sheetName)
    {
        // if it already lookup table do not add it to masters
        MultiMergeBook b1 = null;
        
        // Books are matched by exact, case-sensitive equality of FilePath, so the caller's path
        // must equal Path plus Name as built, e.g. C:\d\a.xlsx.
        b1 = LookupBooks.FirstOrDefault(book => book.FilePath == workBookFilePath );
        
        if (b1 != null )
        {
            if (b1.Sheets.FirstOrDefault(sheet => sheet.Name == sheetName) != null)
            {
                return;
            }
        }

        // creeate master if not created
        MultiMergeBook b = null;
        
        b = MasterBooks.FirstOrDefault(book => book.FilePath == workBookFilePath );
        
        if (b == null)
        {
            // Built from the path string alone; Excel is not involved.
            b = new MultiMergeBook(workBookFilePath);
            MasterBooks.Add(b);
        }

        // add table if its did not added yet
        MultiMergeSheet sh1 = null;
        
        sh1 = b.Sheets.FirstOrDefault(sheet => sheet.Name == sheetName);
        if (sh1 == null)
        {
            // The count is read before the sheet is added. While the first master book has no
            // sheet, it is 0; otherwise that book's first sheet sets it.
            sh1 = new MultiMergeSheet(b, sheetName, GetMasterHeaderRowsCount());
            b.Sheets.Add(sh1);
        }
    }

    public void AddLookupTable(string workBookFilePath, string sheetName, bool IsAdditionalTable)
    {
        // if it already master table do not add it to lookups
        MultiMergeBook b1 = null;
        
        // Mirrors AddMasterTable: a sheet already listed in a master book with the same FilePath
        // is not added as a lookup.
        b1 = MasterBooks.FirstOrDefault(book => book.FilePath == workBookFilePath );
        
        if (b1 != null)
        {
            if (b1.Sheets.FirstOrDefault(sheet => sheet.Name == sheetName) != null)
            {
                return;
            }
        }

        // add lookup book if not already added
        MultiMergeBook b = null;
        
        b = LookupBooks.FirstOrDefault(book => book.FilePath == workBookFilePath );

        if (b == null)
        {
            b = new MultiMergeBook(workBookFilePath);
            // The flag is set only when the book is new. An existing unflagged book stays
            // unflagged when a flagged sheet is added to it, so RemoveAdditionalTables later
            // removes that sheet but keeps the book.
            b.IsAdditionalTable = IsAdditionalTable;
            LookupBooks.Add(b);
        }

        // add lookup table if not already added
        MultiMergeSheet sh1 = null;
        
        sh1 = b.Sheets.FirstOrDefault(sheet => sheet.Name == sheetName);
        if (sh1 == null)
        {
            sh1 = new MultiMergeSheet(b, sheetName, GetLookupHeaderRowsCount());
            sh1.IsAdditionalTable = IsAdditionalTable;
            b.Sheets.Add(sh1);
        }
    }

    public static Scenario GetFedorTestData(Excel._Application application)
    {
        return null;

    }

    public void AddMatchingColumn(MergeSettingsItem item)
    {
        // item.Master.ID is kept as NumberInOrder, but Column saves only Name to JSON, so after a
        // JSON reload these numbers are 0.
        MatchingColumns.Add(new MatchingColumn() 
            { MainTableColumn = new Column() { NumberInOrder = item.Master.ID, Name = item.Master.Name },
              LookupTableColumn = new Column() { NumberInOrder = item.Lookup.ID, Name = item.Lookup.Name }
            });
    }
    public List<MergeSettingsItem> GetMatchingItems()
    {
        List<MergeSettingsItem> result = new List<MergeSettingsItem>();

        // Rebuilds one MergeSettingsItem per pair in list order, copying NumberInOrder back to ID.
        foreach (var MatchingColumn in this.MatchingColumns)
        {
            result.Add(
                new MergeSettingsItem
                {
                    Master = new MergeDataColumn()
                    {
                        ID = MatchingColumn.MainTableColumn.NumberInOrder,
                        Name = MatchingColumn.MainTableColumn.Name
                    },
                    Lookup = new MergeDataColumn()
                    {
                        ID = MatchingColumn.LookupTableColumn.NumberInOrder,
                        Name = MatchingColumn.LookupTableColumn.Name
                    }
                }); 
        }
        return result;
    }

    public void AddUpdateColumn(MergeSettingsItem item)
    {
        UpdatedColumns.Add(new UpdateColumn()
        {
            MainTableColumn = new Column() { NumberInOrder = item.Master.ID, Name = item.Master.Name },
            LookupTableColumn = new Column() { NumberInOrder = item.Lookup.ID, Name = item.Lookup.Name }
        });
    }
    public List<MergeSettingsItem> GetUpdateItems()
    {
        List<MergeSettingsItem> result = new List<MergeSettingsItem>();

        foreach (var UpdatedColumn in this.UpdatedColumns)
        {
            result.Add(
                new MergeSettingsItem
                {
                    Master = new MergeDataColumn()
                    {
                        ID = UpdatedColumn.MainTableColumn.NumberInOrder,
                        Name = UpdatedColumn.MainTableColumn.Name
                    },
                    Lookup = new MergeDataColumn()
                    {
                        ID = UpdatedColumn.LookupTableColumn.NumberInOrder,
                        Name = UpdatedColumn.LookupTableColumn.Name
                    }
                });
        }
        return result;
    }
    
    public void AddAddColumn(MergeSettingsItem item)
    {
        // Only the lookup side of the item is kept; item.Master is ignored.
        AddedColumns.Add(new AddColumn()
        {
            LookupTableColumn = new Column() { NumberInOrder = item.Lookup.ID, Name = item.Lookup.Name }
        });
    }
    public List<MergeSettingsItem> GetAddItems()
    {
        List<MergeSettingsItem> result = new List<MergeSettingsItem>();

        foreach (var item in AddedColumns)
        {
            // No main column is stored, so Master is filled from the lookup column too, giving
            // both sides the same ID and Name.
            result.Add(
                new MergeSettingsItem
                {
                    Master = new MergeDataColumn()
                    {
                        ID = item.LookupTableColumn.NumberInOrder,
                        Name = item.LookupTableColumn.Name
                    },
                    Lookup = new MergeDataColumn()
                    {
                        ID = item.LookupTableColumn.NumberInOrder,
                        Name = item.LookupTableColumn.Name
                    }
                });
        }
        return result;
    }

    /// <summary>
    /// Compares only the three column lists: counts first, then Name pairwise at the same index.
    /// NumberInOrder, books, options and the scenario Name are ignored. The same pairs in a
    /// different order count as a change, and a null anotherScenario throws.
    /// </summary>
    public bool CompareChangeSettings(Scenario anotherScenario )
    {

        if (this.MatchingColumns.Count != anotherScenario.MatchingColumns.Count)
            return false;
        if (this.UpdatedColumns.Count != anotherScenario.UpdatedColumns.Count)
            return false;
        if (this.AddedColumns.Count != anotherScenario.AddedColumns.Count)
            return false;

        for (int i = 0; i < MatchingColumns.Count; i++)
        {
            if (this.MatchingColumns[i].MainTableColumn.Name != anotherScenario.MatchingColumns[i].MainTableColumn.Name)
                return false;
            if (this.MatchingColumns[i].LookupTableColumn.Name != anotherScenario.MatchingColumns[i].LookupTableColumn.Name)
                return false;
        }
            
        for (int i = 0; i < UpdatedColumns.Count; i++)
        {
            if (this.UpdatedColumns[i].MainTableColumn.Name != anotherScenario.UpdatedColumns[i].MainTableColumn.Name)
                return false;
            if (this.UpdatedColumns[i].LookupTableColumn.Name != anotherScenario.UpdatedColumns[i].LookupTableColumn.Name)
                return false;
        }

        for (int i = 0; i < AddedColumns.Count; i++)
        {
            if (this.AddedColumns[i].LookupTableColumn.Name != anotherScenario.AddedColumns[i].LookupTableColumn.Name)
                return false;
        }

        return true;
    }
}

}
