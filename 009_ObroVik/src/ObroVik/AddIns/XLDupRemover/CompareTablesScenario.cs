/*
 * Holds the settings for comparing two tables: the two books with their sheets, the pairs of
 * columns to compare and the options. Only members marked with JsonProperty go into the JSON, and
 * LoadFromJsonFile rebuilds a scenario from such a file.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
namespace ObroVik.AddIns.XLDupRemover
{
    [System.Serializable]
    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class CompareTablesScenario : CommonDuplicateRemoverScenario
    {
        public CompareTablesScenario()
        {
            // Clear sets the tables and column list, so a new scenario never has them null.
            Clear();
        }

        public static CommonScenario LoadFromJsonFile(string filePath)
        {
            // File.ReadAllText throws if the file is missing, and JSON that holds only null gives
            // back null, which is returned as is.
            CompareTablesScenario jsonCompareTablesScenario = JsonConvert.DeserializeObject<CompareTablesScenario>(File.ReadAllText(filePath));

            if (jsonCompareTablesScenario != null)
            {
                jsonCompareTablesScenario.OpenedFilePath = filePath;
                if (string.IsNullOrEmpty(jsonCompareTablesScenario.Name))
                {
                    // A file "s.json" with no name gives "(no name in s.json)".
                    jsonCompareTablesScenario.Name = $"(no name in {Path.GetFileName(filePath)})";
                }
            }

            return jsonCompareTablesScenario;
        }

        /// <summary>
        /// Marked JsonIgnore, so the folder name is never written to or read from JSON.
        /// </summary>
        [JsonIgnore]
        public override string AddinFolder => "Compare Tables";

        [JsonProperty("table1", Order = 4)]
        [System.Xml.Serialization.XmlElement(Order = 4)]
        public SettingsBook Table1 { get; set; }

        [JsonProperty("table2", Order = 5)]
        [System.Xml.Serialization.XmlElement(Order = 5)]
        public SettingsBook Table2 { get; set; }

        [JsonProperty("comparison-columns", Order = 6)]
        [System.Xml.Serialization.XmlElement(Order = 8)]
        public List<СomparisonColumn> СomparisonColumns { get; set; }

        [JsonProperty("options", Order = 8)]
        [System.Xml.Serialization.XmlElement(Order = 9)]
        public CompareTablesScenarioParams Options = new CompareTablesScenarioParams();

        public static DuplicateRemoverScenario GetTestData()
        {
            // Returns null for every call.
            return null;
        }

        /// <summary>
        /// Resets the two tables and the column pairs to empty values; Options is left as it was.
        /// </summary>
        public override void Clear()
        {
            Table1 = new SettingsBook();
            Table2 = new SettingsBook();
            СomparisonColumns = new List<СomparisonColumn>();
        }

        public override string CheckFilesAndSheets()
        {
            // Always returns an empty string.
            return string.Empty;
        }
    }
}
