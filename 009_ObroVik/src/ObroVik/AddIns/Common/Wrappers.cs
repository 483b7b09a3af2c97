/*
 * Reads and writes the rows, columns and styles of an Excel XML spreadsheet table for an owning
 * ExcelDataXml. The owner holds the shared Columns array, the two-dimensional Cells grid, the
 * Styles lookup and the Culture used for numbers. Parse methods walk attributes through
 * ExcelDataUtils.EnumAttributes and resolve StyleID values against Owner.Styles, so a style must
 * be registered before a row or column that refers to it is parsed. Row parsing creates cells and
 * stores them in Owner.Cells at the row's index. GetXml methods write ss:-prefixed attributes back
 * and omit values still at their defaults. Styles keep a copy of their original element, made by
 * CopyElement, and write it back unchanged.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// A wrapper class for Excel XML table.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExcelDataRow
    {
        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="owner">(Internal use only)</param>
        internal ExcelDataRow(ExcelDataXml owner)
        {
            this.Owner = owner;
            // Height -1 and Index -1 mean the value was not given; GetXml writes ss:Height only
            // for a positive Height.
            this.Height = -1;
            this.Hidden = false;

            // Index only records a parsed ss:Index; GetXml derives the index it writes from its
            // rowIndex argument instead.
            this.Index = -1;
        }

        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="writer">(Internal use only)</param>
        /// <param name="rowIndex">(Internal use only)</param>
        /// <param name="preRow">(Internal use only)</param>
        internal void GetXml(XmlTextWriter writer, int rowIndex, ExcelDataRow preRow)
        {
            writer.WriteStartElement("Row");

            if (this.Style != null)
                writer.WriteAttributeString("ss:StyleID", this.Style.ID);

            // ss:Index is one-based and is written only when no row precedes this one and it is
            // not row 0. For example, rowIndex 4 with preRow null writes ss:Index="5", while a row
            // that has a predecessor carries no index.
            if (preRow == null && rowIndex > 0)
                writer.WriteAttributeString("ss:Index", (rowIndex + 1).ToString());

            if (this.Hidden)
                writer.WriteAttributeString("ss:Hidden", "1");

            if (this.Height > 0)
                writer.WriteAttributeString("ss:Height", this.Height.ToString(this.Owner.Culture));

            // Columns.Length bounds the loop, so Owner.Cells must have at least that many columns
            // in its second dimension.
            int colCount = this.Owner.Columns.Length;
            ExcelDataColumn preCol = null;

            for (int colIndex = 0; colIndex < colCount; colIndex++)
            {
                ExcelDataColumn col = this.Owner.Columns[colIndex];
                // A null column slot skips its cell entirely. Because preCol then becomes null,
                // the cell after such a gap gets true as the third argument, just as the cell in
                // column 0 does.
                if (col != null)
                {
                    ExcelDataCell cell = this.Owner.Cells[rowIndex, colIndex];
                    if (cell != null)
                        cell.GetXml(writer, colIndex, preCol == null);
                }

                preCol = col;
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="reader">(Internal use only)</param>
        internal void Parse(XmlReader reader, int rowIndex)
        {
            // ReadSubtree confines subReader to this Row element, while the attributes are still
            // read from the outer reader, which stays on the Row start tag. Disposing subReader at
            // the end of the using block leaves the outer reader on the Row's end tag.
            using (var subReader = reader.ReadSubtree())
            {
                // The callback always returns false, so EnumAttributes visits every attribute
                // instead of stopping early.
                ExcelDataUtils.EnumAttributes(reader, (attrName, attrValue) =>
                {
                    bool res = false;
                    // GetAttributeName returns the name unchanged; EnumAttributes already passes
                    // LocalName, so no ss: prefix is present here.
                    string attr = ExcelDataUtils.GetAttributeName(attrName);

                    // Names are upper-cased, so matching ignores case. A StyleID not found in
                    // Owner.Styles leaves Style as it was.
                    if (attr.ToUpper() == "STYLEID")
                    {
                        ExcelDataStyle style = null;
                        if (this.Owner.Styles.TryGetValue(attrValue, out style))
                        {
                            this.Style = style;
                            return res;
                        }
                    }
                    else if (attr.ToUpper() == "INDEX")
                    {
                        Int32 index = -1;
                        // A non-numeric Index is ignored, and Index keeps -1.
                        if (Int32.TryParse(attrValue, out index))
                        {
                            this.Index = index;
                            return res;
                        }
                    }
                    else if (attr.ToUpper() == "HEIGHT")
                    {
                        this.Height = attrValue.ToDouble(this.Owner.Culture);
                        return res;
                    }
                    else if (attr.ToUpper() == "HIDDEN")
                    {
                        Int32 hidden = 0;
                        // Only the value 1 hides the row. Any other integer sets Hidden to false,
                        // and non-numeric text leaves it unchanged.
                        if (Int32.TryParse(attrValue, out hidden))
                            this.Hidden = (hidden == 1);
                    }

                    return res;
                });

                // Read value
                int nextColIndex = 0;
                // Every node in the row's subtree is read, but only elements named Cell, in any
                // letter case, create cells.
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element && subReader.LocalName.ToUpper() == "CELL")
                    {
                        // Create a new cell
                        ExcelDataCell cell = new ExcelDataCell(this.Owner);

                        // Parse a cell data
                        cell.Parse(subReader);
                        // Row and Column are assigned only after cell.Parse returns, so they are
                        // not yet set while the cell parses.
                        cell.Row = this;

                        // A cell's Index is one-based and only moves placement forward. With
                        // nextColIndex 2 and Index 5, the cell goes to column 4 and the next cell
                        // to column 5. An Index that does not point past the current position is
                        // ignored, so placement never moves left.
                        if (cell.Index - 1 > nextColIndex)
                            nextColIndex = cell.Index - 1;

                        // nextColIndex indexes the Columns array directly, so a row may not place
                        // more cells than Columns has slots; the slot found may be null.
                        cell.Column = this.Owner.Columns[nextColIndex];

                        // AddMergeCell receives the zero-based row and column where the cell is
                        // stored.
                        cell.AddMergeCell(rowIndex, nextColIndex);

                        // Add the cell to the storage
                        this.Owner.Cells[rowIndex, nextColIndex++] = cell;
                    }
                }
            }
        }

        internal double Height { get; private set; }
        internal ExcelDataStyle Style { get; private set; }
        internal bool Hidden { get; private set; }
        internal int Index { get; private set; }

        private ExcelDataXml Owner { get; set; }
    }

    /// <summary>
    /// A wrapper class for Excel XML table.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExcelDataColumn
    {
        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="owner">(Internal use only)</param>
        internal ExcelDataColumn(ExcelDataXml owner)
        {
            this.Owner = owner;
            this.Hidden = false;
            // Width -1 means no width; GetXml writes ss:Width only when Width is positive.
            this.Width = -1;
        }

        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="writer">(Internal use only)</param>
        internal void GetXml(XmlTextWriter writer)
        {
            // A column with no style, not hidden, without AutoFitWidth and without a positive
            // width writes no Column element at all.
            if (this.Style != null || this.Hidden || this.AutoFitWidth || this.Width > 0)
            {
                writer.WriteStartElement("Column");

                if (this.Style != null)
                    writer.WriteAttributeString("ss:StyleID", this.Style.ID);

                if (this.Hidden)
                    writer.WriteAttributeString("ss:Hidden", "1");

                if (this.AutoFitWidth)
                    writer.WriteAttributeString("ss:AutoFitWidth", "1");

                if (this.Width > 0)
                    writer.WriteAttributeString("ss:Width", this.Width.ToString(this.Owner.Culture));

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="reader">(Internal use only)</param>
        internal void Parse(XmlReader reader)
        {
            // Parse reads only StyleID, Width and Hidden; AutoFitWidth is never set here and
            // changes only through its internal setter. As in the row parser, the callback returns
            // false, so every attribute is visited.
            ExcelDataUtils.EnumAttributes(reader, (attrName, attrValue) =>
            {
                bool res = false;
                string attr = ExcelDataUtils.GetAttributeName(attrName);
                if (attr.ToUpper() == "STYLEID")
                {
                    ExcelDataStyle style = null;
                    if (this.Owner.Styles.TryGetValue(attrValue, out style))
                    {
                        this.Style = style;
                        return res;
                    }
                }
                else if (attr.ToUpper() == "WIDTH")
                {
                    // Unparseable text gives Width 0, which GetXml then omits.
                    this.Width = attrValue.ToDouble(this.Owner.Culture);
                    return res;
                }
                else if (attr.ToUpper() == "HIDDEN")
                {
                    Int32 hidden = 0;
                    // As for rows, only 1 hides the column, another integer unhides it, and
                    // non-numeric text is ignored.
                    if (Int32.TryParse(attrValue, out hidden))
                        this.Hidden = (hidden == 1);
                }

                return res;
            });
        }

        internal double Width { get; set; }
        internal ExcelDataStyle Style { get; set; }
        internal bool Hidden { get; private set; }
        internal bool AutoFitWidth { get; set; }

        private ExcelDataXml Owner { get; set; }
    }

    /// <summary>
    /// A wrapper class for Excel XML table.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExcelDataStyle
    {
        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="owner">(Internal use only)</param>
        internal ExcelDataStyle(XmlReader reader, ExcelDataXml owner)
        {
            // Owner is set before Parse runs because Parse looks up the parent style in
            // Owner.Styles.
            this.Owner = owner;
            this.ID = String.Empty;
            this.Parent = null;
            // ID and ParentID start empty and are filled from the element's attributes during
            // Parse.
            this.ParentID = String.Empty;

            this.Parse(reader);
        }

        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="styles">(Internal use only)</param>
        internal void Add(ExcelDataStyles styles)
        {
            // Ancestors are registered first, recursively, so a parent reaches the collection
            // before its child.
            if (this.Parent != null)
                this.Parent.Add(styles);

            // Any exception from styles.Add is swallowed. If Add rejects an ID already present,
            // for example a parent shared by several styles and reached once per child, the
            // earlier entry stays and nothing reaches the caller.
            try { styles.Add(this.ID, this); }
            catch { }
        }

        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="writer">(Internal use only)</param>
        internal void GetXml(XmlTextWriter writer)
        {
            // write origin text
            writer.WriteString("\r");
            // XmlData is written raw, without escaping, after a carriage-return text node. It
            // holds the indented element text built by CopyElement.
            writer.WriteRaw(this.XmlData);
        }

        /// <summary>
        /// (Internal use only)
        /// </summary>
        /// <param name="reader">(Internal use only)</param>
        internal void Parse(XmlReader reader)
        {
            // CopyElement calls the callback for each attribute that is not a namespace
            // declaration while copying, so ID and ParentID are already set when XmlData is
            // assigned.
            this.XmlData = ExcelDataUtils.CopyElement(reader, (attrLocalName, attrValue) =>
            {
                // Local names are compared upper-cased, so ID, Id and id all match.
                switch (attrLocalName.ToUpper())
                {
                    case "ID":
                        this.ID = attrValue;
                        break;

                    case "PARENT":
                        this.ParentID = attrValue;
                        ExcelDataStyle style = null;
                        // The parent resolves only if a style with that ID was already added to
                        // Owner.Styles. Otherwise Parent stays null, ParentID keeps the text, and
                        // a diagnostic line is written.
                        if (this.Owner.Styles.TryGetValue(this.ParentID, out style))
                            this.Parent = style;

                        if (this.Parent == null && this.ParentID != String.Empty)
                            ObroVik.AddIns.Common.adxUtils.WriteLine("!!! ExcelDataStyle: Parent == null; parentID == " + this.ParentID);
                        break;

                    default: break;
                }
            });
        }

        public string ID { get; private set; }
        public string ParentID { get; private set; }
        public ExcelDataStyle Parent { get; private set; }
        public string XmlData { get; private set; }

        private ExcelDataXml Owner { get; set; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    internal static class ExcelDataUtils
    {
        /// <summary>
        /// Every "." is replaced with the culture's decimal separator before parsing. Under a
        /// culture whose separator is ",", the text "12.5" becomes "12,5" and parses as 12.5. Text
        /// that still fails to parse gives 0 rather than an exception.
        /// </summary>
        public static double ToDouble(this string value, CultureInfo culture)
        {
            double result = 0;
            if (double.TryParse(value.Replace(".", culture.NumberFormat.NumberDecimalSeparator), NumberStyles.Float | NumberStyles.AllowThousands, culture, out result))
                return result;
            else
                return 0;

        }

        // Get an unprefixed version of the attribute name
        internal static string GetAttributeName(string attribute)
        {
            // Returns the name unchanged; callers already receive local names.
            return attribute;
        }

        // Check all available attributes
        internal static void EnumAttributes(XmlReader reader, Func<string, string, bool> checkAttribute)
        {
            // Calls the callback for each attribute in document order until it returns true, and
            // never calls it when there are no attributes. The reader is left on the last
            // attribute visited and is not moved back to the element.
            if (reader.MoveToFirstAttribute())
                if (!checkAttribute(reader.LocalName, reader.Value))
                    while (reader.MoveToNextAttribute())
                        if (checkAttribute(reader.LocalName, reader.Value))
                            break;
        }

        /// <summary>
        /// Same walk as EnumAttributes, but it also passes the qualified name, which CopyElement
        /// needs in order to recognise namespace declarations.
        /// </summary>
        internal static void EnumAttributesA(XmlReader reader, Func<string, string, string, bool> checkAttribute)
        {
            if (reader.MoveToFirstAttribute())
                if (!checkAttribute(reader.Name, reader.LocalName, reader.Value))
                    while (reader.MoveToNextAttribute())
                        if (checkAttribute(reader.Name, reader.LocalName, reader.Value))
                            break;
        }

        /// <summary>
        /// Copies the element under the reader into a new string: the start tag by local name
        /// (prefix dropped), its attributes, and nested elements, recursively. Only elements and
        /// attributes are reproduced; text between elements is not copied.
        /// </summary>
        internal static string CopyElement(XmlReader reader, Action<string, string> checkAttribute)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlTextWriter textWriter = new XmlTextWriter(stringWriter))
                {
                    // Indented output is what ExcelDataStyle later writes back raw, so the copied
                    // text spans several lines.
                    textWriter.Formatting = Formatting.Indented;
                    textWriter.WriteStartElement(reader.LocalName);
                    CopyElement(reader, textWriter, checkAttribute);
                    textWriter.WriteEndElement();
                    return stringWriter.ToString();
                }
            }
        }

        private static string CopyElement(XmlReader reader, XmlWriter writer, Action<string, string> checkAttribute)
        {
            // Attributes are read from reader, which is still on the element, while subReader
            // walks the element's children.
            using (var subReader = reader.ReadSubtree())
            {
                ExcelDataUtils.EnumAttributesA(reader, (attrName, attrLocalName, attrValue) =>
                {
                    // Namespace declarations (xmlns and xmlns:...) are neither copied nor
                    // reported. Other attributes keep their qualified name, such as ss:ID, and the
                    // callback gets the local name.
                    if (!attrName.StartsWith("xmlns"))
                    {
                        if (checkAttribute != null)
                            checkAttribute(attrLocalName, attrValue);

                        writer.WriteAttributeString(attrName, attrValue);
                    }

                    // Returning false makes EnumAttributesA visit all attributes.
                    return false;
                });

                // Each child element is copied by a recursive call over its own subtree. Disposing
                // that inner reader leaves subReader on the child's end tag, so the loop moves to
                // the next sibling instead of visiting the child's descendants a second time.
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        writer.WriteStartElement(subReader.LocalName);
                        CopyElement(subReader, writer, checkAttribute);
                        writer.WriteEndElement();
                    }
                }
            }

            return string.Empty;
        }
    }
}
