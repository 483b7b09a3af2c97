using System;
using System.ComponentModel;

namespace ObroVik.AddIns.Controllers
{
	/// <summary>What a range may be and how it is taken from the sheet.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SelectRangeOptions
	{
		/// <summary>
		/// The TypeConverter lets a property grid expand these options. On by default: multiple
		/// areas, auto-select, cropping to used data (entire rows or columns only) and
		/// selection-change events.
		/// </summary>
		public bool AllowMultiareas { get; set; } = true;
		public bool AutoDetectHeader { get; set; }
		public bool AutoExpand { get; set; }
		public bool AutoSelect { get; set; } = true;
		public bool CropAfterSelect { get; set; }
		public bool CropOnlyEntireRowOrColumn { get; set; } = true;
		public bool CropUsedDataRange { get; set; } = true;
		public bool ExpandIntoSheetUsedRange { get; set; }
		public bool NullNotIntersectedUsedRange { get; set; }
		public bool OneCell { get; set; }
		public bool OneColumn { get; set; }
		public bool TwoColumns { get; set; }
		/// <summary>The size (rows, columns) the range must have; empty for any size.</summary>
		public System.Drawing.Size RangeSize { get; set; }
		public bool OnlyCurrentSheet { get; set; }
		public bool OnlyCurrentWorkbook { get; set; }
		public bool ResetFromSelectionIdDataRangeIsNull { get; set; }
		public string RangeDialogText { get; set; }
		public string RangeDialogTitle { get; set; }
		public bool SelectionChangeEventEnabled { get; set; } = true;
	}

	/// <summary>How an address is written: absolute, with the sheet (External), with the book.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SelectRangeAddressOptions
	{
		/// <summary>
		/// All off by default: a relative address without sheet or book.
		/// </summary>
		public bool Absolute { get; set; }
		public bool External { get; set; }
		public bool ShowBookName { get; set; }
	}

	/// <summary>What else than a range the editor accepts: whole numbers, dates, functions.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SelectRangeValidateOptions
	{
		/// <summary>
		/// The defaults put no limit on dates or whole numbers, and AllowedFunctions starts as an
		/// empty array.
		/// </summary>
		public bool Enabled { get; set; } = true;
		public int Delay { get; set; }
		public bool AllowDates { get; set; }
		public DateTime MinDate { get; set; } = DateTime.MinValue;
		public DateTime MaxDate { get; set; } = DateTime.MaxValue;
		public bool AllowIntegers { get; set; }
		public int MaxIntegerValue { get; set; } = int.MaxValue;
		public bool AllowFunctions { get; set; }
		public string[] AllowedFunctions { get; set; } = new string[0];
	}

	/// <summary>
	/// None comes first, so a default value means no content.
	/// </summary>
	public enum SelectRangeContentType { None, Range, Integer, Date, Function }

	public class AddressChangedEventArgs : EventArgs
	{
		/// <summary>
		/// OldAddress stays null with this constructor, as its setter is private.
		/// </summary>
		public AddressChangedEventArgs() { }
		public AddressChangedEventArgs(string oldAddress, string newAddress, SelectRangeControllerItem item)
		{
			OldAddress = oldAddress; NewAddress = newAddress; Item = item;
		}
		public string OldAddress { get; private set; }
		public string NewAddress { get; set; }
		public SelectRangeControllerItem Item { get; set; }
	}
	public delegate void AddressChangedEventHandler(object sender, AddressChangedEventArgs e);

	public class AddressChangingEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Handlers may change NewAddress or set Cancel; OldAddress and Item are fixed at
		/// construction.
		/// </summary>
		public AddressChangingEventArgs(string oldAddress, string newAddress, SelectRangeControllerItem item)
		{
			OldAddress = oldAddress; NewAddress = newAddress; Item = item;
		}
		public string OldAddress { get; private set; }
		public string NewAddress { get; set; }
		public SelectRangeControllerItem Item { get; private set; }
	}
	public delegate void AddressChangingEventHandler(object sender, AddressChangingEventArgs e);

	public class HeaderRowsCountChangedEventArgs : EventArgs
	{
		public HeaderRowsCountChangedEventArgs(int count, SelectRangeControllerItem item) { Count = count; Item = item; }
		public int Count { get; private set; }
		public SelectRangeControllerItem Item { get; private set; }
	}
	public delegate void HeaderRowsCountChangedEventHandler(object sender, HeaderRowsCountChangedEventArgs e);

	public class ValidateEventArgs : EventArgs
	{
		public ValidateEventArgs(SelectRangeControllerItem item) { Item = item; }
		public SelectRangeControllerItem Item { get; private set; }
		/// <summary>
		/// Read from Item at each access, not captured when the arguments are built; Item must not
		/// be null.
		/// </summary>
		public bool Valid { get { return Item.Valid; } }
	}
	public delegate void ValidateEventHandler(object sender, ValidateEventArgs e);
}
