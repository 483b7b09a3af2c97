/*
 * Binds a UI control to a stored settings object so its state survives while the control is
 * detached. Connect copies the stored ComboBoxData into the combo box, then hooks its events.
 * Return or Leave fold the typed text into a most-recent-first history. Disconnect unhooks the
 * events and writes items, selection, text and caret back into the same data object. Each instance
 * also takes a sequential ID from a static counter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.SplitWorkbook
{
    internal abstract class ObservableControl
    {
        /// <summary>
        /// Shared by all instances and incremented once per construction, so IDs run 0, 1, 2 in
        /// creation order.
        /// </summary>
        private static int counter = -1;
        protected int ID = -1;
        public ComboBoxSetting ComboBoxSetting { get; private set; }
        /// <summary>
        /// The setting is dereferenced at once, so it must not be null.
        /// </summary>
        public ObservableControl(ComboBoxSetting setting)
        {
            IsConnected = false;
            Name = setting.Name;
            this.ComboBoxSetting = setting;
            counter++;
            ID = counter;
        }

        public bool IsConnected { get; protected set; }

        public string Name { get; private set; }
        
        protected internal abstract object DataObject { get; set; }

        public virtual void Connect()
        {
            IsConnected = true;
        }

        public virtual void Disconnect()
        {
            IsConnected = false;
        }

        public abstract void SetEnabled(bool enabled);

        public abstract object Control { get; }

        public abstract bool SupportsCaseSensitivity { get; }

        public abstract string ValueForFilter { get; }
    }

    internal class ObservableCombobox : ObservableControl
    {
        public event EventHandler<EventArgs> SelectedIndexChanged;
        protected AdxControls.ComboBox comboBox;
        
        /// <summary>
        /// Texts listed here are never kept in the history, and SaveHistory removes them from the
        /// items.
        /// </summary>
        private List<string> excluded = new List<string>();

        public ObservableCombobox(AdxControls.ComboBox comboBox, ComboBoxSetting setting)
            : base(setting)
        {
            this.comboBox = comboBox;
            this.comboBox.InnerTextBox.AcceptsReturn = false;
            this.ComboBoxData = setting.Value;
        }

        protected internal override object DataObject
        {
            get
            {
                return this.ComboBoxData;
            }
            set
            {
                // Null is ignored; a value that is not a ComboBoxData becomes null through the as
                // cast.
                if (null != value)
                {
                    this.ComboBoxData = value as ComboBoxData;
                }
            }
        }

        public override void Connect()
        {
            // With no combo box nothing is restored and IsConnected stays false.
            if (null != comboBox)
            {
                // The items are replaced before the index is restored, because the stored index
                // refers to the stored item list.
                comboBox.Items.Clear();
                comboBox.Items.AddRange(this.ComboBoxData.Items);

                bool isDirty = false;
                if (comboBox.SelectedIndex != this.ComboBoxData.SelectedIndex)
                {
                    comboBox.SelectedIndex = this.ComboBoxData.SelectedIndex;
                    isDirty = true;
                }
                
                // Text and selection are applied after the index so the stored text is what stays
                // shown.
                comboBox.Text =  this.ComboBoxData.Text;
                comboBox.SelectionStart = this.ComboBoxData.TextSelectionStart;
                comboBox.SelectionLength = this.ComboBoxData.TextSelectionLength;

                // The handlers are attached only after the state is restored, so the restore does
                // not raise a forwarded SelectedIndexChanged.
                comboBox.KeyDown += new KeyEventHandler(ComboBox_KeyDown);
                comboBox.TextChanged += new EventHandler(ComboBox_TextChanged);
                comboBox.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
                comboBox.Leave += new EventHandler(ComboBox_Leave);
                
                base.Connect();
            }
        }

        private void ComboBox_TextChanged(object sender, EventArgs e)
        {
            // The history is saved on Return, on Leave and when the tab keeps its data, not on each
            // change of the text, which would put each typed prefix, or each entry the arrow keys
            // pass over, at its top.
        }

        protected virtual void ComboBox_Leave(object sender, EventArgs e)
        {
            SaveHistory();
        }

        protected virtual void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-raised with this wrapper as sender rather than the inner combo box.
            SelectedIndexChanged?.Invoke(this, new EventArgs());
        }

        protected virtual void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return saves the history, and marking the key handled and suppressed keeps it from
            // reaching the control.
            if (e.KeyCode == Keys.Return)
            {
                SaveHistory();
                // muting beeping
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Keeps the history most recent first. For example, items [a, b, c] with text b become [b,
        /// a, c] with index 0. Excluded text is removed if present but not reinserted, and it does
        /// not replace the stored text. Then every excluded item is purged and the oldest entries
        /// are dropped beyond Consts.HistoryLength. Empty text changes nothing, not even IsDirty.
        /// </summary>
        internal virtual void SaveHistory()
        {
            bool isDirty = false;
            if (!(string.IsNullOrEmpty(comboBox.Text)))
            {
                bool isExcluded = excluded.Contains(comboBox.Text);
                int duplicateIndex = comboBox.Items.IndexOf(comboBox.Text);
                if (duplicateIndex == -1)
                {
                    if (!isExcluded)
                    {
                        comboBox.Items.Insert(0, comboBox.Text);
                        comboBox.SelectedIndex = 0;
                        isDirty = true;
                    }
                }
                else
                {
                    comboBox.Items.RemoveAt(duplicateIndex);
                    if (!isExcluded)
                    {
                        comboBox.Items.Insert(0, comboBox.Text);
                        comboBox.SelectedIndex = 0;
                        isDirty = true;
                    }
                }

                for (int i = comboBox.Items.Count - 1; i >= 0; i--)
                {
                    if (excluded.Contains(comboBox.Items[i].ToString()))
                    {
                        comboBox.Items.RemoveAt(i);
                        isDirty = true;
                    }
                }

                while (comboBox.Items.Count > Consts.HistoryLength)
                    comboBox.Items.RemoveAt(comboBox.Items.Count - 1);
                while (comboBox.Items.Count > Consts.HistoryLength)
                    comboBox.Items.RemoveAt(comboBox.Items.Count - 1);

                // Copies the index the history update left selected back into the stored data.
                if (comboBox.SelectedIndex != this.ComboBoxData.SelectedIndex)
                {
                    this.ComboBoxData.SelectedIndex = comboBox.SelectedIndex;
                    isDirty = true;
                }

                if (comboBox.Text != this.ComboBoxData.Text && !isExcluded)
                {
                    this.ComboBoxData.Text = comboBox.Text;
                    isDirty = true;
                }

                // Overwritten on each call with a non-empty text, so it is false when this call
                // changed nothing, whatever it held before.
                this.ComboBoxData.IsDirty = isDirty;
            }
        }

        /// <summary>
        /// Removing with new delegate instances works because C# delegates compare equal by target
        /// and method. The items are copied back as strings along with selection, text and caret.
        /// </summary>
        public override void Disconnect()
        {
            if (!IsConnected)
                return;
            comboBox.KeyDown -= new KeyEventHandler(ComboBox_KeyDown);
            comboBox.TextChanged -= new EventHandler(ComboBox_TextChanged);
            comboBox.SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
            comboBox.Leave -= new EventHandler(ComboBox_Leave);
            string[] items = new string[comboBox.Items.Count];
            for (int index = 0; index <= comboBox.Items.Count - 1; index++)
            {
                items[index] = comboBox.Items[index].ToString();
            }
            this.ComboBoxData.Items = items;
            this.ComboBoxData.SelectedIndex = comboBox.SelectedIndex;
            this.ComboBoxData.Text = comboBox.Text;
            this.ComboBoxData.TextSelectionStart = comboBox.SelectionStart;
            this.ComboBoxData.TextSelectionLength = comboBox.SelectionLength;
            base.Disconnect();
        }

        /// <summary>
        /// With acceptText, the current text is first folded into the history, then the usual
        /// disconnect stores the state.
        /// </summary>
        public void Disconnect(bool acceptText)
        {
            if (acceptText)
            {
                SaveHistory();
            }
            Disconnect();
        }

        public override void SetEnabled(bool enabled)
        {
            comboBox.Enabled = enabled;
        }

        internal void ExcludeFromHistory(string text)
        {
            excluded.Add(text);
        }
        public override object Control
        {
            get { return comboBox; }
        }

        public ComboBoxData ComboBoxData { get; private set; }

        public override bool SupportsCaseSensitivity
        {
            get { return true; }
        }

        public override string ValueForFilter
        {
            // Null text is reported as an empty string so filters never receive null.
            get { return comboBox.Text != null ? comboBox.Text : ""; }
        }
    }
}
