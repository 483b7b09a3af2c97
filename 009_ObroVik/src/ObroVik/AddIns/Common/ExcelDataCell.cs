using System.Drawing;
using System.Xml;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// A Cell of an Excel XML table: its style, formula, merge and Data (type and text).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ExcelDataCell
    {
        internal ExcelDataRow Row { get; set; }
        internal ExcelDataColumn Column { get; set; }
        // 1-based ss:Index, -1 when the cell carried none.
        internal int Index { get; private set; }
        internal ExcelDataStyle Style { get; private set; }
        internal string Formula { get; private set; }
        internal int MergeAcross { get; private set; }
        internal int MergeDown { get; private set; }
        internal string Type { get; private set; }
        internal string Value { get; private set; }

        private ExcelDataXml Owner { get; set; }

        internal ExcelDataCell(ExcelDataXml owner)
        {
            Owner = owner;
            Index = -1;
        }

        /// <summary>
        /// The reader must stand on a Cell element. Its attributes are read from the outer reader
        /// first. An unparsable ss:Index keeps -1, and an ss:StyleID not in Owner.Styles leaves
        /// Style null.
        /// </summary>
        internal void Parse(XmlReader reader)
        {
            using (XmlReader subReader = reader.ReadSubtree())
            {
                ExcelDataUtils.EnumAttributes(reader, (attrName, attrValue) =>
                {
                    int number;
                    ExcelDataStyle style;
                    switch (ExcelDataUtils.GetAttributeName(attrName).ToUpper())
                    {
                        case "INDEX": if (int.TryParse(attrValue, out number)) Index = number; break;
                        case "STYLEID": if (Owner.Styles.TryGetValue(attrValue, out style)) Style = style; break;
                        case "FORMULA": Formula = attrValue; break;
                        case "MERGEACROSS": if (int.TryParse(attrValue, out number)) MergeAcross = number; break;
                        case "MERGEDOWN": if (int.TryParse(attrValue, out number)) MergeDown = number; break;
                    }
                    // False keeps the enumeration going, so every attribute of the cell is seen.
                    return false;
                });

                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element && subReader.LocalName.ToUpper() == "DATA")
                    {
                        ExcelDataUtils.EnumAttributes(subReader, (attrName, attrValue) =>
                        {
                            if (ExcelDataUtils.GetAttributeName(attrName).ToUpper() != "TYPE") return false;
                            Type = attrValue;
                            // Stops after ss:Type; other Data attributes are ignored.
                            return true;
                        });
                        // Goes back from the attributes to the Data element so ReadString reads
                        // its text; with several Data elements the last one wins.
                        subReader.MoveToElement();
                        Value = subReader.ReadString();
                    }
                }
            }
        }

        // Registers the merged area that starts at this cell's 0-based position.
        internal void AddMergeCell(int rowIndex, int colIndex)
        {
            // Only merged cells register. MergeAcross 2 and MergeDown 1 at row 3, column 0 give
            // Rectangle(0, 3, 3, 2).
            if (MergeAcross > 0 || MergeDown > 0)
                Owner.MergeCells.Add(new Rectangle(colIndex, rowIndex, MergeAcross + 1, MergeDown + 1));
        }

        // A cell after the row's first column is written with its ss:Index, so gaps and merges keep their places.
        internal void GetXml(XmlTextWriter writer, int colIndex, bool first)
        {
            writer.WriteStartElement("Cell");
            if (!first)
                writer.WriteAttributeString("ss:Index", (colIndex + 1).ToString());
            if (Style != null)
                writer.WriteAttributeString("ss:StyleID", Style.ID);
            if (Formula != null)
                writer.WriteAttributeString("ss:Formula", Formula);
            if (MergeAcross > 0)
                writer.WriteAttributeString("ss:MergeAcross", MergeAcross.ToString());
            if (MergeDown > 0)
                writer.WriteAttributeString("ss:MergeDown", MergeDown.ToString());
            // Value is written only with a type, so a cell without ss:Type loses any text it had.
            if (Type != null)
            {
                writer.WriteStartElement("Data");
                writer.WriteAttributeString("ss:Type", Type);
                writer.WriteString(Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
