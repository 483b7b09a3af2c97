/*
 * Pairs a saved table column with its ValueDelimiter, both written under JSON keys.
 */
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLCombineRows.Classes;

[ComVisible(false)]
public class СombineColumn
{
    [JsonProperty("table-column")]
    public SettingsColumn TableColumn;

    [JsonProperty("delimiter")]
    public ValueDelimiter Delimiter;
}
