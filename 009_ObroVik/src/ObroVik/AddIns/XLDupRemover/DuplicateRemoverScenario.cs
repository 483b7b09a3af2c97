/*
 * Duplicate remover scenario: adds a table, key columns and options to the common fields, and
 * keeps its files in the "Duplicate Remover" folder. LoadFromJsonFile builds an instance from a
 * file and records its path so Delete can remove it later. The constructor calls Clear, so Table
 * and DuplicateColumns start non-null, even when a JSON file lacks those keys.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace ObroVik.AddIns.XLDupRemover
{
    [Serializable()]
    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class DuplicateRemoverScenario : CommonDuplicateRemoverScenario
    {
        /// <summary>
        /// Returns null when the file holds JSON null. A scenario without a name gets a placeholder
        /// such as "(no name in old.json)", so IsReadyForRunning is true and FileName has a
        /// non-null input.
        /// </summary>
        public static CommonScenario LoadFromJsonFile(string filePath)
        {

            var loadedScenario = JsonConvert.DeserializeObject<DuplicateRemoverScenario>(File.ReadAllText(filePath));
            if (loadedScenario != null)
            {
                loadedScenario.OpenedFilePath = filePath;
                if (String.IsNullOrEmpty(loadedScenario.Name))
                {
                    loadedScenario.Name = string.Format("(no name in {0})", Path.GetFileName(filePath));
                }
            }
            return loadedScenario;
        }

        [JsonIgnore]
        public override string AddinFolder { get { return "Duplicate Remover"; } }

        [JsonProperty("table", Order = 4)]
        [XmlElement(Order = 4)]
        public SettingsBook Table { get; set; }

        [JsonProperty("duplicate-columns", Order = 5)]
        [XmlElement(Order = 5)]
        public List<SettingsColumn> DuplicateColumns { get; set; }


        /// <summary>
        /// Created inline, so a file without an options key keeps the default options. Serialized
        /// keys follow orders 1, 2, 4, 5 and 8 across base and subclass.
        /// </summary>
        [JsonProperty("options", Order = 8)]
        [XmlElement(Order = 8)]
        public DuplicateRemoverScenarioParams Options = new DuplicateRemoverScenarioParams();



        public DuplicateRemoverScenario()
        {
            this.Clear();
        }


        public static DuplicateRemoverScenario GetTestData()
        {
            return null;
        }

        // clear common data 
        public override void Clear()
        {
            // Resets only Table and DuplicateColumns; Name, ScenarioType and Options keep their
            // values.
            this.Table = new SettingsBook();
            this.DuplicateColumns = new List<SettingsColumn>();
        }


        public override string CheckFilesAndSheets()
        {

            return string.Empty;
        }
    }
}
