using System.Windows.Forms;
using AdxHelper;

namespace ObroVik.AddIns.XLMergeTables {
#region MergeSettingsItemType enum
/// <summary>
/// Represent the type of a MergeSettings item.
/// </summary>
internal enum MergeSettingsItemType {
    /// <summary>
    /// Match, Update and Append are the three kinds of merge setting.
    /// </summary>
    Match, 
    Update,
    Append
}
#endregion MergeSettingsItemType enum
}
