/*
 * Represents one chosen sheet inside a MultiMergeBook. Its name and header row count are saved.
 * The range address, the back-reference to the owning book and the additional-table flag are
 * excluded from both XML and JSON output.
 */
using System;
using ObroVik.AddIns.Controllers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing;
using Color = System.Drawing.Color;
using System.ComponentModel;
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
[ComVisible(false)]
[XmlRoot(@"Sheet")]

public class MultiMergeSheet
{
    public MultiMergeSheet()
    {
    }
    public MultiMergeSheet(MultiMergeBook owner)
        : this()
    {
        this.Owner = owner;
    }
    public MultiMergeSheet(MultiMergeBook owner, Excel.Worksheet worksheet, Excel.Range range)
        : this()
    {
        this.Owner = owner;
        Name = worksheet.Name;
        RangeAddress = adxRangeUtils.GetLocalAddress(range, false);
    }

    public MultiMergeSheet(MultiMergeBook owner, string sheetName, int headerRowsCount)
        : this()
    {
        Owner = owner;
        Name = sheetName;
        HeaderRowsCount = headerRowsCount;
    }

    /// <summary>
    /// Set for sheets added with the flag by Scenario.AddLookupTable;
    /// Scenario.RemoveAdditionalTables drops such sheets.
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public bool IsAdditionalTable = false;

    [JsonProperty("name")]
    public string Name;

    [DefaultValue(0)]
    [JsonProperty("header-rows-count")]
    public int HeaderRowsCount;

    [XmlIgnore]
    [JsonIgnore]
    public string RangeAddress { get; set; }

    /// <summary>
    /// Ignored because the owning book lists this sheet in Sheets, so serializing Owner would lead
    /// from the sheet to the book and back again.
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public MultiMergeBook Owner;

}

}
