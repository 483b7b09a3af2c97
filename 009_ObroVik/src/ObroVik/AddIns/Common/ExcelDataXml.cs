using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// An XML Spreadsheet 2003 document: its styles and its (first) worksheet, whose table stores
    /// the columns and cells here.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ExcelDataXml
    {
        internal const string Namespace = "urn:schemas-microsoft-com:office:spreadsheet";

        internal ExcelDataStyles Styles { get; private set; }
        internal ExcelDataColumn[] Columns { get; set; }
        internal ExcelDataCell[,] Cells { get; set; }
        internal CultureInfo Culture { get; set; }
        // Merged areas: X = column, Y = row (0-based), Width/Height in cells.
        internal List<Rectangle> MergeCells { get; private set; }
        internal ExcelDataWorksheet Worksheet { get; private set; }

        internal ExcelDataXml(string xml)
        {
            Styles = new ExcelDataStyles();
            Columns = new ExcelDataColumn[0];
            Cells = new ExcelDataCell[0, 0];
            Culture = CultureInfo.CurrentCulture;
            MergeCells = new List<Rectangle>();
            Worksheet = new ExcelDataWorksheet(this);
            // Styles must come before the Worksheet in the text, because cells look up ss:StyleID
            // in Styles while they are parsed.
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element) continue;
                    // Element names are matched case-sensitively here, unlike inside the table.
                    if (reader.LocalName == "Style")
                        new ExcelDataStyle(reader, this).Add(Styles);
                    else if (reader.LocalName == "Worksheet")
                        Worksheet.Parse(reader);
                }
        }

        internal string GetXml()
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlTextWriter writer = new XmlTextWriter(stringWriter))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    // This processing instruction marks the file as an Excel spreadsheet for the
                    // shell.
                    writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                    writer.WriteStartElement("Workbook", Namespace);
                    // Binds the ss prefix to the same namespace as the default one.
                    writer.WriteAttributeString("xmlns", "ss", null, Namespace);
                    // Styles are written before the worksheet, the order that reading needs.
                    writer.WriteStartElement("Styles");
                    foreach (ExcelDataStyle style in Styles.Values)
                        style.GetXml(writer);
                    writer.WriteEndElement();
                    Worksheet.GetXml(writer);
                    writer.WriteEndElement();
                }
                return stringWriter.ToString();
            }
        }
    }
}
