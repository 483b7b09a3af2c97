/*
 * Reads SpreadSheetML workbook XML into a model of styles, a table, columns, rows and cells. The
 * constructor finds the Workbook element and passes subtree readers down a chain: workbook to
 * styles and worksheets, worksheet to table, table to columns and rows, row to cells, and cell to
 * its Data element. Style ids on columns, rows and cells resolve only against styles already added
 * to Styles, so a Styles block that comes after a worksheet leaves those references null. Each
 * cell can go to an optional callback as soon as it is built. Style lookups on a cell fall back
 * from cell to row, column and table default.
 */
using System;
using System.IO;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

namespace ObroVik.AddIns.OpenXml {
    /// <summary>
    /// Parser for SpreadSheetML
    /// See Also: http://msdn.microsoft.com/en-us/library/aa140066(office.10).spx
    /// </summary>
    internal class XmlSpreadSheet {
        /// <summary>
        /// When set, getStyle returns it directly for a matching id without searching Styles.
        /// </summary>
        protected SheetStyle lastStyle = null;
        /// <summary>
        /// Optional per-cell callback given to the constructor; readCells calls it with the current
        /// table and each finished cell.
        /// </summary>
        protected Action<SheetTable, CellData> getCellHandler = null;

        /// <summary>
        /// Holds the table of the most recent Table element; each Table replaces it, so with
        /// several worksheets only the last remains here, though the callback still sees every
        /// table's cells.
        /// </summary>
        public SheetTable Table { get; private set; }
        /// <summary>
        /// Styles in document order; a style's Index is its 1-based position within its Styles
        /// element.
        /// </summary>
        public readonly List<SheetStyle> Styles = new List<SheetStyle>();

        /// <summary>
        /// Performs no parsing, leaving Table null and Styles empty.
        /// </summary>
        protected XmlSpreadSheet() { }

        /// <summary>
        /// All parsing runs inside the constructor.
        /// </summary>
        protected XmlSpreadSheet(string xml, Action<SheetTable, CellData> getCell = null) {
            getCellHandler = getCell;
            using (StringReader rdr = new StringReader(xml)) {
                var reader = new XmlTextReader(rdr);
                // With no resolver, external resources such as DTDs are not fetched while reading.
                reader.XmlResolver = null;
                // Namespace processing is off, so LocalName keeps any prefix: attributes arrive as
                // names like ss:ID, which is why every attribute switch below matches the
                // prefixed, lowercased form.
                reader.Namespaces = false;
                // Whitespace-only nodes are dropped, so the visitors see only meaningful nodes.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                while (reader.Read()) {
                    // Element names match case-insensitively; each Workbook element found is read
                    // through its own subtree reader.
                    if (reader.NodeType == XmlNodeType.Element
                        &&  string.Compare(reader.LocalName, "Workbook", true) == 0)
                        readWorkbook(reader.ReadSubtree());
                }
            }
        }

        /// <summary>
        /// Builds the whole model and returns it for access to Table and Styles.
        /// </summary>
        public static XmlSpreadSheet Parse(string xml) {
            return new XmlSpreadSheet(xml);
        }

        /// <summary>
        /// Callback form: the instance is discarded, so results reach the caller only through
        /// getCell, once per cell as it is read.
        /// </summary>
        public static void Parse(string xml, Action<SheetTable, CellData> getCell) {
            new XmlSpreadSheet(xml, getCell);
        }

