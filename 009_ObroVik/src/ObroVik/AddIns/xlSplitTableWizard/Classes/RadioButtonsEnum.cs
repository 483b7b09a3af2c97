/*
 * Maps key values to CheckEdit editors, so that a group of radio-style options can be read and set
 * as a single key.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.xlSplitTableWizard.Classes
{
    internal class RadioButtonsEnum<TKey, TValue>
        where TKey : struct
        where TValue : CheckEdit
    {
        private Dictionary<TKey, TValue> dictionary;

        public RadioButtonsEnum()
        {
            dictionary = new Dictionary<TKey, TValue>();
        }

        public TKey Value
        {
            get
            {
                // With no editor checked, the getter returns default(TKey); if several are
                // checked, the first one in dictionary enumeration order wins.
                TKey result = default(TKey);
                foreach (var item in dictionary)
                {
                    TValue radioButton = item.Value;
                    if (radioButton.Checked)
                    {
                        result = item.Key;
                        break;
                    }
                }
                return result;
            }
            set
            {
                // Setting a key that was never added throws KeyNotFoundException; this only checks
                // the chosen editor.
                TValue radioButton = dictionary[value];
                radioButton.Checked = true;
            }
        }

        public void Add(TKey key, TValue value)
        {
            // Because this uses indexer assignment, adding an existing key replaces its editor
            // instead of throwing.
            dictionary[key] = value;
        }
    }
}
