/*
 * A key column identified by Name; only the name is saved, and NumberInOrder stays in memory.
 */
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Classes;

[ComVisible(false)]
[JsonObject(MemberSerialization.OptIn)]
public class SettingsColumn
{
    [JsonIgnore]
    public int NumberInOrder;

    [JsonProperty("name")]
    public string Name;
}
