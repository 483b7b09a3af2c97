/*
 * Holds a list of settings items and turns its checked items into a MergeExpression chain in list
 * order. The chain is built on first read and cached, and later changes to the list do not rebuild
 * it; MergeSettings replaces whole lists to get a fresh chain. When no item is checked the result
 * is null and the chain is rebuilt on the next read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class MergeSettingsItems : List<MergeSettingsItem>
    {
        private MergeExpression expression;
        internal MergeExpression Expression
        {
            get
            {
                if (expression == null)
                {
                    MergeExpression last = null;
                    foreach (MergeSettingsItem item in this)
                    {
                        if (item.Checked)
                        {
                            if (expression == null)
                            {
                                last = expression = new MergeExpression(item.Master, item.Lookup);
                            }
                            else
                            {
                                // last keeps the tail, so each checked item is appended without
                                // walking the chain.
                                last = last.Next = new MergeExpression(item.Master, item.Lookup);
                            }
                        }
                    }
                }
                return expression;
            }
        }
    }
}
