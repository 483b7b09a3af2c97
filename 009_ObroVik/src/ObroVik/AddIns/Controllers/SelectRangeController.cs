using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>
	/// Joins the range editors of a form to Excel: each item keeps the range its editor names, checks
	/// the address as it is typed and takes the selection of the sheet; the controller raises the
	/// items' events and remembers the selection the form started with.
	/// </summary>
	public class SelectRangeController : Component
	{
		private string startAddress;

		public SelectRangeController() { Items = new ItemCollection(this); }
		public SelectRangeController(IContainer container) : this() { if (container != null) container.Add(this); }

		public class ItemCollection : Collection<SelectRangeControllerItem>
		{
			private readonly SelectRangeController owner;
			internal ItemCollection(SelectRangeController owner) { this.owner = owner; }
			protected override void InsertItem(int index, SelectRangeControllerItem item)
			{
				base.InsertItem(index, item);
				item.ParentController = owner;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ItemCollection Items { get; private set; }
		private Form parentForm;
		public Form ParentForm
		{
			get { return parentForm; }
			set
			{
				if (parentForm != null) parentForm.Load -= OnParentFormLoad;
				parentForm = value;
				if (parentForm != null) parentForm.Load += OnParentFormLoad;
			}
		}

		/// <summary>The form opens: after InitialDelay, once the form has loaded, the initial items take the selection of the sheet
		/// (the form hears of their header rows where the header is detected).</summary>
		void OnParentFormLoad(object sender, EventArgs e)
		{
			if (adxExcelUtils.Application == null) return;
			RememberStartRange();
			Timer timer = new Timer { Interval = Math.Max(InitialDelay, 1) };
			timer.Tick += (s, a) =>
			{
				timer.Dispose();
				if (parentForm == null || parentForm.IsDisposed) return;
				foreach (SelectRangeControllerItem item in Items)
					if (item.IsInitial && item.SelectOptions.AutoSelect)
					{
						item.ResetFromSelection();
						if (item.SelectOptions.AutoDetectHeader) OnHeaderRowsCountChanged(new HeaderRowsCountChangedEventArgs(item.SelectedRange.HeaderRowsCount, item));
					}
			};
			timer.Start();
		}
		public bool Enabled { get; set; } = true;
		public int InitialDelay { get; set; }
		public bool IsSelectionManagerOnlyForFocused { get; set; }
		public object MessagesIcon { get; set; }
		public string MessagesTitle { get; set; }

		public event AddressChangedEventHandler ItemAddressChanged;
		public event AddressChangingEventHandler ItemAddressChanging;
		public event HeaderRowsCountChangedEventHandler ItemHeaderRowsCountChanged;
		public event ValidateEventHandler AfterValidate;

		internal void OnAddressChanged(AddressChangedEventArgs e) { if (ItemAddressChanged != null) ItemAddressChanged(this, e); }
		internal bool OnAddressChanging(AddressChangingEventArgs e)
		{
			if (ItemAddressChanging != null) ItemAddressChanging(this, e);
			return !e.Cancel;
		}
		internal void OnHeaderRowsCountChanged(HeaderRowsCountChangedEventArgs e) { if (ItemHeaderRowsCountChanged != null) ItemHeaderRowsCountChanged(this, e); }
		internal void OnAfterValidate(SelectRangeControllerItem item) { if (AfterValidate != null) AfterValidate(this, new ValidateEventArgs(item)); }

		/// <summary>The selection of Excel when the controller first looked at it.</summary>
		public Excel.Range GetStartRange()
		{
			if (startAddress == null) RememberStartRange();
			return RangeWrapper.GetRangeByAddress(startAddress);
		}

		internal void RememberStartRange()
		{
			Excel.Range selection = adxExcelUtils.Application == null ? null : adxRangeUtils.GetSelectionRange();
			startAddress = selection == null ? string.Empty : RangeWrapper.GetRangeAddress(selection);
		}

		/// <summary>Selects again the range that was selected when the form opened.</summary>
		public void RestoreStartRange()
		{
			Excel.Range range = GetStartRange();
			if (range != null) adxRangeUtils.SelectRange(range);
		}

		/// <summary>Gives the selection of the sheet to the focused item (or the first one).</summary>
		public void OnSelectionChange(Excel.Range target)
		{
			if (!Enabled || target == null) return;
			SelectRangeControllerItem item = null;
			foreach (SelectRangeControllerItem i in Items)
				if (i.RangeEditor != null && i.RangeEditor.Focused) item = i;
			if (item == null && !IsSelectionManagerOnlyForFocused && Items.Count > 0) item = Items[0];
			if (item != null && item.SelectOptions.SelectionChangeEventEnabled) item.SetRange(target, true);
		}
	}
}
