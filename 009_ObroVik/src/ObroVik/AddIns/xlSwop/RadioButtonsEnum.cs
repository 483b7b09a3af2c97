/*
 * Maps each struct key to one of a group of check editors, so the selected option can be read or
 * set as a key value.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.xlSwop
{
    class RadioButtonsEnum<TKey, TValue> 
        where TKey: struct
        where TValue: CheckEdit 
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
                // The first checked editor in dictionary order wins. If none is checked, the
                // result is default(TKey), which cannot be told apart from a registered key equal
                // to default.
                TKey result = default(TKey);
                foreach (var item in dictionary)
                {
                    TValue value = item.Value;
                    if (value.Checked)
                    {
                        result = item.Key;
                        break;
                    }      
                }
                return result;
            }
            set
            {
                // An unregistered key throws KeyNotFoundException, and other editors are not
                // unchecked here.
                TValue checkEdit = dictionary[value];
                checkEdit.Checked = true;
            }
        }

        public void Add(TKey key, TValue value)
        {
            dictionary[key] = value;
        }
    }
}
