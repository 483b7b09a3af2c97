/*
 * Adds a UseCurrentWorkbook flag to the common scenario, and UseCurrentWorksheet reads the same
 * value; with opt-in serialization, neither is written to JSON.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace ObroVik.AddIns.XLDupRemover
{
    [Serializable()]
    [ComVisible(false)]
    [JsonObject(MemberSerialization.OptIn)]
    public class CommonDuplicateRemoverScenario : CommonScenario
    {

        [JsonIgnore]
        public Boolean UseCurrentWorkbook { get; set; }
        public Boolean UseCurrentWorksheet { get { return UseCurrentWorkbook; } }
    }
}