        /// <summary>
        /// Reports each attribute's name and value in order, then returns the reader to the owning
        /// element so the caller can go on to its content or subtree; an element without attributes
        /// produces no calls.
        /// </summary>
        protected void readAttributes(XmlReader reader, Action<string, string> getAttr) {
            if (reader.HasAttributes) {
                while (reader.MoveToNextAttribute()) {
                    getAttr(reader.LocalName, reader.Value);
                }
                reader.MoveToElement();
            }
        }
        /// <summary>
        /// Reads to the end, calling getNode on every node of the given type, or on every node when
        /// nodeType is None; a null reader does nothing. A callback that consumes a subtree moves
        /// the reader past it, so elements it handled are not visited again here.
        /// </summary>
        protected void readNodes(XmlReader reader, XmlNodeType nodeType, Action<XmlReader> getNode) {
            if (reader != null)
                while (reader.Read()) {
                    if (nodeType == XmlNodeType.None || reader.NodeType == nodeType) {
                        getNode(reader);
                    }
                }
        }
        /// <summary>
        /// MoveToContent puts a fresh subtree reader on its root element, and the first Read in
        /// readNodes steps past it, so the callback sees only elements inside the root, never the
        /// root itself.
        /// </summary>
        protected void readElements(XmlReader reader, Action<XmlReader> getElement) {
            if (reader != null) {
                reader.MoveToContent();
                readNodes(reader, XmlNodeType.Element, getElement);
            }
        }
        /// <summary>
        /// Only Styles and Worksheet are handled; any other element, and elements nested in it,
        /// reach this visitor and are ignored.
        /// </summary>
        protected void readWorkbook(XmlReader reader) {
            readElements(reader, (element) => {
                switch (element.LocalName.ToLower()) {
                    case "styles":
                        readStyles(reader.ReadSubtree());
                        break;
                    case "worksheet":
                        readWorkSheet(reader.ReadSubtree());
                        break;
                }
            });
        }
        protected void readStyles(XmlReader reader) {
            // The counter advances only for Style elements, so Index is the 1-based position among
            // Style elements in this block.
            var styleIndex = 1;
            readElements(reader, (element) => {
                if (string.Compare(element.LocalName, "Style", true) == 0) {
                    SheetStyle style = new SheetStyle { Index = styleIndex++ };
                    readAttributes(element, (name, value) => {
                        switch (name.ToLower()) {
                            case "ss:id":
                                style.Id = value;
                                break;
                            case "ss:name":
                                style.Name = value;
                                break;
                            // The parent is looked up among styles already read; a parent defined
                            // later, or missing, leaves Parent null.
                            case "ss:parent":
                                SheetStyle parent = getStyle(value);
                                if (parent != null) { style.Parent = parent; }
                                break;
                        }
                    });
                    readElements(element.ReadSubtree(), (child) => {
                        switch (child.LocalName.ToLower()) {
                            case "interior":
                                // Colors go through ParseColor, so #FFFF00 becomes 0xFFFF00.
                                var interior = new CellInterior();
                                readAttributes(element, (name, value) => {
                                    if (name.ToLower() == "ss:color")
                                        interior.Color = ParseColor(value);
                                });
                                style.Interior = interior;
                                break;
                            case "font":
                                var font = new CellFont();
                                readAttributes(element, (name, value) => {
                                    switch (name.ToLower()) {
                                        case "ss:fontname":
                                            font.Name = value;
                                            break;
                                        case "ss:family":
                                            font.Family = value;
                                            break;
                                        case "ss:color":
                                            font.Color = ParseColor(value);
                                            break;
                                        case "ss:size":
                                            // Size uses ParseDouble, so text that fails to parse
                                            // becomes 0.
                                            font.Size = ParseDouble(value);
                                            break;
                                    }
                                });
                                style.Font = font;
                                break;
                            case "numberformat":
                                // The format string is kept as written, without interpretation.
                                var numberFormat = new CellNumberFormat();
                                readAttributes(element, (name, value) => {
                                    if (name.ToLower() == "ss:format")
                                        numberFormat.Format = value;
                                });
                                style.NumberFormat = numberFormat;
                                break;
                        }
                    });
                    // The style is added only after its attributes and children are read, so it
                    // cannot name itself as parent.
                    Styles.Add(style);
                }
            });
        }
        protected void readWorkSheet(XmlReader reader) {
            readElements(reader, (element) => {
                if (string.Compare(element.LocalName, "Table", true) == 0) {
                    // A new SheetTable is made before columns and rows are read, because
                    // SheetColumn, SheetRow and CellData all take the current Table.
                    Table = new SheetTable();
                    readAttributes(reader, (name, value) => {
                        switch (name.ToLower()) {
                            case "ss:defaultcolumnwidth":
                                // ReadContentAsDouble reads the value of the attribute the reader
                                // is on; unlike ParseDouble it throws on text that is not a valid
                                // number.
                                Table.DefaultColumnWidth = reader.ReadContentAsDouble();
                                break;
                            case "ss:defaultrowheight":
                                Table.DefaultRowHeight = reader.ReadContentAsDouble();
                                break;
                        }
                    });
                    readTable(element.ReadSubtree());
                    // The default style is looked up after the table is read, by the exact,
                    // case-sensitive id default; until then Table.DefaultStyle is null, so a style
                    // resolved inside the callback falls back no further than row or column
                    // styles.
                    Table.DefaultStyle = Styles.FirstOrDefault(s => string.Compare(s.Id, "default") == 0);
                }
            });
        }
        protected void readTable(XmlReader reader) {
            // Column and row positions are 1-based counters: ss:Index jumps the counter, and each
            // element takes it and advances it. For example Column, Column ss:Index=5, Column land
            // in slots 0, 4 and 5.
            var columnIndex = 1;
            var rowIndex = 1;
            readElements(reader, (element) => {
                switch (element.LocalName.ToLower()) {
                    case "column":
                        var column = new SheetColumn(Table);
                        readAttributes(element, (name, value) => {
                            switch (name.ToLower()) {
                                case "ss:index":
                                    columnIndex = ParseInt(value);
                                    break;
                                case "ss:width":
                                    column.Width = ParseDouble(value);
                                    break;
                                case "ss:hidden":
                                    column.Hidden = ParseInt(value) > 0;
                                    break;
                                case "ss:styleid":
                                    column.Style = getStyle(value);
                                    break;
                            }
                        });
                        // A repeated index replaces the earlier column and skipped slots stay
                        // null. An ss:Index of 0 or below gives a negative slot, which the list
                        // indexer rejects with an exception.
                        Table.SetColumn(column, columnIndex++ - 1);
                        break;
                    case "row":
                        var row = new SheetRow(Table);
                        readAttributes(element, (name, value) => {
                            switch (name.ToLower()) {
                                case "ss:index":
                                    rowIndex = ParseInt(value);
                                    break;
                                case "ss:height":
                                    row.Height = ParseDouble(value);
                                    break;
                                case "ss:hidden":
                                    row.Hidden = ParseInt(value) > 0;
                                    break;
                                case "ss:styleid":
                                    row.Style = getStyle(value);
                                    break;
                            }
                        });
                        // The row is stored before its cells are read, so a callback already finds
                        // it in Table.Rows.
                        Table.SetRow(row, rowIndex++ - 1);
                        // Cells come from the row's own subtree, so their index counter restarts
                        // at 1 for each row.
                        readCells(element.ReadSubtree(), row);
                        break;
                }
            });
        }
        protected void readCells(XmlReader reader, SheetRow row) {
            // Same counter rule as columns and rows: ss:Index on one cell also shifts the cells
            // after it.
            var cellIndex = 1;
            readElements(reader, (element) => {
                if (string.Compare(element.LocalName, "Cell", true) == 0) {
                    var cell = new CellData(Table);
                    readAttributes(element, (name, value) => {
                        switch (name.ToLower()) {
                            case "ss:index":
                                cellIndex = ParseInt(value);
                                break;
                            case "ss:styleid":
                                cell.Style = getStyle(value);
                                break;
                            case "ss:formula":
                                cell.Formula = value;
                                break;
                        }
                    });
                    readCellProperties(element.ReadSubtree(), cell);
                    cell.Row = row;
                    // A cell with no Column element for its slot gets the table's shared
                    // DefaultColumn, which is also stored in that slot; all such slots then hold
                    // the same instance, so changing one changes them all.
                    cell.Column = Table.GetColumn(cellIndex - 1, getDefault: false);
                    if (cell.Column == null) {
                        cell.Column = Table.DefaultColumn;
                        Table.SetColumn(cell.Column, cellIndex - 1);
                    }
                    // The callback runs before SetCell, so the cell is not yet in row.Cells when
                    // the handler sees it.
                    if (getCellHandler != null)
                        getCellHandler(Table, cell);
                    // Gaps before this index fill with empty cells, and a repeated index replaces
                    // the earlier cell.
                    row.SetCell(cell, cellIndex++ - 1);
                }
            });
        }
        /// <summary>
        /// Only Data elements are used: ss:Type sets the value type, and the whole inner markup
        /// becomes Content, so child elements and escaped characters stay in XML form. Without a
        /// Data element Content stays null and ValueType keeps its default value.
        /// </summary>
        protected void readCellProperties(XmlReader reader, CellData cell) {
            readElements(reader, (element) => {
                if (element.LocalName.ToLower() == "data") {
                    readAttributes(element, (name, value) => {
                        if (name.ToLower() == "ss:type")
                            cell.ValueType = ParseValueType(value);
                    });
                    cell.Content = element.ReadInnerXml();
                }
            });
        }
        /// <summary>
        /// Otherwise returns the first style whose Id equals id under a case-sensitive comparison,
        /// or null when none matches; a later style with the same Id is never found.
        /// </summary>
        protected SheetStyle getStyle(string id) {
            if (lastStyle != null && lastStyle.Id == id)
                return lastStyle;
            return Styles.FirstOrDefault(s => string.Compare(s.Id, id) == 0);
        }

