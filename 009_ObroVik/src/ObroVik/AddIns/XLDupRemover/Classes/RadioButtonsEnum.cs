/*
 * Ties struct keys, such as enum values, to radio buttons, so a group of buttons can be read and
 * set as one key. Add registers the pairs, and Value then finds the checked button or checks the
 * button for a key.
 */
using System.Collections.Generic;
using ObroVik.AddIns.AdxControls;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    [ComVisible(false)]
    class RadioButtonsEnum<TKey, TValue>
        where TKey : struct
        where TValue : RadioButton
    {
        public RadioButtonsEnum()
        {
            this.dictionary = new Dictionary<TKey, TValue>();
        }

        public TKey Value
        {
            // Returns the key of the first checked button in dictionary order; with no button
            // checked, or no pairs added, it returns default(TKey).
            get
            {
                TKey key = default(TKey);

                foreach (KeyValuePair<TKey, TValue> pair in this.dictionary)
                {
                    if (pair.Value.Checked)
                    {
                        key = pair.Key;
                        break;
                    }
                }

                return key;
            }
            set
            {
                // The key must already have been added, or the dictionary indexer throws
                // KeyNotFoundException.
                this.dictionary[value].Checked = true;
            }
        }

        public void Add(TKey key, TValue value)
        {
            // Assigning through the indexer replaces the button for a duplicate key instead of
            // throwing.
            this.dictionary[key] = value;
        }

        #region Private Members
        private Dictionary<TKey, TValue> dictionary;
        #endregion
    }
}
