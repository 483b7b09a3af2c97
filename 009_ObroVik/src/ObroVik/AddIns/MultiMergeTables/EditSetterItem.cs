/*
 * Two display wrappers turn a settings item's lookup and master columns into text through
 * ToString. Each one reads the item again on every call, so the text follows later changes to it.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.MultiMergeTables
{
  [ComVisible(false)]
  internal class LookupFieldView
  {
    private MergeSettingsItem owner;

    internal LookupFieldView(MergeSettingsItem item) {
      owner = item;
    }

    public override string ToString() {
      // The header options never change the result. Text comes only from a set Lookup; without
      // one, the localized select-column prompt is returned.
      if ((Options.Instance.MasterTableHasHeader && Options.Instance.LookupTableHasHeader) || owner.Lookup != null) {
        if (owner.Lookup != null) {
          return owner.Lookup.ToString();
        }
      }
      return Localization.ui.SelectColumn;
    }
  }

  [ComVisible(false)]
  internal class MasterFieldView
  {
    private MergeSettingsItem owner;

    internal MasterFieldView(MergeSettingsItem item) {
      owner = item;
    }

    public override string ToString() {
      if (owner.Master != null) {
        string diffText = owner.Master.EditName;

        // For Append items a non-null EditName replaces the column's own text. Other actions
        // always use the column's ToString.
        if (owner.Action == MergeSettingsItemAction.Append) {
          return diffText != null ? diffText : owner.Master.ToString();
        }
        return owner.Master.ToString();
      }
      return null;
    }
  }
}
