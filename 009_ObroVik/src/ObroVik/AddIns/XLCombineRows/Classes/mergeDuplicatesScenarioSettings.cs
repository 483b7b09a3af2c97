/*
 * Defines the merge-duplicates scenario, its option flags, and a holder that saves or loads each
 * such scenario as a separate JSON file in the add-in's "Merge Duplicates" folder. Loading scans
 * that folder, deserializes each file into a MergeDuplicateScenario and records its source path; a
 * file that fails is logged and skipped so the others still load. The scenario's constructor calls
 * Clear, so a new or freshly deserialized instance starts with an empty Table and empty column
 * lists rather than nulls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XLDupRemover.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObroVik.AddIns.XLCombineRows.Classes;

[Serializable]
[ComVisible(false)]
[System.Xml.Serialization.XmlRoot("Settings")]
internal class mergeDuplicatesScenarioSettings
{
    internal static string JsonFileExtension = ".json";
    internal static string JsonFileSearchPattern = "*.json";
    public List<MergeDuplicateScenario> Scenarios = new List<MergeDuplicateScenario>();

    /// <summary>
    /// Builds the same path as FilePathToSave but does not create missing folders first;
    /// File.WriteAllText throws when they do not exist yet.
    /// </summary>
    public void SaveEachScenarioToJson()
    {
        foreach (var scenario in Scenarios)
            scenario.SaveToJson(System.IO.Path.Combine(scenario.DefaultScenariousPath(), scenario.FileName + JsonFileExtension));
    }

    public static List<MergeDuplicateScenario> LoadAllJsonFiles()
    {
        // A throwaway instance supplies CompanyFolder and AddinFolder, which are instance members.
        var ad = new MergeDuplicateScenario();
        var scenariousFolderPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            ad.CompanyFolder,
            ad.AddinFolder);

        var result = new List<MergeDuplicateScenario>();
        // No folder yet means no saved scenarios, so an empty list is returned.
        if (System.IO.Directory.Exists(scenariousFolderPath))
        {
            foreach (var jsonFile in System.IO.Directory.GetFiles(scenariousFolderPath, JsonFileSearchPattern).ToList())
            {
                try
                {
                    var scenario = MergeDuplicateScenario.LoadFromJsonFile(jsonFile);
                    if (scenario != null) result.Add(scenario);
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("LoadAllJsonFiles", ex);
                }
            }
        }

        return result;
    }
}

[Serializable]
[ComVisible(false)]
[JsonObject(MemberSerialization.OptIn)]
public class MergeDuplicateScenario : CommonScenario
{
    [JsonIgnore]
    public override string AddinFolder => "Merge Duplicates";

    [System.Xml.Serialization.XmlElement(Order = 4)]
    [JsonProperty("table", Order = 4)]
    public SettingsBook Table { get; set; }

    [System.Xml.Serialization.XmlElement(Order = 7)]
    [JsonProperty("key-columns", Order = 5)]
    public List<SettingsColumn> KeyColumns { get; set; }

    [System.Xml.Serialization.XmlElement(Order = 8)]
    [JsonProperty("combined-columns", Order = 6)]
    public List<СombineColumn> CombinedColumns { get; set; }

    [System.Xml.Serialization.XmlElement(Order = 9)]
    [JsonProperty("options", Order = 8)]
    public MergeDuplicatesScenarioParams Options = new MergeDuplicatesScenarioParams();

    public MergeDuplicateScenario()
    {
        Clear();
    }

    /// <summary>
    /// Stores the source path so Delete can remove the file. An unnamed scenario is named after the
    /// file, so "sales.json" gives "(no name in sales.json)".
    /// </summary>
    public static MergeDuplicateScenario LoadFromJsonFile(string filePath)
    {
        var scenario = JsonConvert.DeserializeObject<MergeDuplicateScenario>(System.IO.File.ReadAllText(filePath));
        if (scenario != null)
        {
            scenario.OpenedFilePath = filePath;
            if (string.IsNullOrEmpty(scenario.Name))
            {
                scenario.Name = $"(no name in {System.IO.Path.GetFileName(filePath)})";
            }
        }
        return scenario;
    }

    public override void Clear()
    {
        Table = new SettingsBook();
        KeyColumns = new List<SettingsColumn>();
        CombinedColumns = new List<СombineColumn>();
    }

    public override string CheckFilesAndSheets()
    {
        return string.Empty;
    }
}

[Serializable]
[ComVisible(false)]
public class MergeDuplicatesScenarioParams
{
    /// <summary>
    /// The keys are the readable labels written into the file, so renaming one leaves that value at
    /// its default when older files are loaded. Serialization is not opt-in here, so every public
    /// property is written.
    /// </summary>
    [JsonProperty("Backup this sheet")]
    public bool BackupSheet { get; set; }

    [JsonProperty("Skip empty cells in key columns")]
    public bool IgnoreEmptyValues { get; set; }

    [JsonProperty("Skip empty cells in columns to be merged")]
    public bool MergeNonEmptyValues { get; set; }

    [JsonProperty("Sort merged values")]
    public bool SortMergedValues { get; set; }

    [JsonProperty("Delete duplicates values")]
    public bool DeleteDuplicateValues { get; set; }

    /// <summary>
    /// Written as the enum member's name rather than its number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("For unprocessed columns")]
    public KeepRowsMode ForUnprocessedColumns { get; set; }

    [JsonProperty("Case-sensitive match")]
    public bool CaseSensitiveMatch { get; set; }
}
