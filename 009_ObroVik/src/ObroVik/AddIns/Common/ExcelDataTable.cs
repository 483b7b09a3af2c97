using System.Xml;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// The Table of a worksheet: sizes the owner's Columns and Cells from ss:ExpandedColumnCount/ss:ExpandedRowCount
    /// and reads its Column and Row elements into them.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ExcelDataTable
    {
        internal ExcelDataRow[] Rows { get; private set; }

        private ExcelDataXml Owner { get; set; }

        internal ExcelDataTable(ExcelDataXml owner)
        {
            Owner = owner;
            Rows = new ExcelDataRow[0];
        }

        internal void Parse(XmlReader reader)
        {
            // Missing counts read as 0. Every Column and Row position must fit within these
            // counts, since the arrays are sized from them.
            int colCount = GetInt(reader, "EXPANDEDCOLUMNCOUNT"), rowCount = GetInt(reader, "EXPANDEDROWCOUNT");
            Owner.Columns = new ExcelDataColumn[colCount];
            for (int i = 0; i < colCount; i++)
                Owner.Columns[i] = new ExcelDataColumn(Owner);
            Owner.Cells = new ExcelDataCell[rowCount, colCount];
            Rows = new ExcelDataRow[rowCount];

            using (XmlReader subReader = reader.ReadSubtree())
            {
                int nextCol = 0, nextRow = 0;
                while (subReader.Read())
                {
                    if (subReader.NodeType != XmlNodeType.Element) continue;
                    string name = subReader.LocalName.ToUpper();
                    // ss:Index is 1-based and jumps forward; ss:Span repeats a column.
                    int index = GetInt(subReader, "INDEX") - 1;
                    // Index is -1 without ss:Index, and it only ever moves the position forward.
                    if (name == "COLUMN")
                    {
                        if (index > nextCol) nextCol = index;
                        // ss:Span counts extra columns: span 0 fills one column, span 2 fills
                        // three from the same element.
                        for (int span = GetInt(subReader, "SPAN"); span >= 0; span--)
                            Owner.Columns[nextCol++].Parse(subReader);
                    }
                    else if (name == "ROW")
                    {
                        if (index > nextRow) nextRow = index;
                        ExcelDataRow row = new ExcelDataRow(Owner);
                        row.Parse(subReader, nextRow);
                        Rows[nextRow++] = row;
                    }
                }
            }
        }

        internal void GetXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Table");
            writer.WriteAttributeString("ss:ExpandedColumnCount", Owner.Columns.Length.ToString());
            writer.WriteAttributeString("ss:ExpandedRowCount", Rows.Length.ToString());

            // A column without settings writes no element; an empty one keeps the later columns in place.
            int last = Owner.Columns.Length - 1;
            while (last >= 0 && !HasSettings(Owner.Columns[last])) last--;
            // Trailing columns without settings are dropped. With settings only on column 2 of 5,
            // two empty Column elements precede it and nothing follows.
            for (int i = 0; i <= last; i++)
            {
                if (HasSettings(Owner.Columns[i]))
                    Owner.Columns[i].GetXml(writer);
                else
                {
                    writer.WriteStartElement("Column");
                    writer.WriteEndElement();
                }
            }

            for (int i = 0; i < Rows.Length; i++)
                if (Rows[i] != null)
                    Rows[i].GetXml(writer, i, i > 0 ? Rows[i - 1] : null);

            writer.WriteEndElement();
        }

        private static bool HasSettings(ExcelDataColumn col)
        {
            return col.Style != null || col.Hidden || col.AutoFitWidth || col.Width > 0;
        }

        // The integer value of the element's attribute of that (unprefixed, upper-case) name, 0 if none.
        private static int GetInt(XmlReader reader, string name)
        {
            int result = 0;
            // Stops at the first matching name with a whole number. An unparsable value leaves 0,
            // since TryParse resets result on failure.
            ExcelDataUtils.EnumAttributes(reader, (attrName, attrValue) =>
                ExcelDataUtils.GetAttributeName(attrName).ToUpper() == name && int.TryParse(attrValue, out result));
            // Returns the reader from the attributes to the element, so the caller's reads
            // continue from there.
            reader.MoveToElement();
            return result;
        }
    }
}
