/*
 * Option sets stored under the options key of a scenario file. The two classes have the same
 * fields and JSON keys and differ only in the enum type of HowToFindDuplicates. The keys are
 * readable labels with spaces, so renaming a JsonProperty string makes older files load that
 * option with its default value.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace ObroVik.AddIns.XLDupRemover
{
    /// <summary>
    /// This class is not marked opt-in, so any public property added later is also serialized,
    /// under its own name if it has no JsonProperty.
    /// </summary>
    [Serializable()]
    [ComVisible(false)]
    public class DuplicateRemoverScenarioParams
    {
        [JsonProperty("Backup this worksheet")]
        public Boolean BackupSheet { get; set; }

        [JsonProperty("Skip empty cells")]
        public Boolean SkipEmptyCells { get; set; }

        [JsonProperty("Ignore extra spaces")]
        public Boolean IgnoreExtraSpaces { get; set; }

        [JsonProperty("Case-sensitive match")]
        public Boolean CaseSensitiveMatch { get; set; }

        [JsonProperty("How to find duplicates")]
        public FindDataTypeSSR HowToFindDuplicates { get; set; }

        [JsonProperty("Action")]
        public ProcessAction Action { get; set; }
        [JsonProperty("Highlight color")]
        public System.Drawing.Color HighlightColor { get; set; }

        [JsonProperty("Copy or move values to")]
        public CopyOption CopyMoveOption { get; set; }

        [JsonProperty("Custom location")]
        public String CustomLocation { get; set; }
    }







    [Serializable()]
    [ComVisible(false)]
    public class CompareTablesScenarioParams
    {
        [JsonProperty("Backup this worksheet")]
        public Boolean BackupSheet { get; set; }

        [JsonProperty("Skip empty cells")]
        public Boolean SkipEmptyCells { get; set; }

        [JsonProperty("Ignore extra spaces")]
        public Boolean IgnoreExtraSpaces { get; set; }

        [JsonProperty("Case-sensitive match")]
        public Boolean CaseSensitiveMatch { get; set; }

        [JsonProperty("How to find duplicates")]
        public FindDataTypeCTR HowToFindDuplicates { get; set; }

        [JsonProperty("Action")]
        public ProcessAction Action { get; set; }
        [JsonProperty("Highlight color")]
        public System.Drawing.Color HighlightColor { get; set; }

        [JsonProperty("Copy or move values to")]
        public CopyOption CopyMoveOption { get; set; }

        [JsonProperty("Custom location")]
        public String CustomLocation { get; set; }
    }
}
