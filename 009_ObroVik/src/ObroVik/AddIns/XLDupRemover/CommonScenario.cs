/*
 * Base scenario for the duplicate remover add-ins. It holds a name and scenario type, derives a
 * file name from the name, and saves itself as indented JSON in a per-add-in folder under the
 * user's Documents folder. Because the class opts in, only members marked JsonProperty are
 * serialized; subclasses add their own properties and supply the folder through AddinFolder.
 * FilePathToSave joins the sanitized FileName with the .json extension and creates missing folders
 * first, so SaveToJson can write directly. Loading code sets OpenedFilePath, and that is the file
 * Delete removes.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using ObroVik.AddIns.XLDupRemover.Classes;

namespace ObroVik.AddIns.XLDupRemover
{
    [Serializable()]
    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class CommonScenario
    {

        /// <summary>
        /// Each of these characters becomes an underscore in file names. The dot is included, so a
        /// name cannot add its own extension before .json is appended.
        /// </summary>
        private const string fileNameForbiddenSymbols = "<>[]:|*?\"'\\/.";
        
        public virtual string CheckFilesAndSheets()
        {
            return String.Empty;
        }

        internal string DefaultScenariousPath()
        {
            // This is the same folder that FilePathToSave creates and that the loaders search.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CompanyFolder, AddinFolder);
        }
        internal string CompanyFolder = "Ixnenex";



        [JsonProperty("name", Order = 1)]
        [XmlElement(Order = 1)]
        public virtual String Name { get; set; }

        [JsonProperty("scenario-type", Order = 2)]
        [XmlElement(Order = 2)]
        public xdrWizardType ScenarioType { get; set; }

        [JsonIgnore]
        public virtual string AddinFolder { get { throw new Exception("TODO"); } }

        [JsonIgnore]
        public virtual String FileName
        {
            get
            {
                return ClearFileNameForbiddenSymbols(Name);
            }
        }

        /// <summary>
        /// Reading this property creates the company and add-in folders when they are missing, so
        /// it changes the disk. For a Name of "Q1.report", the result ends in Duplicate
        /// Remover\Q1_report.json for a duplicate remover scenario.
        /// </summary>
        public virtual String FilePathToSave
        {
            get
            {
                var defPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var companyPath = Path.Combine(defPath, this.CompanyFolder);
                var addinFolderPath = Path.Combine(defPath, this.CompanyFolder, this.AddinFolder);
                if (!Directory.Exists(companyPath))
                {
                    Directory.CreateDirectory(companyPath);
                }
                if (!Directory.Exists(addinFolderPath))
                {
                    Directory.CreateDirectory(addinFolderPath);
                }

                return Path.Combine(DefaultScenariousPath(), FileName + JsonFileExtension);
            }
        }
        /// <summary>
        /// Trims, removes line breaks, replaces every forbidden character with '_' and trims again.
        /// For example, " Q1: costs.v2 " becomes "Q1_ costs_v2". A null argument throws at the
        /// first Trim.
        /// </summary>
        public static string ClearFileNameForbiddenSymbols(string s)
        {
            s = s.Trim();
            s = s.Replace(Environment.NewLine, "");
            s = s.Replace("\n", "");
            s = s.Replace("\r", "");

            for (int i = 0; i < fileNameForbiddenSymbols.Length; i++)
            {
                s = s.Replace(fileNameForbiddenSymbols[i], '_');
            }

            return s.Trim();
        }

        [JsonIgnore]
        public string OpenedFilePath { get; set; }
        /// <summary>
        /// The path comes from the current Name, so after a rename this writes a new file and
        /// leaves the old one in place.
        /// </summary>
        internal void SaveToJson()
        {
            SaveToJson(this.FilePathToSave);
        }
        /// <summary>
        /// File.Exists returns false for a null path, so this does nothing for a scenario that was
        /// never loaded from disk.
        /// </summary>
        internal void Delete()
        {
            if (File.Exists(OpenedFilePath))
            {
                File.Delete(OpenedFilePath);
            }
        }


        internal void SaveToJson(string filePath)
        {
            // WriteAllText replaces any existing file, and null-valued members are left out of the
            // JSON.
            File.WriteAllText(filePath, JsonConvert.SerializeObject(this, Formatting.Indented, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            }));
        }

        public bool IsReadyForRunning
        {
            get
            {
                // Only the name is checked, so a name made only of spaces counts as ready.
                return !string.IsNullOrEmpty(Name);
            }
        }

        // clear common data 
        public virtual void Clear()
        {

        }

        /// <summary>
        /// These are static and writable; the loaders use the search pattern to find saved
        /// scenarios.
        /// </summary>
        internal static string JsonFileExtension = ".json";
        internal static string JsonFileSearchPattern = "*.json";

    }
}
