/*
 * One sheet of a SettingsBook. Its name and header row count are saved, while the owner link,
 * range address and table flag live only in memory.
 */
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Classes;

[ComVisible(false)]
[System.Xml.Serialization.XmlRoot("Sheet")]
public class SettingsSheet
{
    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore]
    public bool IsAdditionalTable;

    /// <summary>
    /// Excluded from both serializers because the owning book already lists this sheet, and
    /// following the link would loop back.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore]
    public SettingsBook Owner;

    [JsonProperty("name")]
    public string Name;

    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore]
    public string RangeAddress { get; set; }

    [DefaultValue(0)]
    [JsonProperty("header-rows-count")]
    public int HeaderRowsCount;

    public SettingsSheet() { }

    public SettingsSheet(SettingsBook owner) : this()
    {
        Owner = owner;
    }

    /// <summary>
    /// Takes the sheet name from the worksheet and stores the range's address text.
    /// </summary>
    public SettingsSheet(SettingsBook owner, Worksheet worksheet, Range range) : this()
    {
        Owner = owner;
        Name = worksheet.Name;
        RangeAddress = adxRangeUtils.GetLocalAddress(range, false);
    }

    public SettingsSheet(SettingsBook owner, string sheetName, int headerRowsCount) : this()
    {
        Owner = owner;
        Name = sheetName;
        HeaderRowsCount = headerRowsCount;
    }
}
