using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ObroVik.AddIns.XLDupRemover
{
    [ComVisible(false)]
    [XmlRoot("Book")]
    public class SettingsBook
    {
        public SettingsBook()
        {
            Sheets = new List<SettingsSheet>();
            Name = " ";
        }

        /// <summary>
        /// Path is what remains after removing the file name, so it keeps its trailing separator,
        /// e.g. "C:\x\a.xlsx" gives Path "C:\x\" and Name "a.xlsx". Replace removes every
        /// occurrence of the name, including one inside a folder name.
        /// </summary>
        public SettingsBook(string filePath) : this()
        {
            Name = ExtractName(filePath);
            Path = filePath.Replace(Name, string.Empty);
        }

        public string ExtractName(string filePath)
        {
            return System.IO.Path.GetFileName(filePath);
        }
        public string ExtractPath(string filePath)
        {
            return System.IO.Path.GetDirectoryName(filePath);
        }

        #region Data Members
        /// <summary>
        /// Helper member: true if this Book keeps the Book with the additional data table
        /// </summary>
            [JsonIgnore]
        public bool IsAdditionalTable;
        /// <summary>
        /// Path - folder of this book
        /// </summary>
        [JsonProperty("book-path")]
        public string Path;
        /// <summary>
        /// Book Name - the full name of this book
        /// </summary>
        [JsonProperty("book-name")]
        [DefaultValue("")]

        public string Name;
        /// <summary>
        /// Sheets of this book included in comparison
        /// </summary>
        [JsonProperty("sheets")]
        public List<SettingsSheet> Sheets { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the file through Excel and releases the Workbook and Workbooks COM references
        /// afterwards even if loading throws; the workbook itself stays open in Excel.
        /// </summary>
        public SettingsBook(_Application application, string filePath) : this()
        {
            Workbooks workbooks = application.Workbooks;
            Workbook workbook = workbooks.Open(filePath);
            try
            {
                LoadWorkbook(workbook);
            }
            finally
            {
                if (workbook != null)
                {
                    Marshal.ReleaseComObject(workbook);
                }
                if (workbooks != null)
                {
                    Marshal.ReleaseComObject(workbooks);
                }
            }
        }

        public SettingsBook(Workbook workbook) : this()
        {
            LoadWorkbook(workbook);
        }

        /// <summary>
        /// Resolves the second argument against the base; an absolute second argument replaces the
        /// base entirely.
        /// </summary>
        public static string CombineUriToString(string baseUri, string relativeOrAbsoluteUri)
        {
            return new Uri(new Uri(baseUri), relativeOrAbsoluteUri).ToString();
        }

        /// <summary>
        /// Empty when Path is null or empty. Paths starting with "http" are joined as URIs with a
        /// trailing '/', all others as file paths with a trailing '\'.
        /// </summary>
        [JsonIgnore]
        public string FilePath
        {
            get
            {
                string s = string.Empty;

                if (string.IsNullOrEmpty(Path))
                {
                    return s;
                }

                if (Path.StartsWith("http"))
                {
                    s = CombineUriToString(Path + (Path[Path.Length - 1] != '/' ? "/" : string.Empty), Name);
                }
                else
                {
                    s = System.IO.Path.Combine(Path + (Path[Path.Length - 1] != '\\' ? "\\" : string.Empty), Name);
                }

                return s;
            }
        }

        /// <summary>
        /// Splits FullName the same way as the path constructor, so Path keeps its trailing
        /// separator; a null workbook throws ArgumentException.
        /// </summary>
        public void LoadWorkbook(Workbook workbook)
        {
            if (workbook == null)
            {
                throw new ArgumentException("LoadWorkbook: workbook is null");
            }
            Name = ExtractName(workbook.FullName);
            Path = workbook.FullName.Replace(Name, string.Empty);
        }
        #endregion
    }

    [ComVisible(false)]
    [XmlRoot("Sheet")]
    public class SettingsSheet
    {
        public SettingsSheet() { }

        public SettingsSheet(SettingsBook owner) : base()
        {
            Owner = owner;
        }

        /// <summary>
        /// RangeAddress is not serialised, so it only exists for sheets built from a live range.
        /// </summary>
        public SettingsSheet(SettingsBook owner, Worksheet worksheet, Microsoft.Office.Interop.Excel.Range range) : base()
        {
            Owner = owner;
            Name = worksheet.Name;
            RangeAddress = ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(range);
        }

        public SettingsSheet(SettingsBook owner, string sheetName, int headerRowsCount) : base()
        {
            Owner = owner;
            Name = sheetName;
            HeaderRowsCount = headerRowsCount;
        }

        #region Data Members
        /// <summary>
        /// Helper member: true if this sheet keeps the additional data table
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public bool IsAdditionalTable;
        /// <summary>
        /// Back reference for a settings book
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public SettingsBook Owner;
        /// <summary>
        /// Worksheet name
        /// </summary>
        [JsonProperty("name")]
        public string Name;
        /// <summary>
        /// Header rows count
        /// </summary>
        [JsonProperty("header-rows-count")]
        [DefaultValue(0)]
        public int HeaderRowsCount;
        /// <summary>
        /// Range address
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string RangeAddress { get; set; }
        #endregion
    }
    #region Helper Classes
    /// <summary>
    /// Helper class for a work with files
    /// </summary>
    [ComVisible(false)]
    public class ReadWriteSerializeHelper
    {
        #region Methods
        /// <summary>
        /// Save an object to a file
        /// </summary>
        /// <param name="filePath">A file for saving</param>
        /// <param name="overwrite">Overwrite an exsting file</param>
        /// <param name="sender">An object to save</param>
        internal static void SaveToFile(string filePath, bool overwrite, object sender)
        {
            // With overwrite false the file is not deleted, and StreamWriter throws an IOException
            // rather than replace its contents.
            if (File.Exists(filePath) & overwrite)
            {
                File.Delete(filePath);
            }
            // The empty prefix/namespace pair stops XmlSerializer from writing the xsi and xsd
            // declarations on the root.
            System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(sender.GetType());
            using (TextWriter writer = new StreamWriter(new FileStream(filePath, FileMode.CreateNew)))
            {
                serializer.Serialize(writer, sender, ns);
            }
        }

        /// <summary>
        /// Restore an object from a file
        /// </summary>
        /// <param name="filePath">A file to restore</param>
        /// <param name="type">A type of teh object</param>
        /// <returns>An object or null</returns>
        internal static object GetFromFile(string filePath, Type type)
        {
            // A missing file yields a new default instance of the type, never null, so the type
            // needs a public parameterless constructor.
            if (!File.Exists(filePath))
            {
                return Activator.CreateInstance(type);
            }
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
            StreamReader reader = new StreamReader(filePath);
            try
            {
                return serializer.Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Check for deserialization calbbacks
        /// </summary>
        /// <param name="deserializedObject">An object to inspect</param>
        public static void CheckForDeserializationCallbacks(object deserializedObject)
        {
            if (deserializedObject == null)
            {
                return;
            }
            IDeserializationCallback deserializationCallback = deserializedObject as IDeserializationCallback;
            if (deserializationCallback != null)
            {
                deserializationCallback.OnDeserialization(deserializedObject);
            }
            foreach (PropertyInfo property in deserializedObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(prop => !Attribute.IsDefined(prop, typeof(System.Xml.Serialization.XmlIgnoreAttribute)) && prop.GetIndexParameters().Length == 0))
            {
                if (property.PropertyType.GetInterface(typeof(System.Collections.Generic.IEnumerable<>).FullName) != null)
                {
                    System.Collections.IEnumerable items = property.GetValue(deserializedObject, null) as System.Collections.IEnumerable;
                    if (items != null)
                    {
                        foreach (object item in items)
                        {
                            CheckForDeserializationCallbacks(item);
                        }
                    }
                }
                else if (!(property.PropertyType.IsValueType && property.PropertyType == deserializedObject.GetType()))
                {
                    CheckForDeserializationCallbacks(property.GetValue(deserializedObject, null));
                }
            }
        }

        public static object GetFromString(string xmlData, Type type)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
            using (TextReader textReader = new StringReader(xmlData))
                return serializer.Deserialize(textReader);
        }
        #endregion
    }
    /// <summary>
    /// A Pair of columns for comparison
    /// </summary>
    [ComVisible(false)]
    public class СomparisonColumn
    {
        public СomparisonColumn() { }
        /// <summary>
        /// A column from first table
        /// </summary>
        [JsonProperty("table-1-column")]
        public SettingsColumn Table1Column;
        /// <summary>
        /// A column from second table
        /// </summary>
        [JsonProperty("table-2-column")]
        public SettingsColumn Table2Column;
    }
    /// <summary>
    /// A column
    /// </summary>
    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class SettingsColumn
    {
        public SettingsColumn() { }
        /// <summary>
        /// Number of column in order
        /// </summary>
        [JsonIgnore]
        public int NumberInOrder;
        /// <summary>
        /// Name of column
        /// </summary>
        [JsonProperty("name")]
        public string Name;
    }
    #endregion    
}
