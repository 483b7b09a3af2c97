/*
 * A merge settings item fixed to the Append action. It counts as checked as soon as a master
 * column is set, whether or not a lookup column is set.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.MultiMergeTables
{
  [Serializable]
  [ComVisible(false)]
  public class AppendSettingsItem : MergeSettingsItem
  {
    public AppendSettingsItem() {    }

    internal AppendSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
      : base(mOwner, masterField, lookupField)
    {
      action = MergeSettingsItemAction.Append;
    }

    internal override bool Checked {
      get { return Master != null; }
    }
  }
}
