/*
 * Describes one workbook of a merge setup by its folder (Path) and file name (Name), plus the
 * sheets chosen in it. The constructors fill Path and Name either by splitting a path string or
 * from an Excel workbook's FullName; one of them first opens the file through Excel. FilePath
 * rebuilds the full location on demand. It joins the parts as a URI when Path starts with "http"
 * and as a Windows path otherwise.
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
[XmlRoot(@"Book")]

public class MultiMergeBook
{
    [JsonIgnore]
    public bool IsAdditionalTable = false;
    public static string CombineUriToString(string baseUri, string relativeOrAbsoluteUri)
    {
        Uri baseUri2 = new Uri(baseUri);
        Uri url = new Uri(baseUri2, relativeOrAbsoluteUri);
        return url.ToString();
    }

    [JsonProperty("book-path")]
    public string Path;
    [JsonProperty("book-name")]
    [DefaultValue("")]
    public string Name;

    [JsonIgnore]
    public string FilePath
    {
        get
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(Path))
                return result;

            // A separator is appended only when Path lacks one, so C:\d and C:\d\ both yield
            // C:\d\a.xlsx for Name a.xlsx.
            if (Path.StartsWith("http"))
                result = CombineUriToString(Path + (Path[Path.Length - 1] != '/' ? "/" : string.Empty), this.Name);
            else
                result = System.IO.Path.Combine(Path + (Path[Path.Length - 1] != '\\' ? "\\" : string.Empty), this.Name);

            return result;
        }
    }
    
    [JsonProperty("sheets")]
    public List<MultiMergeSheet> Sheets { get; set; }
    
    public MultiMergeBook()
    {
        Name = " ";
        this.Sheets = new List<MultiMergeSheet>();
    }

    public MultiMergeBook(string filePath): this()
    {
        Name = ExtractName(filePath);
        // Path is what is left once the file name is removed, e.g. C:\d\a.xlsx gives Name a.xlsx
        // and Path C:\d\ with its trailing separator.
        Path = filePath.Replace(Name, string.Empty);
    }

    public MultiMergeBook(Microsoft.Office.Interop.Excel._Application application, string filePath): this()
    {
        Excel.Workbooks wbs = application.Workbooks;
        // Every optional Open argument is passed as Type.Missing so Excel applies its own
        // defaults.
        Excel.Workbook wb = wbs.Open(filePath, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);

        try
        {
            LoadWorkbook(wb);
        }
        finally
        {
            // Only the COM references are released here; the opened workbook itself is left open
            // in Excel.
            if (wb != null)
                Marshal.ReleaseComObject(wb);

            if (wbs != null)
                Marshal.ReleaseComObject(wbs);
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

    public MultiMergeBook(Excel.Workbook workbook) : this()
    {
        LoadWorkbook(workbook);
    }

    public void LoadWorkbook(Excel.Workbook workbook)
    {
        // A null workbook raises ArgumentException before any COM property is read.
        if (workbook == null)
            throw new ArgumentException("LoadWorkbook: workbook is null");

        Name = ExtractName(workbook.FullName);
        Path = workbook.FullName.Replace(Name, string.Empty);
    }
   
}

}
