/*
 * Describes one workbook in a scenario as a folder Path plus a file Name, with its list of sheet
 * settings. Constructors fill Name and Path from a file path or from a workbook's FullName.
 * FilePath joins them back: as a URI when Path starts with "http", and as a local path otherwise.
 */
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ObroVik.AddIns.XLCombineRows.Classes;

[ComVisible(false)]
[System.Xml.Serialization.XmlRoot("Book")]
public class SettingsBook
{
    public SettingsBook()
    {
        Sheets = new List<SettingsSheet>();
        Name = " ";
    }

    /// <summary>
    /// Splits the path by removing the file name from it, so "C:\Data\book.xlsx" gives Name
    /// "book.xlsx" and Path "C:\Data\", keeping the trailing separator.
    /// </summary>
    public SettingsBook(string filePath) : this()
    {
        Name = ExtractName(filePath);
        Path = filePath.Replace(Name, string.Empty);
    }

    /// <summary>
    /// Opens the file through Excel's Workbooks collection, reads its name and path, then releases
    /// both COM references; the workbook itself stays open.
    /// </summary>
    public SettingsBook(_Application application, string filePath) : this()
    {
        var wbks = application.Workbooks;

        var wb = wbks.Open(filePath);
        try
        {
            LoadWorkbook(wb);
        }
        finally
        {
            if (wb != null)
            {
                Marshal.ReleaseComObject(wb);
            }
            if (wbks != null)
            {
                Marshal.ReleaseComObject(wbks);
            }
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

    public void LoadWorkbook(Workbook workbook)
    {
        if (workbook == null)
        {
            throw new System.ArgumentException("LoadWorkbook: workbook is null");
        }

        Name = ExtractName(workbook.FullName);
        Path = workbook.FullName.Replace(Name, string.Empty);
    }

    [JsonIgnore]
    public bool IsAdditionalTable;

    [JsonProperty("book-path")]
    public string Path;

    [JsonProperty("book-name")]
    [DefaultValue("")]
    public string Name;

    [JsonProperty("sheets")]
    public List<SettingsSheet> Sheets { get; set; }

    public static string CombineUriToString(string baseUri, string relativeOrAbsoluteUri)
    {
        var uri = new Uri(new Uri(baseUri), relativeOrAbsoluteUri);
        return uri.ToString();
    }

    [JsonIgnore]
    public string FilePath
    {
        get
        {
            var f = string.Empty;

            // An empty Path gives an empty string, even when Name is set.
            if (string.IsNullOrEmpty(Path))
            {
                return f;
            }

            // A slash is appended when missing, because URI resolution would otherwise replace the
            // last folder segment with Name.
            if (Path.StartsWith(@"http"))
            {
                f = CombineUriToString(Path + ((Path[Path.Length - 1] != '/') ? @"/" : string.Empty), Name);
            }
            else
            {
                f = System.IO.Path.Combine(Path + ((Path[Path.Length - 1] != '\\') ? @"\" : string.Empty), Name);
            }

            return f;
        }
    }
}
