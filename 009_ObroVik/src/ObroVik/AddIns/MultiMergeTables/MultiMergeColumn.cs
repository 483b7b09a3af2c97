/*
 * Holds just a column name in a public field under an XmlRoot of "Column", a plain data shape for
 * XML serialization that carries no column position.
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
[XmlRoot(@"Column")]
public class MultiMergeColumn
{
    public string Name;
    public MultiMergeColumn() 
    {
    }

}

}
