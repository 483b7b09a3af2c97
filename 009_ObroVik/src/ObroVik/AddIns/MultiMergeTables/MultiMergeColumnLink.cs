/*
 * Defines the three column links a scenario stores. A matching pair and an update pair each tie a
 * main-table column to a lookup-table column, while an add entry names only a lookup column.
 * Scenario builds these from MergeSettingsItem values and turns them back.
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
public class MatchingColumn
{
    [JsonProperty("main-table-column")]
    public Column MainTableColumn;
    [JsonProperty("lookup-table-column")]
    public Column LookupTableColumn;

}




[ComVisible(false)]
public class UpdateColumn
{
    [JsonProperty("main-table-column")]
    public Column MainTableColumn;
    [JsonProperty("lookup-table-column")]
    public Column LookupTableColumn;
}

/// <summary>
/// No main-table column is kept, so GetAddItems later reuses the lookup column for both sides.
/// </summary>
[ComVisible(false)]
public class AddColumn
{
    [JsonProperty("lookup-table-column")]
    public Column LookupTableColumn;
}

}
