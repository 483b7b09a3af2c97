/*
 * Totals numeric cell values for each distinct font color and each distinct fill color in a range,
 * and also builds worksheet formulas that call the by-color functions. GetTotals visits each
 * visible cell and reads the font and fill Excel displays for it through DisplayFormat. It then
 * passes the cell to a font collection and a background collection. Each collection keeps one item
 * per color, and each item feeds the cell's value into a set of accumulators. ColorData holds a
 * finished set of totals and uses its current total type to choose which one to show or sort by.
 * The sbcExcelUtils helpers resolve selections and addresses and release the COM objects they
 * create.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSumByColor
{
	/// <summary>
	/// Counts cells whatever their value: each AddValue call adds one, so cells holding 5, 0 and -2
	/// give a total of 3.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class CountColorTotalItem : TotalItem
	{
		internal override void AddValue(double value)
		{
			base.value += 1.0;
		}
	}
	/// <summary>
	/// Keeps a running mean. Sum and count persist between calls and the mean is recomputed on
	/// every add, so values 2, 4 and 9 give sum 15, count 3 and value 5.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class AvgTotalItem : TotalItem
	{
		protected double sum;

		protected double count;

		internal override void AddValue(double value)
		{
			sum += value;
			count += 1.0;
			base.value = sum / (double)count;
		}
	}
	/// <summary>
	/// Uses the same running-mean arithmetic as AvgTotalItem, so when it is fed the same values it
	/// reports the same result.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class AvgATotalItem : TotalItem
	{
		protected double sum;

		protected double count;

		internal override void AddValue(double value)
		{
			sum += value;
			count += 1.0;
			base.value = sum / (double)count;
		}
	}
	/// <summary>
	/// Same running-mean arithmetic again; only the values the owning collection passes in set it
	/// apart.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class AvgColorTotalItem : TotalItem
	{
		protected double sum;

		protected double count;

		internal override void AddValue(double value)
		{
			sum += value;
			count += 1.0;
			base.value = sum / (double)count;
		}
	}
	/// <summary>
	/// Tracks the largest value. The inherited firstAdd flag makes the first value seed the result,
	/// so the answer does not depend on the base field's starting value. Values 3, -2 and 5 give 3,
	/// then 3, then 5.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class MaxTotalItem : TotalItem
	{
		internal override void AddValue(double value)
		{
			if (firstAdd)
			{
				base.value = value;
				firstAdd = false;
			}
			else if (value > base.value)
			{
				base.value = value;
			}
		}
	}
	/// <summary>
	/// Mirror of MaxTotalItem: the first value seeds the result, and values 3, -2 and 5 leave -2.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class MinTotalItem : TotalItem
	{
		internal override void AddValue(double value)
		{
			if (firstAdd)
			{
				base.value = value;
				firstAdd = false;
			}
			else if (value < base.value)
			{
				base.value = value;
			}
		}
	}
	/// <summary>
	/// Owns a list of per-color items. Each item learns its owner when it is inserted, and
	/// disposing an item removes it from that owner, which Clear relies on.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class TotalCollection : CollectionBase
	{
		private bool disposed;

		public TotalCollection()
		{
		}

		public TotalCollection(int capacity)
		{
		}

		/// <summary>
		/// The finalizer runs the same cleanup as an explicit Dispose. Dispose suppresses
		/// finalization, so the work is done at most once.
		/// </summary>
		~TotalCollection()
		{
			Dispose();
		}

		public void Dispose()
		{
			if (!disposed)
			{
				// The flag is set before clearing, so a repeat call, including one from the
				// finalizer, returns at once.
				disposed = true;
				if (Count > 0)
				{
					Clear();
				}
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Hides CollectionBase.Clear so that items are disposed and not just dropped. Each item's
		/// Dispose removes it from this collection through the owner link set in OnInsertComplete.
		/// The list therefore shrinks and index 0 holds the next item. The base Clear then empties
		/// anything left.
		/// </summary>
		public new void Clear()
		{
			while (base.List.Count > 0)
			{
				this[0].Dispose();
			}
			base.Clear();
		}

		public TotalCollectionItem this[int index] => (TotalCollectionItem)base.List[index];

		/// <summary>
		/// Adding the same instance twice is a no-op that returns that instance. Null is returned
		/// only if the list add reports a negative index.
		/// </summary>
		public TotalCollectionItem Add(TotalCollectionItem formsItem)
		{
			if (base.List.Contains(formsItem))
			{
				return formsItem;
			}
			if (base.List.Add(formsItem) >= 0)
			{
				return formsItem;
			}
			return null;
		}

		/// <summary>
		/// Runs after each successful insert. It records this collection as the item's owner so the
		/// item can remove itself when disposed.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			if (value is TotalCollectionItem item)
			{
				item.SetCollection(this);
			}
		}

		/// <summary>
		/// CollectionBase throws ArgumentException when asked to remove an object that is not in
		/// the list. The IndexOf check makes removing an unknown or already removed item a silent
		/// no-op; an item's Dispose calls this during Clear.
		/// </summary>
		public void Remove(TotalCollectionItem formsItem)
		{
			if (base.List.IndexOf(formsItem) != -1)
			{
				base.List.Remove(formsItem);
			}
		}
	}
	/// <summary>
	/// Groups cells by font color. Every visited cell is recorded, including cells whose value
	/// cannot be converted to a number.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class FontTotalCollection : TotalCollection
	{
		internal void AddItem(Microsoft.Office.Interop.Excel.Range Cell, Microsoft.Office.Interop.Excel.Font f)
		{
			double value = 0.0;
			try
			{
				// A value that cannot be converted to double, such as text, becomes 0. It still
				// adds to CountColor and lowers the averages and possibly Min.
				value = Convert.ToDouble(CellValue.GetValue(Cell));
			}
			catch
			{
				value = 0.0;
			}
			TotalCollectionItem totalCollectionItem = null;
			int colorIndex = Convert.ToInt32(f.ColorIndex);
			int color = Convert.ToInt32(f.Color);
			// Items are matched on Color alone, and ColorIndex is taken from the first cell of
			// that color. A new item is added only when no match exists, so at most one item ever
			// matches.
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Color == color)
				{
					totalCollectionItem = this[i];
				}
			}
			if (totalCollectionItem == null)
			{
				totalCollectionItem = new TotalCollectionItem();
				totalCollectionItem.ColorIndex = colorIndex;
				totalCollectionItem.Color = color;
				Add(totalCollectionItem);
			}
			// Every accumulator gets the same value. CountColor grows by one per cell, and Avg,
			// AvgA and AvgColor, which share the same arithmetic, end up equal.
			totalCollectionItem.Sum.AddValue(value);
			totalCollectionItem.Count.AddValue(value);
			totalCollectionItem.CountA.AddValue(value);
			totalCollectionItem.CountColor.AddValue(value);
			totalCollectionItem.Avg.AddValue(value);
			totalCollectionItem.AvgA.AddValue(value);
			totalCollectionItem.AvgColor.AddValue(value);
			totalCollectionItem.Max.AddValue(value);
			totalCollectionItem.Min.AddValue(value);
		}
	}
	/// <summary>
	/// Groups cells by fill color. Unlike the font collection, it skips cells whose value is 0 or
	/// cannot be converted, and it feeds only sum, count, average, max and min.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class BackgroundTotalCollection : TotalCollection
	{
		internal void AddItem(Microsoft.Office.Interop.Excel.Range Cell, Microsoft.Office.Interop.Excel.Interior inter)
		{
			double value = 0.0;
			try
			{
				value = Convert.ToDouble(CellValue.GetValue(Cell));
			}
			catch
			{
				value = 0.0;
			}
			// Because of this skip, a fill color used only on blank or text cells gets no item,
			// and a 0 never lowers Min or the average.
			if (value != 0.0)
			{
				TotalCollectionItem totalCollectionItem = null;
				int colorIndex = Convert.ToInt32(inter.ColorIndex);
				int color = Convert.ToInt32(inter.Color);
				for (int i = 0; i < Count; i++)
				{
					if (this[i].Color == color)
					{
						totalCollectionItem = this[i];
					}
				}
				if (totalCollectionItem == null)
				{
					totalCollectionItem = new TotalCollectionItem();
					totalCollectionItem.ColorIndex = colorIndex;
					totalCollectionItem.Color = color;
					Add(totalCollectionItem);
				}
				totalCollectionItem.Sum.AddValue(value);
				totalCollectionItem.Count.AddValue(value);
				totalCollectionItem.Avg.AddValue(value);
				totalCollectionItem.Max.AddValue(value);
				totalCollectionItem.Min.AddValue(value);
			}
		}
	}
	/// <summary>
	/// One per-color bucket: the color's identity plus one accumulator for each total type. All
	/// accumulators are created in the constructor, so the collections can call AddValue without
	/// null checks.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class TotalCollectionItem : Component
	{
		private bool disposed;

		private TotalCollection collection;

		private int colorError;

		private int colorIndex;

		private int color;

		private SumTotalItem sum;

		private CountTotalItem count;

		private CountATotalItem countA;

		private CountColorTotalItem countColor;

		private AvgTotalItem avg;

		private AvgATotalItem avgA;

		private AvgColorTotalItem avgColor;

		private MaxTotalItem max;

		private MinTotalItem min;

		internal int ColorError
		{
			get
			{
				return colorError;
			}
			set
			{
				colorError = value;
			}
		}

		internal int ColorIndex
		{
			get
			{
				return colorIndex;
			}
			set
			{
				colorIndex = value;
			}
		}

		internal int Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		internal SumTotalItem Sum => sum;

		internal CountTotalItem Count => count;

		internal CountATotalItem CountA => countA;

		internal CountColorTotalItem CountColor => countColor;

		internal AvgTotalItem Avg => avg;

		internal AvgATotalItem AvgA => avgA;

		internal AvgColorTotalItem AvgColor => avgColor;

		internal MaxTotalItem Max => max;

		internal MinTotalItem Min => min;

		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Detaches the item from its owning collection. The disposed flag stops a second call, and
		/// clearing the owner link keeps later calls from reaching the collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				disposed = true;
				if (collection != null)
				{
					collection.Remove(this);
				}
				collection = null;
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Called from TotalCollection.OnInsertComplete. Without this link, Dispose would leave the
		/// item in the list.
		/// </summary>
		internal void SetCollection(TotalCollection collection)
		{
			this.collection = collection;
		}

		public TotalCollectionItem()
		{
			InitializeComponent();
			sum = new SumTotalItem();
			count = new CountTotalItem();
			countA = new CountATotalItem();
			countColor = new CountColorTotalItem();
			avg = new AvgTotalItem();
			avgA = new AvgATotalItem();
			avgColor = new AvgColorTotalItem();
			max = new MaxTotalItem();
			min = new MinTotalItem();
		}
	}
	/// <summary>
	/// Snapshot of one color's totals. currentTotalType picks the total that ToString shows and
	/// CurentTotal returns, and CompareTo sorts by that same value, so changing the type changes
	/// both the display and the order.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal struct ColorData : IFormattable, IComparable
	{
		public ColorType colorType;

		public TotalType currentTotalType;

		public int ExcelColor;

		public string StrColor;

		public int Color;

		public int ColorIndex;

		public int ErrorCode;

		public double Sum;

		public double Count;

		public double CountA;

		public double CountColor;

		public double Avg;

		public double AvgA;

		public double AvgColor;

		public double Max;

		public double Min;

		public ColorData(ColorType colorType, TotalType totalType, int Color, int ColorIndex, int ErrorCode, double Sum, double Count, double CountA, double CountColor, double Avg, double AvgA, double AvgColor, double Max, double Min)
		{
			ExcelColor = 0;
			this.colorType = colorType;
			currentTotalType = totalType;
			// Display text for the color. For example, Color 255 and ColorIndex 3 give
			// "BackgroundColor 255, FF, 3".
			StrColor = "BackgroundColor " + Color + ", " + Color.ToString("X") + ", " + ColorIndex;
			this.Color = Color;
			this.ColorIndex = ColorIndex;
			this.ErrorCode = ErrorCode;
			this.Sum = Sum;
			this.Count = Count;
			this.CountA = CountA;
			this.CountColor = CountColor;
			this.Avg = Avg;
			this.AvgA = AvgA;
			this.AvgColor = AvgColor;
			this.Max = Max;
			this.Min = Min;
		}

		/// <summary>
		/// Formats with a copy of the number format from the culture captured at add-in startup.
		/// "#,0.##" keeps at least one integer digit and at most two decimals, then three spaces
		/// are appended. With comma grouping, 1234.567 becomes "1,234.57   " and 0 becomes "0   ".
		/// </summary>
		public static string FormatIndent(double value)
		{
			System.Globalization.NumberFormatInfo numberFormatInfo = (System.Globalization.NumberFormatInfo)_TalraRen.AddinModule.startupCulture.NumberFormat.Clone();
			return value.ToString("#,0.##", numberFormatInfo) + "   ";
		}

		public static string FormatZero(double value)
		{
			System.Globalization.NumberFormatInfo numberFormatInfo = (System.Globalization.NumberFormatInfo)_TalraRen.AddinModule.startupCulture.NumberFormat.Clone();
			// Magnitudes above 1E+24 switch to scientific notation. Smaller values use the
			// FormatIndent pattern without padding, so 0 gives "0".
			if (Math.Abs(value) > 1E+24)
			{
				return value.ToString("E", numberFormatInfo);
			}
			return value.ToString("#,0.##", numberFormatInfo);
		}

		public static string Format(double value)
		{
			System.Globalization.NumberFormatInfo numberFormatInfo = (System.Globalization.NumberFormatInfo)_TalraRen.AddinModule.startupCulture.NumberFormat.Clone();
			// "#,#.##" forces no integer digit, so 0 formats as an empty string and 0.5 as ".5".
			return value.ToString("#,#.##", numberFormatInfo);
		}

		public override string ToString()
		{
			// An error code replaces the sum, average, max and min display with the error text,
			// but the three count types still show their numbers.
			if (ErrorCode != 0 && currentTotalType != TotalType.Count && currentTotalType != TotalType.CountA && currentTotalType != TotalType.CountColor)
			{
				return CellValue.GetErrorText((CVErrorNum)ErrorCode);
			}
			return currentTotalType switch
			{
				TotalType.Sum => FormatIndent(Sum),
				TotalType.Count => FormatIndent(Count),
				TotalType.CountA => FormatIndent(CountA),
				TotalType.CountColor => FormatIndent(CountColor),
				TotalType.Avg => FormatIndent(Avg),
				TotalType.AvgA => FormatIndent(AvgA),
				TotalType.AvgColor => FormatIndent(AvgColor),
				TotalType.Max => FormatIndent(Max),
				TotalType.Min => FormatIndent(Min),
				_ => FormatIndent(Sum),
			};
		}

		/// <summary>
		/// format and provider are ignored, so the IFormattable path returns the same text as
		/// ToString().
		/// </summary>
		public string ToString(string format, IFormatProvider provider)
		{
			return ToString();
		}

		/// <summary>
		/// Unknown total types fall back to Sum, matching the default in ToString.
		/// </summary>
		public double CurentTotal()
		{
			return currentTotalType switch
			{
				TotalType.Sum => Sum,
				TotalType.Count => Count,
				TotalType.CountA => CountA,
				TotalType.CountColor => CountColor,
				TotalType.Avg => Avg,
				TotalType.AvgA => AvgA,
				TotalType.AvgColor => AvgColor,
				TotalType.Max => Max,
				TotalType.Min => Min,
				_ => Sum,
			};
		}

		/// <summary>
		/// Orders by the currently selected total. Unboxing throws InvalidCastException if obj is
		/// not a ColorData. If either total is NaN, both comparisons are false and -1 is returned.
		/// </summary>
		public int CompareTo(object obj)
		{
			double num = CurentTotal();
			double num2 = ((ColorData)obj).CurentTotal();
			if (num == num2)
			{
				return 0;
			}
			if (num > num2)
			{
				return 1;
			}
			return -1;
		}
	}
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class UDFUtil
	{
		/// <summary>
		/// Builds the formula text. Totals that take three arguments append a boolean, which
		/// string.Format writes as True or False. Sum over "A1:A10" with color cell "B1" gives
		/// "=IxnenexSumByColor(A1:A10,B1)". CountA gives "=IxnenexCountAByColor(A1:A10,B1,True)",
		/// and CountColor gives the same function with False.
		/// </summary>
		public static string GetFormula(ColorType colorType, TotalType totalType, string rangeAddress, string colorRangeAddress)
		{
			string text = "={0}({1},{2})";
			string text2 = "={0}({1},{2},{3})";
			string text3 = string.Empty;
			if (colorType == ColorType.Background)
			{
				text3 = totalType switch
				{
					TotalType.Sum => string.Format(text, "IxnenexSumByColor", rangeAddress, colorRangeAddress), 
					TotalType.Count => string.Format(text, "IxnenexCountByColor", rangeAddress, colorRangeAddress), 
					TotalType.CountA => string.Format(text2, "IxnenexCountAByColor", rangeAddress, colorRangeAddress, true), 
					TotalType.CountColor => string.Format(text2, "IxnenexCountAByColor", rangeAddress, colorRangeAddress, false), 
					TotalType.Avg => string.Format(text, "IxnenexAvgByColor", rangeAddress, colorRangeAddress), 
					TotalType.AvgA => string.Format(text2, "IxnenexAvgAByColor", rangeAddress, colorRangeAddress, true), 
					TotalType.AvgColor => string.Format(text2, "IxnenexAvgAByColor", rangeAddress, colorRangeAddress, false), 
					TotalType.Max => string.Format(text, "IxnenexMaxByColor", rangeAddress, colorRangeAddress), 
					TotalType.Min => string.Format(text, "IxnenexMinByColor", rangeAddress, colorRangeAddress), 
					TotalType.None => string.Format(text, "IxnenexSumByColor", rangeAddress, colorRangeAddress), 
					_ => string.Format(text, "IxnenexSumByColor", rangeAddress, colorRangeAddress), 
				};
			}
			else if (colorType == default(ColorType))
			{
				// Reached when colorType is the enum's zero value; these formulas call the
				// font-color functions. A colorType that matches neither branch leaves the result
				// as an empty string.
				switch (totalType)
				{
				case TotalType.Sum:
					text3 = string.Format(text, "IxnenexSumByFontColor", rangeAddress, colorRangeAddress);
					break;
				case TotalType.Count:
					text3 = string.Format(text, "IxnenexCountByFontColor", rangeAddress, colorRangeAddress);
					break;
				case TotalType.CountA:
					text3 = string.Format(text2, "IxnenexCountAByFontColor", rangeAddress, colorRangeAddress, true);
					break;
				case TotalType.CountColor:
					text3 = string.Format(text2, "IxnenexCountAByFontColor", rangeAddress, colorRangeAddress, false);
					break;
				case TotalType.Avg:
					text3 = string.Format(text, "IxnenexAvgByFontColor", rangeAddress, colorRangeAddress);
					break;
				case TotalType.AvgA:
					text3 = string.Format(text2, "IxnenexAvgAByFontColor", rangeAddress, colorRangeAddress, true);
					break;
				case TotalType.AvgColor:
					text3 = string.Format(text2, "IxnenexAvgAByFontColor", rangeAddress, colorRangeAddress, false);
					break;
				case TotalType.Max:
					text3 = string.Format(text, "IxnenexMaxByFontColor", rangeAddress, colorRangeAddress);
					break;
				case TotalType.Min:
					text3 = string.Format(text, "IxnenexMinByFontColor", rangeAddress, colorRangeAddress);
					break;
				// None and unknown total types fall back to the sum function, as in the background
				// branch.
				case TotalType.None:
					text3 = string.Format(text, "IxnenexSumByFontColor", rangeAddress, colorRangeAddress);
					break;
				default:
					text3 = string.Format(text, "IxnenexSumByFontColor", rangeAddress, colorRangeAddress);
					break;
				}
			}
			return text3;
		}

		/// <summary>
		/// Makes one pass over the range, rows then columns, filling both collections. It then
		/// copies each collection into parallel arrays, where index k describes the k-th distinct
		/// color in first-seen order. For example, two red-font cells holding 1 and 3 give fcSumArr
		/// 4, fcAvgArr 2, fcMaxArr 3 and fcMinArr 1 for red.
		/// </summary>
		public static SumByColorArrayResult GetTotals(Microsoft.Office.Interop.Excel.Range dataRange)
		{
			SumByColorArrayResult sumByColorArrayResult = new SumByColorArrayResult(0);
			FontTotalCollection fontTotalCollection = new FontTotalCollection();
			BackgroundTotalCollection backgroundTotalCollection = new BackgroundTotalCollection();
			int num = dataRange.Rows.Count;
			int num2 = dataRange.Columns.Count;
			// Cells are addressed from 1, relative to dataRange.
			for (int i = 1; i <= num; i++)
			{
				for (int j = 1; j <= num2; j++)
				{
					Microsoft.Office.Interop.Excel.Range range = null;
					Microsoft.Office.Interop.Excel.Range range2 = null;
					Microsoft.Office.Interop.Excel.Interior interior = null;
					Microsoft.Office.Interop.Excel.Font font = null;
					object obj = null;
					try
					{
						range = adxRangeUtils.GetCells(dataRange, i, j);
						range2 = adxRangeUtils.GetRows(range, 1);
						// Hidden rows are skipped. The continue still runs the finally block, so
						// the cell and row objects are released.
						if ((bool)range2.Hidden)
						{
							continue;
						}
						// DisplayFormat is read late-bound through reflection. It reflects the
						// formatting Excel actually shows, including conditional formatting, so
						// the totals follow the visible colors.
						obj = range.GetType().InvokeMember("DisplayFormat", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, range, new object[0]);
						interior = (Microsoft.Office.Interop.Excel.Interior)obj.GetType().InvokeMember("Interior", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, obj, new object[0]);
						font = (Microsoft.Office.Interop.Excel.Font)obj.GetType().InvokeMember("Font", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, obj, new object[0]);
						fontTotalCollection.AddItem(range, font);
						backgroundTotalCollection.AddItem(range, interior);
					}
					finally
					{
						// Each COM object created for this cell is released in the same iteration,
						// whether or not an exception escapes.
						if (obj != null)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
						}
						if (interior != null)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
						}
						if (font != null)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(font);
						}
						if (range != null)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
						}
						if (range2 != null)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(range2);
						}
					}
				}
			}
			// Arrays are sized from the number of distinct colors. An empty or fully hidden range
			// yields zero-length arrays.
			sumByColorArrayResult.fcColorIndexArr = new int[fontTotalCollection.Count];
			sumByColorArrayResult.fcColorArr = new int[fontTotalCollection.Count];
			sumByColorArrayResult.fcSumArr = new double[fontTotalCollection.Count];
			sumByColorArrayResult.fcCountArr = new double[fontTotalCollection.Count];
			sumByColorArrayResult.fcCountAArr = new double[fontTotalCollection.Count];
			sumByColorArrayResult.fcAvgArr = new double[fontTotalCollection.Count];
			sumByColorArrayResult.fcAvgAArr = new double[fontTotalCollection.Count];
			sumByColorArrayResult.fcMaxArr = new double[fontTotalCollection.Count];
			sumByColorArrayResult.fcMinArr = new double[fontTotalCollection.Count];
			sumByColorArrayResult.bgColorIndexArr = new int[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgColorArr = new int[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgSumArr = new double[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgCountArr = new double[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgCountAArr = new double[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgAvgArr = new double[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgAvgAArr = new double[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgMaxArr = new double[backgroundTotalCollection.Count];
			sumByColorArrayResult.bgMinArr = new double[backgroundTotalCollection.Count];
			for (int k = 0; k < fontTotalCollection.Count; k++)
			{
				sumByColorArrayResult.fcColorIndexArr[k] = fontTotalCollection[k].ColorIndex;
				sumByColorArrayResult.fcColorArr[k] = fontTotalCollection[k].Color;
				sumByColorArrayResult.fcSumArr[k] = fontTotalCollection[k].Sum.Value;
				sumByColorArrayResult.fcCountArr[k] = fontTotalCollection[k].Count.Value;
				sumByColorArrayResult.fcAvgArr[k] = fontTotalCollection[k].Avg.Value;
				sumByColorArrayResult.fcMaxArr[k] = fontTotalCollection[k].Max.Value;
				sumByColorArrayResult.fcMinArr[k] = fontTotalCollection[k].Min.Value;
			}
			// The background arrays are indexed independently of the font arrays; their lengths
			// and color order generally differ.
			for (int l = 0; l < backgroundTotalCollection.Count; l++)
			{
				sumByColorArrayResult.bgColorIndexArr[l] = backgroundTotalCollection[l].ColorIndex;
				sumByColorArrayResult.bgColorArr[l] = backgroundTotalCollection[l].Color;
				sumByColorArrayResult.bgSumArr[l] = backgroundTotalCollection[l].Sum.Value;
				sumByColorArrayResult.bgCountArr[l] = backgroundTotalCollection[l].Count.Value;
				sumByColorArrayResult.bgAvgArr[l] = backgroundTotalCollection[l].Avg.Value;
				sumByColorArrayResult.bgMaxArr[l] = backgroundTotalCollection[l].Max.Value;
				sumByColorArrayResult.bgMinArr[l] = backgroundTotalCollection[l].Min.Value;
			}
			return sumByColorArrayResult;
		}
	}
	/// <summary>
	/// Selection and address helpers. Each releases the intermediate COM objects it creates, and
	/// the returned Range belongs to the caller.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class sbcExcelUtils
	{
		/// <summary>
		/// Expands the selection to its data block, then intersects that block with the selection's
		/// entire columns. If the expansion of C5 returns A1:E20, the result is C1:C20.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel.Range GetSelectedDataColumn()
		{
			Microsoft.Office.Interop.Excel.Range range = null;
			Microsoft.Office.Interop.Excel.Range range2 = null;
			Microsoft.Office.Interop.Excel.Range range3 = null;
			Microsoft.Office.Interop.Excel.Range dataRange = null;
			try
			{
				range2 = adxRangeUtils.GetSelectionRange();
				range3 = range2.EntireColumn;
				dataRange = adxRangeUtils.AutoExpandRange_DataManager(range2);
				range = adxExcelUtils.Application.Intersect(dataRange, range3);
			}
			catch (Exception e)
			{
				AddinManager.Logger.AddException("GetSelectedDataColumn()", e);
			}
			finally
			{
				if (range2 != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(range2);
				}
				if (dataRange != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);
				}
				if (range3 != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(range3);
				}
			}
			// Intersect returns null when the ranges do not overlap. That case, and a logged
			// exception, fall back to the raw selection.
			if (range == null)
			{
				range = adxRangeUtils.GetSelectionRange();
			}
			return range;
		}

		/// <summary>
		/// The same expansion without the column limit. It falls back to the raw selection when the
		/// expansion throws or returns null.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel.Range GetSelectionRange()
		{
			Microsoft.Office.Interop.Excel.Range range = null;
			try
			{
				range = adxRangeUtils.GetSelectionRange();
				range = adxRangeUtils.AutoExpandRange_DataManager(range);
			}
			catch (Exception e)
			{
				AddinManager.Logger.AddException("GetSelectedDataColumn()", e);
			}
			if (range == null)
			{
				range = adxRangeUtils.GetSelectionRange();
			}
			return range;
		}

		internal static Microsoft.Office.Interop.Excel.Range RangeByAddress(string RangeAddress)
		{
			Microsoft.Office.Interop.Excel.Range range = null;
			// The A1 parser is used only when the application uses A1 references; otherwise the
			// address goes to the local-address parser.
			if (adxExcelUtils.Application.ReferenceStyle == XlReferenceStyle.xlA1)
			{
				range = adxRangeUtils.RangeByAddressA1(RangeAddress);
			}
			else
			{
				range = adxRangeUtils.GetRangeByAddressLocal(RangeAddress);
			}
			return range;
		}

		/// <summary>
		/// Acts only when the destination lies on a different sheet or workbook than activeSheet.
		/// The sheet is activated before Select because Excel selects ranges only on the active
		/// sheet. Failures are logged and written to debug output, not rethrown.
		/// </summary>
		internal static void ActivateRange(Microsoft.Office.Interop.Excel.Range destinationRange, _Worksheet activeSheet)
		{
			try
			{
				_Workbook workbook = activeSheet.Parent as _Workbook;
				_Worksheet worksheet = destinationRange.Worksheet;
				_Workbook workbook2 = worksheet.Parent as _Workbook;
				if (activeSheet != worksheet || workbook != workbook2)
				{
					if (worksheet != null)
					{
						worksheet.Activate();
						adxUtils.WriteLine("@@@ " + destinationRange.get_Address(), null);
						destinationRange.Select();
					}
					if (worksheet != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
					}
					if (workbook != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
					}
					if (workbook2 != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook2);
					}
				}
			}
			catch (Exception e)
			{
				AddinManager.Logger.AddException("ActivateRange()", e);
				adxUtils.WriteLine("@@@ ActivateRange: " + e.Message, null);
			}
		}

		/// <summary>
		/// Returns the local address of the selection's first cell, or an empty string when there
		/// is no selection. Both references are released before returning.
		/// </summary>
		internal static string GetFirstCellOfSelectionText()
		{
			Microsoft.Office.Interop.Excel.Range range = adxRangeUtils.GetSelectionRange();
			Microsoft.Office.Interop.Excel.Range firstCell = adxRangeUtils.GetFirstCell(range);
			try
			{
				range = adxRangeUtils.GetSelectionRange();
				if (range == null)
				{
					return string.Empty;
				}
				firstCell = adxRangeUtils.GetFirstCell(range);
				return adxRangeUtils.GetLocalAddress(firstCell);
			}
			finally
			{
				if (range != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
					range = null;
				}
				if (firstCell != null)
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(firstCell);
					firstCell = null;
				}
			}
		}

		/// <summary>
		/// Clips dataRange to the active sheet's used range. The result is null when they do not
		/// overlap, and the caller must release it.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel.Range IntersectWithUsedRange(Microsoft.Office.Interop.Excel.Range dataRange)
		{
			_Worksheet worksheet = adxExcelUtils.Application.ActiveSheet as _Worksheet;
			Microsoft.Office.Interop.Excel.Range usedRange = worksheet.UsedRange;
			Microsoft.Office.Interop.Excel.Range result = adxExcelUtils.Application.Intersect(dataRange, usedRange);
			if (usedRange != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
			}
			if (worksheet != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
			}
			return result;
		}

		internal static Microsoft.Office.Interop.Excel.Range GetSelectionUsedRange()
		{
			// Returns null when the selection is not a Range, such as a chart or shape, or when
			// UsedRange cannot be read.
			if (adxExcelUtils.Application.Selection is Microsoft.Office.Interop.Excel.Range range)
			{
				_Worksheet worksheet = range.Worksheet;
				Microsoft.Office.Interop.Excel.Range usedRange = null;
				Microsoft.Office.Interop.Excel.Range range2 = null;
				try
				{
					if (range == null)
					{
						return null;
					}
					try
					{
						usedRange = worksheet.UsedRange;
					}
					catch
					{
						return null;
					}
					// With a used range, the selection is clipped to it; otherwise the selection
					// itself becomes the result.
					if (usedRange != null)
					{
						range2 = adxExcelUtils.Application.Intersect(range, usedRange);
					}
					else
					{
						range2 = range;
					}
				}
				finally
				{
					if (range != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
					}
					if (usedRange != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
					}
					if (worksheet != null)
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
					}
				}
				return range2;
			}
			return null;
		}

		/// <summary>
		/// Parses RangeText according to the reference style and selects it. A parse failure is
		/// swallowed, and nothing is selected.
		/// </summary>
		internal static void Select(string RangeText)
		{
			Microsoft.Office.Interop.Excel.Range range = null;
			try
			{
				if (adxExcelUtils.Application.ReferenceStyle == XlReferenceStyle.xlA1)
				{
					range = adxRangeUtils.RangeByAddressA1(RangeText);
				}
				else
				{
					range = adxRangeUtils.GetRangeByAddressLocal(RangeText);
				}
			}
			catch
			{
				range = null;
			}
			if (range != null)
			{
				adxRangeUtils.SelectRange(range);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
			}
		}
	}
}
