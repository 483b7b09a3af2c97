/*
 * Base for saved scenarios that are written as indented JSON under the user's Documents folder, in
 * a subfolder named by CompanyFolder and then one named by the subclass's AddinFolder. Only
 * members marked JsonProperty are written, because serialization is opt-in, and null values are
 * left out. The file name comes from Name with path-unsafe characters replaced, while
 * OpenedFilePath records where a loaded scenario came from so that Delete removes that file.
 */
using ObroVik.AddIns.XLDupRemover.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLCombineRows.Classes
{
    [Serializable]
    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class CommonScenario
    {
        internal string CompanyFolder = "Ixnenex";
        internal static string JsonFileExtension = ".json";
        internal static string JsonFileSearchPattern = "*.json";
        private const string fileNameForbiddenSymbols = "<>[]:|*?\"'\\/.";

        public virtual string CheckFilesAndSheets() => string.Empty;

        internal string DefaultScenariousPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CompanyFolder, AddinFolder);
        }

        [JsonIgnore]
        public bool UseCurrentWorkbook { get; set; }

        /// <summary>
        /// Mirrors UseCurrentWorkbook and has no setting of its own.
        /// </summary>
        [JsonIgnore]
        public bool UseCurrentWorksheet => UseCurrentWorkbook;

        [System.Xml.Serialization.XmlElement(Order = 1)]
        [JsonProperty("name", Order = 1)]
        public virtual string Name { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        [JsonProperty("scenario-type", Order = 2)]
        public xdrWizardType ScenarioType { get; set; }

        [JsonIgnore]
        public virtual string AddinFolder => throw new Exception("TODO");

        [JsonIgnore]
        public virtual string FileName => ClearFileNameForbiddenSymbols(Name);

        /// <summary>
        /// The getter has side effects: it creates the company folder and then the add-in folder
        /// when they are missing, so the write in SaveToJson finds its directory.
        /// </summary>
        public virtual string FilePathToSave
        {
            get
            {
                if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CompanyFolder)))
                {
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CompanyFolder));
                }
                if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CompanyFolder, AddinFolder)))
                {
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CompanyFolder, AddinFolder));
                }

                return Path.Combine(DefaultScenariousPath(), FileName + JsonFileExtension);
            }
        }

        /// <summary>
        /// s must not be null. The method trims, drops line breaks, swaps each listed symbol for an
        /// underscore and trims again, so " Q1:Sales.v2 " becomes "Q1_Sales_v2". The dot is in the
        /// list, so no extension survives.
        /// </summary>
        public static string ClearFileNameForbiddenSymbols(string s)
        {
            s = s.Trim();
            s = s.Replace(Environment.NewLine, "");
            s = s.Replace("\n", "");
            s = s.Replace("\r", "");
            for (int a = 0; a < fileNameForbiddenSymbols.Length; a++)
            {
                s = s.Replace(fileNameForbiddenSymbols[a], '_');
            }
            return s.Trim();
        }

        [JsonIgnore]
        public string OpenedFilePath { get; set; }

        internal void SaveToJson()
        {
            SaveToJson(FilePathToSave);
        }

        /// <summary>
        /// Deletes the file the scenario was loaded from, not the path FilePathToSave would build;
        /// a missing file is ignored.
        /// </summary>
        internal void Delete()
        {
            if (File.Exists(OpenedFilePath))
                File.Delete(OpenedFilePath);
        }

        internal void SaveToJson(string filePath)
        {
            File.WriteAllText(filePath, JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
        }

        public bool IsReadyForRunning => !string.IsNullOrEmpty(Name);

        public virtual void Clear()
        {

        }
    }
}