        /// <summary>
        /// Strips leading and trailing # and parses the rest as hexadecimal, so #FF0000 gives
        /// 16711680; null or empty gives 0, and non-hex text makes Convert.ToInt32 throw.
        /// </summary>
        public static int ParseColor(string value) {
            return string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value.Trim(new char[] { '#' }), 16);
        }
        public static double ParseDouble(string value) {
            if (!string.IsNullOrEmpty(value)) {
                var d = 0.0;
                // Parsing uses the invariant culture, so a decimal point in the XML is read the
                // same on every machine. Text that fails to parse yields 0.0.
                if (double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
                    return d;
            }
            return 0.0;
        }
        /// <summary>
        /// Uses the current culture and returns 0 for empty or unparsable text; hidden flags rely
        /// on this, since any value above 0, such as 1, means hidden.
        /// </summary>
        public static int ParseInt(string value) {
            if (!string.IsNullOrEmpty(value)) {
                var i = 0;
                if (int.TryParse(value, out i))
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Only true or false in any letter case parse; other text, such as 1, returns false.
        /// </summary>
        public static bool ParseBool(string value) {
            if (!string.IsNullOrEmpty(value)) {
                var b = false;
                if (bool.TryParse(value.ToLower(), out b))
                    return b;
            }
            return false;
        }
        /// <summary>
        /// Only the first letter is checked, case-insensitively: Number, DateTime, Boolean and
        /// Error map to their types, and anything else, including String or an empty value, becomes
        /// String.
        /// </summary>
        public static CellValueType ParseValueType(string value) {
            if (!string.IsNullOrEmpty(value)) {
                switch (Char.ToUpper(value[0])) {
                    case 'N': return CellValueType.Number;
                    case 'D': return CellValueType.DateTime;
                    case 'B': return CellValueType.Boolean;
                    case 'E': return CellValueType.Error;
                    default: return CellValueType.String;
                }
            }
            return CellValueType.String;
        }
    }
    /// <summary>
    /// Each style property getter falls back up the parent chain when this style has no value of
    /// its own, and each setter points the assigned part back at this style. A style with only a
    /// Font, whose parent has an Interior, reports its own Font and the parent's Interior.
    /// </summary>
    internal class SheetStyle {
        public int Index;
        public string Id;
        public string Name;
        public SheetStyle Parent;
        CellInterior interior;
        CellFont font;
        CellNumberFormat numberFormat;
        public CellInterior Interior {
            get { return interior == null && Parent != null ? Parent.Interior : interior; }
            set {
                interior = value;
                if (interior != null)
                    interior.Style = this;
            }
        }
        public CellFont Font {
            get { return font == null && Parent != null ? Parent.Font : font; }
            set {
                font = value;
                if (font != null)
                    font.Style = this;
            }
        }
        public CellNumberFormat NumberFormat {
            get { return numberFormat == null && Parent != null ? Parent.NumberFormat : numberFormat; }
            set {
                numberFormat = value;
                if (numberFormat != null)
                    numberFormat.Style = this;
            }
        }
        public override string ToString() {
            // Missing Id or Name print as null.
            return string.Format("{0}. {1} {2}", Index, Id ?? "null", Name ?? "null");
        }

    }
    /// <summary>
    /// Columns and Rows are indexed by zero-based position, with null in slots that no element
    /// filled.
    /// </summary>
    internal class SheetTable {
        SheetRow defaultRow;
        SheetColumn defaultColumn;
        public double DefaultColumnWidth = 51.4286003112793;
        public double DefaultRowHeight = 14.571399688720703;
        public readonly List<SheetColumn> Columns = new List<SheetColumn>();
        public readonly List<SheetRow> Rows = new List<SheetRow>();
        public SheetStyle DefaultStyle { get; set; }
        public SheetRow DefaultRow {
            // Created once on first access using DefaultRowHeight at that moment; later changes to
            // DefaultRowHeight do not reach it.
            get { return defaultRow = defaultRow ?? new SheetRow(this) { Height = DefaultRowHeight }; }
        }
        public SheetColumn DefaultColumn {
            // Created once on first access with the DefaultColumnWidth of that moment, and shared
            // by every slot that readCells fills with it.
            get { return defaultColumn = defaultColumn ?? new SheetColumn(this) { Width = DefaultColumnWidth }; }
        }
        /// <summary>
        /// The while with return acts as an if: an existing slot is replaced; otherwise nulls pad
        /// the list up to index and the column is appended there. With 2 columns and index 5, slots
        /// 2 to 4 become null and the column goes to slot 5.
        /// </summary>
        internal void SetColumn(SheetColumn column, int index) {
            while (Columns.Count > index) {
                Columns[index] = column;
                return;
            }
            while (Columns.Count < index) Columns.Add(null);
            Columns.Add(column);
        }
        /// <summary>
        /// Out-of-range or null slots give DefaultColumn when getDefault is true and null
        /// otherwise; readCells passes false to detect missing columns.
        /// </summary>
        internal SheetColumn GetColumn(int index, bool getDefault = true) {
            var col = index >= 0 && index < Columns.Count ? Columns[index] : null;
            return col == null & getDefault ? DefaultColumn : col;
        }
        internal SheetRow GetRow(int index, bool getDefault = true) {
            var row = index >= 0 && index < Rows.Count ? Rows[index] : null;
            return row == null & getDefault ? DefaultRow : row;
        }
        /// <summary>
        /// Same replace-or-pad rule as SetColumn, padding with null rows.
        /// </summary>
        internal void SetRow(SheetRow row, int index) {
            while (Rows.Count > index) {
                Rows[index] = row;
                return;
            }
            while (Rows.Count < index) Rows.Add(null);
            Rows.Add(row);
        }
    }
    internal class CellFont {
        public string Name;
        public string Family;
        public int Color;
        public double Size;
        public SheetStyle Style;
        public override string ToString() {
            // Color prints in hexadecimal, matching the hex form it was parsed from.
            return string.Format("{0}, {1}, {2:X}", Name ?? "null", Size, Color);
        }
    }
    internal class CellInterior {
        public int Color;
        public SheetStyle Style;
        public override string ToString() {
            return Color.ToString("X");
        }
    }
    internal class CellNumberFormat {
        public string Format;
        public SheetStyle Style;
        public override string ToString() {
            return Format == null ? "null" : Format;
        }
    }
    internal class CellData {
        public string Content;
        public string Formula;
        public CellValueType ValueType;
        public SheetRow Row;
        public SheetColumn Column;
        public readonly SheetTable Table;
        SheetStyle style;
        /// <summary>
        /// Resolves in order: explicit style, the row's own style, the column's own style, then
        /// Table.DefaultStyle. The first non-null result is cached, so later changes to row, column
        /// or table styles no longer affect this cell; a null result is retried on the next read.
        /// </summary>
        public SheetStyle Style {
            get {
                if (style == null) {
                    style = Row != null ? Row.GetStyle(false) : null;
                    if (style == null) style = Column != null ? Column.GetStyle(false) : null;
                    if (style == null) style = Table.DefaultStyle;
                }
                return style;
            }
            set { style = value; }
        }
        public CellData(SheetTable table) {
            Table = table;
        }
        public override string ToString() {
            return string.Format("{0}", Content ?? "null");
        }
    }
    internal class SheetColumn {
        public double Width;
        public bool Hidden;
        public readonly SheetTable Table;
        SheetStyle style;
        public SheetStyle Style {
            get { return GetStyle(true); }
            set { style = value; }
        }
        public SheetColumn(SheetTable table) {
            Table = table;
        }
        /// <summary>
        /// Returns the style set on this column; without one, the table default when useDefault is
        /// true, else null, which lets CellData tell an explicit column style from the fallback.
        /// </summary>
        internal SheetStyle GetStyle(bool useDefault) {
            if (style == null)
                return useDefault ? Table.DefaultStyle : null;
            return style;
        }
        public override string ToString() {
            return string.Format("Hidden: {0}, Width: {1:0.##}", Hidden, Width);
        }
    }
    internal class SheetRow
    {
        public double Height;
        public bool Hidden;
        public readonly List<CellData> Cells = new List<CellData>();
        public readonly SheetTable Table;
        SheetStyle style;
        public SheetStyle Style {
            get { return GetStyle(true); }
            set { style = value; }
        }
        public SheetRow(SheetTable table) {
            Table = table;
        }
        /// <summary>
        /// Same rule as SheetColumn.GetStyle: own style first, then the table default only when
        /// useDefault is true.
        /// </summary>
        internal SheetStyle GetStyle(bool useDefault)
        {
            if (style == null)
                return useDefault ? Table.DefaultStyle : null;
            return style;
        }
        /// <summary>
        /// Unlike SetColumn and SetRow, padding uses new empty CellData rather than null, so every
        /// slot up to the last cell holds an object; those filler cells have no Row or Column set.
        /// </summary>
        internal void SetCell(CellData cell, int index)
        {
            while (Cells.Count > index)
            {
                Cells[index] = cell;
                return;
            }
            while (Cells.Count < index) Cells.Add(new CellData(Table));
            Cells.Add(cell);
        }
        public override string ToString() {
            return string.Format("Hidden: {0}, Height: {1:0.##}", Hidden, Height);
        }
    }
}
