/*
 * Holds one worksheet of the XML spreadsheet data: its name, which defaults to "Sheet", and a
 * table that shares the owning ExcelDataXml. GetXml writes a Worksheet element with an ss:Name
 * attribute around the table's own output. Parse does the reverse from a reader positioned on the
 * worksheet element, taking the name from its attributes.
 */
using System.Xml;


namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Represents Worksheet in ExcelData.
    /// Has 'Name' of worksheet and 'Table' with 'Columns' and 'Rows'
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ExcelDataWorksheet
    {
        internal string Name { get; private set; }
        internal ExcelDataTable Table { get; private set; }

        internal ExcelDataWorksheet(ExcelDataXml owner)
        {
            Name = "Sheet";
            Table = new ExcelDataTable(owner);
        }

        internal void GetXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Worksheet");
            writer.WriteAttributeString("ss:Name", Name);
            Table.GetXml(writer);
            writer.WriteEndElement();
        }

        internal void Parse(XmlReader reader)
        {
            ExcelDataUtils.EnumAttributes(reader, (attrName, attrValue) =>
            {
                if (ExcelDataUtils.GetAttributeName(attrName).ToUpper() == "NAME")
                {
                    Name = attrValue;
                    return true;
                }
                return false;
            });

            // Reading continues until the reader is exhausted, and every table element met, at any
            // depth, is handed to the same Table.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName.ToLower() == "table")
                {
                    Table.Parse(reader);
                }
            }
        }
    }
}
