using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using ObroVik.AddIns.Templates.Scenario;
using Ixnenex.Common.Interfaces;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlSplitTableWizard.Actions;
using ObroVik.AddIns.xlSplitTableWizard.Modes;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSplitTableWizard
{
    /// <summary>
    /// Split Table Wizard parameters
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class SplitTableScenarioParams
    {
      /// <summary>
      /// The JSON names of these options are the keys written in saved scenario files, so renaming
      /// one breaks loading of existing scenarios.
      /// </summary>
      [JsonProperty("Split by key columns")]
      public bool SplitByKeyColumns { get; set; }

      [JsonProperty("Split every rows")]
      public int SplitEveryRows { get; set; }

      [JsonProperty("Where to place the result")]
      public ResultMode DestinationResult { get; set; }

      [JsonProperty("Folder to place the result")]
      public string DestinationFolder { get; set; }

      [JsonProperty("New Name With Key Values")]
      public bool NewNameWithKeyValues { get; set; }

      [JsonProperty("New Name With Number")]
      public bool NewNameWithNumber { get; set; }

      [JsonProperty("Before Name")]
      public string BeforeName { get; set; }

      [JsonProperty("After Name")]
      public string AfterName { get; set; }

      [JsonProperty("Copy Header")]
      public bool CopyHeader { get; set; }

      [JsonProperty("Copy Header Range", Order = 4)]
      [XmlElement(Order = 4)]
      public SettingsBook CopyHeaderRange { get; set; }

      [JsonProperty("Use the first row to preserve formatting")]
      public bool UseTheFirstRowToPreserveFormatting { get; set; }

      [JsonProperty("Scenario version")]
      public int ScenarioVersion { get; set; }

      [JsonProperty("Split every key rows")]
      public int SplitEveryKeyRows { get; set; }

      [JsonProperty("Trim spaces in key values")]
      public bool TrimSpaces { get; set; }

      [JsonProperty("Dont break key values")]
      public bool DoNotBreakKeyValues { get; set; }

      [JsonProperty("Open folder after execution")]
      public bool OpenFolder { get; set; }


        public SplitTableScenarioParams()
        {
            
        }
    }

    /// <summary>
    /// Split Table Wizard Scenario
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class SplitTableScenario : CommonScenario
    {
        #region CommonScenario<> overrides

        public override CommonScenario LoadFromJsonFile(string filePath)
        {
            // A file containing only "null" deserializes to null, which is returned as is; the
            // defaults from the constructor apply to keys missing from the file.
            var res = JsonConvert.DeserializeObject<SplitTableScenario>(File.ReadAllText(filePath));
            if (res != null)
            {
                res.OpenedFilePath = filePath;
                // A scenario without a name gets one built from the file name, e.g. "a.json" gives
                // "(no name in a.json)".
                if (String.IsNullOrEmpty(res.Name))
                    res.Name = String.Format("(no name in {0})", Path.GetFileName(filePath));
            }
            return res;
        }

        [JsonIgnore]
        public override string AddinFolder => "Split Table";

        [JsonIgnore]
        public bool UseCurrentWorkbook { get; set; }

        /// <summary>
        /// Indicates whether to process the selected or all worksheets when all cells of a few worksheets are selected 
        /// </summary>
        [JsonIgnore]
        public bool UseCurrentWorksheet => UseCurrentWorkbook;

        /// <summary>
        /// Table range
        /// </summary>
        [JsonProperty("table", Order = 1)]
        [XmlElement(Order = 4)]
        public SettingsBook Table { get; set; }

        /// <summary>
        /// Group key columns
        /// </summary>
        [JsonProperty("key-columns", Order = 2)]
        [XmlElement(Order = 8)]
        public List<SettingsColumn> KeyColumns { get; set; }

        public override void Clear()
        {
            // Clear replaces the table and key columns with fresh empty objects; Options is left
            // as it is.
            Table = new SettingsBook();
            KeyColumns = new List<SettingsColumn>();
        }

        #endregion

        /// <summary>
        /// Split Table Wizard options
        /// </summary>
        [JsonProperty("options", Order = 3)]
        [XmlElement(Order = 9)]
        public SplitTableScenarioParams Options = new SplitTableScenarioParams();


        #region ctors

        public SplitTableScenario()
        {
            // Calling Clear here means Table and KeyColumns are never null right after
            // construction.
            Clear();
        }
        #endregion
    }
    #region SettingsBook class
    /// <summary>
    /// Table's workbook settings. 
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "Book")]
    public class SettingsBook
    {
        /// <summary>
        /// Indicates whethe it's an additional table
        /// </summary>
        [JsonIgnore]
        public bool IsAdditionalTable;

        /// <summary>
        /// Table's sheet
        /// </summary>
        [JsonProperty("sheets")]
        public SettingsSheet Sheet { get; set; }

        [JsonProperty("book-path")]
        public string Path;

        [JsonProperty("book-name")]
        [DefaultValue("")]
        public string Name;

        /// <summary>
        /// Relative Uri
        /// </summary>
        /// <param name="baseUri">String like http://localhist/dir1, https://localhos/s/dir1/fileStar1.xlsx</param>
        /// <param name="relativeOrAbsoluteUri">String like dir2/dir3, </param>
        /// <returns></returns>
        public static string CombineUriToString(string baseUri, string relativeOrAbsoluteUri)
        {
            var baseUriObj = new Uri(baseUri);
            var relativeOrAbsoluteUriObj = new Uri(baseUriObj, relativeOrAbsoluteUri);
            return relativeOrAbsoluteUriObj.ToString();
        }
      [JsonIgnore]
      public string FilePath
      {
        get
        {
          var res = string.Empty;
          if (string.IsNullOrEmpty(Path))
            return res;
          // Any path starting with "http" is treated as a URI and joined with '/', otherwise as a
          // file path joined with '\'.
          if (Path.StartsWith("http"))
            res = CombineUriToString(Path + (Path[Path.Length - 1] != '/' ? "/" : string.Empty), Name);
          else
            res = System.IO.Path.Combine(Path + (Path[Path.Length - 1] != '\\' ? "\\" : string.Empty), Name);
          return res;
        }
      }

      #region ctors
      /// <summary>
      /// default constructor
      /// </summary>
      public SettingsBook()
        {
            Sheet = new SettingsSheet();
            // The default name is a single space, not the empty string given by DefaultValue, so a
            // book that never had a name still writes one.
            Name = " ";
        }

        public SettingsBook(string filePath) : this()
        {
            Name = ExtractName(filePath);
            // Replace removes every occurrence of the file name, so a folder that contains the
            // same text as the file name loses it too; the result keeps the trailing separator.
            Path = filePath.Replace(Name, string.Empty);
        }

        public SettingsBook(_Application application, string filePath) : this()
        {
            var workbooks = application.Workbooks;
            // Open brings the workbook into Excel, and this constructor leaves it open; only the
            // COM references are released.
            var workbook = workbooks.Open(filePath);
            try
            {
                LoadWorkbook(workbook);
            }
            finally
            {
                // Both references are released even when LoadWorkbook throws.
                if (workbook != null) Marshal.ReleaseComObject(workbook);
                if (workbooks != null) Marshal.ReleaseComObject(workbooks);
            }
        }

        public string ExtractName(string filePath)
        {
            return System.IO.Path.GetFileName(filePath);
        }

        public string ExtractPath(string filePath)
        {
            return System.IO.Path.GetDirectoryName(filePath);
        }

        public SettingsBook(Workbook workbook) : this()
        {
            LoadWorkbook(workbook);
        }

        public void LoadWorkbook(Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            if (workbook == null)
                throw new ArgumentException("LoadWorkbook: workbook is null");
            
          Name = ExtractName(workbook.FullName);
          // Path keeps the trailing separator, e.g. "C:\Data\a.xlsx" gives Path "C:\Data\" and
          // Name "a.xlsx".
          Path = workbook.FullName.Replace(Name, string.Empty);
        }
        #endregion
    }
    #endregion

    #region SettingsSheet class
    /// <summary>
    /// Table's sheet settings
    /// </summary>
    [ComVisible(false)]
    [XmlRoot(ElementName = "Sheet")]
    public class SettingsSheet
    {
        /// <summary>
        /// Returns BoundRange string for the selected range on the sheet
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string RangeAddress { get; set; }

        #region Worksheet Settings
        /// <summary>
        /// Workbook settings that own this sheet
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public SettingsBook Owner;

        /// <summary>
        /// Seetting's name. Also works as an identificator
        /// </summary>
        [JsonProperty("name")]
        public string Name;

        /// <summary>
        /// Count of header rows in the selected range
        /// </summary>
        [JsonProperty("header-rows-count")]
        [DefaultValue(0)]
        public int HeaderRowsCount;
        #endregion

        #region ctors
        public SettingsSheet()
        {
        }

        public SettingsSheet(SettingsBook owner) : this()
        {
            Owner = owner;
        }

        public SettingsSheet(SettingsBook owner, Worksheet worksheet, Range range) : this()
        {
            Owner = owner;
            Name = worksheet.Name;
            // RangeAddress is ignored by JSON and XML, so it exists only for the current session.
            RangeAddress = adxRangeUtils.GetLocalAddress(range, false);
        }

        public SettingsSheet(SettingsBook owner, string sheetName, int headerRowsCount) : this()
        {
            Owner = owner;
            Name = sheetName;
            HeaderRowsCount = headerRowsCount;
        }
        #endregion
    }
    #endregion

    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class SettingsColumn
    {
      /// <summary>
      /// Column's number in order
      /// </summary>
      [JsonIgnore]
      public int NumberInOrder;

      /// <summary>
      /// Number of chraraters to consider
      /// </summary>
      [JsonProperty("number-of-characters")]
      public int NumberOfCharacters;

      /// <summary>
      /// Column's name
      /// </summary>
      [JsonProperty("name")]
      public string Name;
    }
}
