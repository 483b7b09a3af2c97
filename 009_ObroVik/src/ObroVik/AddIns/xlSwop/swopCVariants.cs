/*
 * Holds per-color totals and turns them into display strings. ColorData keeps one color's Sum,
 * Count, Avg, Max and Min together with a TotalType selector, so ToString and CurentTotal return
 * only the selected total while the ...ToString methods format each figure on demand. ArrayResult
 * groups arrays of the same figures, with fc-prefixed arrays beside bg-prefixed ones, and reads
 * single entries back as strings by index. In the second namespace, ProgressBarInetrfaceAdapter
 * lets code written against IProgressControl drive a DevExpress progress bar, RadioButtonsEnum
 * maps key values onto a set of CheckEdit editors, and a second ArrayResult with the same layout
 * is declared.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using System.Windows;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.xlSumByColor;

using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace ObroVik.AddIns.xlSwop
{

	/// <summary>
	/// Value type carrying one color's five totals; a copy is independent, so changing totalType on
	/// a copy leaves the original as it was.
	/// </summary>
	struct ColorData: IFormattable
	{

	  public ColorType colorType;
	  /// <summary>
	  /// Selects which of the five totals ToString and CurentTotal return.
	  /// </summary>
	  public TotalType totalType;
		
	  public string StrColor;				
	  public int Color;
	  public int ColorIndex;
	  public double Sum;
	  public double Count;
	  public double Avg;
	  public double Max;
	  public double Min;

	  public ColorData(ColorType colorType, TotalType totalType, int Color, int ColorIndex, double Sum, double Count, double Avg, double Max, double Min)
	  {

	    this.colorType    = colorType;
	    this.totalType    = totalType;
	    // Joins the color as decimal and hexadecimal with its index: for Color 255 and ColorIndex
	    // 3 it reads "BackgroundColor 255, FF, 3". The prefix is the same for every instance,
	    // whatever colorType holds.
	    this.StrColor     = "BackgroundColor " + Color.ToString() + ", " + Color.ToString("X") + ", " + ColorIndex.ToString(); 
	    this.Color        = Color;
	    this.ColorIndex   = ColorIndex;
	    this.Sum          = Sum;
	    this.Count        = Count;
	    this.Avg          = Avg;
	    this.Max          = Max;
	    this.Min          = Min;

	  }


	  // ToString-функции позволяют подменить вывод табличного значения в ячейке на вычисленный итог соответствующего типа
	  public static string FormatIndent(double value) { 
	    // Для ToString, вывод с отступом справа
			System.Globalization.NumberFormatInfo clonedFormat = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
			// #,0.## groups thousands with the current culture's separators, keeps at least one
			// integer digit and at most two decimals, then three spaces are appended; in an en-US
			// culture 1234.567 becomes "1,234.57   " and 0 becomes "0   ".
			return value.ToString("#,0.##", clonedFormat) + "   "; 
	  }
	  
	  public static string FormatZero(double value) { 
			System.Globalization.NumberFormatInfo clonedFormat = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
			// Same pattern without the trailing spaces, so zero still prints as "0".
			return value.ToString("#,0.##", clonedFormat); 
	  }
	  
	  public static string Format(double value) { 
			System.Globalization.NumberFormatInfo clonedFormat = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
			// With #,#.## no integer digit is required: 0 formats as an empty string and 0.5 as
			// ".5", unlike FormatZero.
			return value.ToString("#,#.##", clonedFormat); 
	  }

	  public override string ToString()
	  {
	    // Only this overload follows totalType; an unrecognised value falls back to Sum, matching
	    // CurentTotal.
	    switch (totalType) {
	    case TotalType.Sum:   return FormatIndent(Sum  ); 
	    case TotalType.Count: return FormatIndent(Count); 
	    case TotalType.Avg:   return FormatIndent(Avg  ); 
	    case TotalType.Max:   return FormatIndent(Max  ); 
	    case TotalType.Min:   return FormatIndent(Min  ); 
	    default:              return FormatIndent(Sum  );
	    }
	  }

	  /// <summary>
	  /// Each of these formats its own figure through Format regardless of totalType, so a zero
	  /// total yields an empty string.
	  /// </summary>
	  public string SumToString()   { return Format(Sum);   }
	  public string CountToString() { return Format(Count); }
	  public string AvgToString()   { return Format(Avg);   }
	  public string MaxToString()   { return Format(Max);   }
	  public string MinToString()   { return Format(Min);   }

	  public string ToString(string format)
	  {
	    return this.ToString(format, System.Globalization.CultureInfo.CurrentCulture); 
	  }
	  /// <summary>
	  /// Whatever format string or provider is passed, the result equals ToString(), so composite
	  /// formatting such as {0:N2} still prints the selected total with its trailing spaces.
	  /// </summary>
	  public string ToString(string format, IFormatProvider provider)
	  {
	    return this.ToString();
	  }

	  /// <summary>
	  /// Возвращает вычисленный итог соответствующего типа.
	  /// </summary>
	  public double CurentTotal()
	  {
	    // Same selection as ToString, but returned as the raw double; unknown values also fall
	    // back to Sum.
	    switch (totalType) {
	    case TotalType.Sum:   return Sum;
	    case TotalType.Count: return Count;
	    case TotalType.Avg:   return Avg;
	    case TotalType.Max:   return Max;
	    case TotalType.Min:   return Min;
	    default:              return Sum;
	    }
	  }

	} // end of struct 


	/// <summary>
	/// Sixteen public arrays, eight prefixed fc and eight prefixed bg, each holding one kind of
	/// value per entry: string, color, color index, sum, count, average, maximum, minimum.
	/// </summary>
	[ComVisible(false)]
	public struct ArrayResult
	{

		public string[] fcStrColorArr;
		public int    [] fcColorArr;
		public int    [] fcColorIndexArr;
		public double [] fcSumArr;
		public double [] fcCountArr;
		public double [] fcAvgArr;
		public double [] fcMaxArr;
		public double [] fcMinArr;

		public string[] bgStrColorArr;
		public int    [] bgColorArr;
		public int    [] bgColorIndexArr;
		public double [] bgSumArr;
		public double [] bgCountArr;
		public double [] bgAvgArr;
		public double [] bgMaxArr;
		public double [] bgMinArr;

		/// <summary>
		/// Every array starts with length zero, so the ...AsString methods throw
		/// IndexOutOfRangeException until larger arrays are assigned; a default-constructed
		/// ArrayResult instead has all arrays null.
		/// </summary>
		public ArrayResult(int dim)
		{
		  this.fcStrColorArr   = new string[0];
		  this.fcColorArr      = new int   [0];
		  this.fcColorIndexArr = new int   [0];
		  this.fcSumArr        = new double[0];
		  this.fcCountArr      = new double[0];
		  this.fcAvgArr        = new double[0];
		  this.fcMaxArr        = new double[0];
		  this.fcMinArr        = new double[0];

		  this.bgStrColorArr   = new string[0];
		  this.bgColorArr      = new int   [0];
		  this.bgColorIndexArr = new int   [0];
		  this.bgSumArr        = new double[0];
		  this.bgCountArr      = new double[0];
		  this.bgAvgArr        = new double[0];
		  this.bgMaxArr        = new double[0];
		  this.bgMinArr        = new double[0];
		}



		/// <summary>
		/// Plain double.ToString in the current culture, without the grouping that ColorData.Format
		/// applies; an out-of-range Index throws IndexOutOfRangeException.
		/// </summary>
		public string bgSumAsString(int Index)
		{
			return bgSumArr[Index].ToString();
		}
		public string bgCountAsString(int Index)
		{
			return bgCountArr[Index].ToString();
		}
		public string bgAvgAsString(int Index)
		{
			return bgAvgArr[Index].ToString();
		}
		public string bgMaxAsString(int Index)
		{
			return bgMaxArr[Index].ToString();
		}
		public string bgMinAsString(int Index)
		{
			return bgMinArr[Index].ToString();
		}

		public string fcSumAsString(int Index)
		{
			return fcSumArr[Index].ToString();
		}
		public string fcCountAsString(int Index)
		{
			return fcCountArr[Index].ToString();
		}
		public string fcAvgAsString(int Index)
		{
			return fcAvgArr[Index].ToString();
		}
		public string fcMaxAsString(int Index)
		{
			return fcMaxArr[Index].ToString();
		}
		public string fcMinAsString(int Index)
		{
			return fcMinArr[Index].ToString();
		}


	} // end of struct ArrayResult


}// namespace ObroVik.AddIns.xlSwop

namespace ObroVik.AddIns.xlSumByColor
{


  /// <summary>
  /// Wraps one ProgressBarControl: Minimum, Maximum and Step are kept on its Properties object,
  /// while Position lives on the control itself.
  /// </summary>
  internal class ProgressBarInetrfaceAdapter : IProgressControl
  {
    private ProgressBarControl progressBar;
      
    public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar)
    {
      progressBar = AProgressBar;
    }

    public int Minimum 
    {
      get
      { 
        return this.progressBar.Properties.Minimum;
      } 
      set
      {
        this.progressBar.Properties.Minimum = value;
      }
    }
          
    public int Maximum 
    {
      get
      { 
        return this.progressBar.Properties.Maximum;
      } 
      set
      {
        this.progressBar.Properties.Maximum = value;
      }
    }
      
    public int Position
    {
      get
      { 
        return this.progressBar.Position;
      } 
      set
      {
        this.progressBar.Position = value;
      }
    }
      
    public int Step 
    {
      get
      { 
        return this.progressBar.Properties.Step;
      } 
      set
      {
        this.progressBar.Properties.Step = value;
      }
    }
      
    /// <summary>
    /// Moves the bar by Step through the control's own PerformStep.
    /// </summary>
    public void PerformStep()
    {
      this.progressBar.PerformStep();
    }

	}

  /// <summary>
  /// Maps each TKey value to a CheckEdit so that a group of editors is read and written as a single
  /// value.
  /// </summary>
  internal class RadioButtonsEnum<TKey, TValue> where TKey : struct where TValue : CheckEdit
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
        // If no editor is checked, the result is default(TKey), which for an enum is the value 0
        // whether or not a member is defined for it.
        TKey result = new TKey();
        // Scans in dictionary enumeration order and stops at the first checked editor, so when
        // several are checked the result depends on that order.
        foreach (var i in dictionary)
        {			
          TValue temp = i.Value;
          if (temp.Checked)
          {
            result = i.Key;
            break;
          }
        }
        return result;
      }
      set
      {
        // A key that was never added throws KeyNotFoundException; only the chosen editor is set
        // here, and no other editor is unchecked by this code.
        TValue temp = dictionary[value];
        temp.Checked = true;
      }
    }

    public void Add(TKey key, TValue value)
    {
      // Indexer assignment means adding an existing key replaces its editor instead of throwing.
      dictionary[key] = value;
    }
  } 


	/// <summary>
	/// Same fields and members as xlSwop.ArrayResult, but a distinct type, so values of the two
	/// cannot be assigned to each other.
	/// </summary>
	[ComVisible(false)]
	public struct ArrayResult
	{

		public string[] fcStrColorArr;
		public int    [] fcColorArr;
		public int    [] fcColorIndexArr;
		public double [] fcSumArr;
		public double [] fcCountArr;
		public double [] fcAvgArr;
		public double [] fcMaxArr;
		public double [] fcMinArr;

		public string[] bgStrColorArr;
		public int    [] bgColorArr;
		public int    [] bgColorIndexArr;
		public double [] bgSumArr;
		public double [] bgCountArr;
		public double [] bgAvgArr;
		public double [] bgMaxArr;
		public double [] bgMinArr;

		/// <summary>
		/// Same zero-length start as the xlSwop version.
		/// </summary>
		public ArrayResult(int dim)
		{
		  this.fcStrColorArr   = new string[0];
		  this.fcColorArr      = new int   [0];
		  this.fcColorIndexArr = new int   [0];
		  this.fcSumArr        = new double[0];
		  this.fcCountArr      = new double[0];
		  this.fcAvgArr        = new double[0];
		  this.fcMaxArr        = new double[0];
		  this.fcMinArr        = new double[0];

		  this.bgStrColorArr   = new string[0];
		  this.bgColorArr      = new int   [0];
		  this.bgColorIndexArr = new int   [0];
		  this.bgSumArr        = new double[0];
		  this.bgCountArr      = new double[0];
		  this.bgAvgArr        = new double[0];
		  this.bgMaxArr        = new double[0];
		  this.bgMinArr        = new double[0];
		}



		public string bgSumAsString(int Index)
		{
			return bgSumArr[Index].ToString();
		}
		public string bgCountAsString(int Index)
		{
			return bgCountArr[Index].ToString();
		}
		public string bgAvgAsString(int Index)
		{
			return bgAvgArr[Index].ToString();
		}
		public string bgMaxAsString(int Index)
		{
			return bgMaxArr[Index].ToString();
		}
		public string bgMinAsString(int Index)
		{
			return bgMinArr[Index].ToString();
		}

		public string fcSumAsString(int Index)
		{
			return fcSumArr[Index].ToString();
		}
		public string fcCountAsString(int Index)
		{
			return fcCountArr[Index].ToString();
		}
		public string fcAvgAsString(int Index)
		{
			return fcAvgArr[Index].ToString();
		}
		public string fcMaxAsString(int Index)
		{
			return fcMaxArr[Index].ToString();
		}
		public string fcMinAsString(int Index)
		{
			return fcMinArr[Index].ToString();
		}


	} // end of struct ArrayResult


}// namespace ObroVik.AddIns.xlSumByColor
