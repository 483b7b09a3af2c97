/*
 * Supports a date and time calculator working against Excel. It colours parts of a RichTextBox
 * formula preview, reads and converts cell values, evaluates formulas and compares addresses. Cell
 * values go through ValueByRange, which turns Excel dates, serial numbers or integers into display
 * strings and sets the shared CalcData.DateFormat as a side effect. Formula text is built as
 * strings and evaluated through adxExcelUtils.Evaluate, with integer error codes mapped back to
 * Excel error texts. The string "#VALUE!" marks unreadable input across these methods, and each
 * method that obtains an Excel COM object releases it in a finally block.
 */
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlDateTimeCalculator.Localization;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Font = System.Drawing.Font;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
  [ComVisible(false)]
  public static class Tools
  {
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    internal static extern IntPtr GetFocus();
    /// <summary>
    /// Colours each '#' and the six characters after it with the error colour. This span matches a
    /// seven-character token such as "#VALUE!".
    /// </summary>
    private static void setError(RichTextBox rtb)
    {
      string searchWord = "#";
      int startIndex = 0;
      string text = rtb.Text;

      // '#' has no special meaning in a regular expression, so this is a plain count of '#'
      // characters. That count sets how many searches the loop makes.
      int totalCount = Regex.Matches(rtb.Text, searchWord).Count;
      if (totalCount < 1) return;
      for (int i = 0; i < totalCount; i++)
      {
        int index = text.IndexOf(searchWord, startIndex);
        startIndex = index;
        if (index >= 0)
        {          
          rtb.Select(index, 7);
          rtb.SelectionFont = new Font(rtb.SelectionFont, FontStyle.Regular);
          rtb.SelectionColor = Consts.ErrorTextColor;

          rtb.DeselectAll();
          // The next search begins at the token's last character, index + 6, so "#VALUE!" found at
          // 0 resumes the search at 6.
          startIndex += 6;
        }
      }
    }

    /// <summary>
    /// Colours from the character after the first newline through the first ')' inclusive. For
    /// "x\n=NOW()" startPos is 1 and endPos is 7, so Select(2, 6) covers "=NOW()". With no newline,
    /// startPos is -1 and the span starts at 0.
    /// </summary>
    private static void setFunc(RichTextBox rtb)
    {
      int endPos = rtb.Text.IndexOf(")", 0);
      if(endPos < 0)
      {
        return;
      }
      int startPos = rtb.Text.IndexOf("\n");
      rtb.Select(startPos + 1, endPos - startPos);
      rtb.SelectionFont = new Font(rtb.SelectionFont, FontStyle.Regular);
      rtb.SelectionColor = Consts.FuncTextColor;
      rtb.DeselectAll();
    }

    /// <summary>
    /// Finds func at or after startindex and measures it up to the last ')' before the next " + ".
    /// For "=YEAR(A1) + 3 + " with "YEAR(", the match is at 1 and the separator at 9. "YEAR(A1)"
    /// has its last ')' at 7, giving Param(1, 8). A separator must follow the match, which
    /// setParamFunc ensures by appending one.
    /// </summary>
    private static Param startLenFunc(String text, String func, int startindex)
    {      
      int index = text.IndexOf(func, startindex);
      // The empty Param has isProcessing false, which makes processingFunc stop.
      if (index == -1) { return new Param(); }
      int endposPlus = text.IndexOf(" + ", index);
      int len = text.Substring(index, endposPlus - index).LastIndexOf(")");
      return new Param(index, len + 1);
    }
    /// <summary>
    /// Counts non-overlapping matches by jumping past each one, so "aaa" holds "aa" once.
    /// </summary>
    private static int countStringOccurrences(string text, string pattern)
    {
      int count = 0;
      int i = 0;
      while ((i = text.IndexOf(pattern, i)) != -1)
      {
        i += pattern.Length;
        count++;
      }
      return count;
    }
    private static void processingFunc(RichTextBox rtb,string text,string func)
    {
      Param p = new Param();
      // The leading '=' is dropped, so a name nested in a larger expression is found too, such as
      // "YEAR(" in "=1+YEAR(A1)".
      int count = countStringOccurrences(text, func.Substring(1));
      if (count < 1) { return; }
      int startindex = 0;
      for (int i = 0; i < count; i++)
      {
        p = startLenFunc(text, func.Substring(1), startindex);
        if (!p.isProcessing) { return; }
        rtb.Select(p.Position, p.Len);
        rtb.SelectionFont = new Font(rtb.SelectionFont, FontStyle.Regular);
        rtb.SelectionColor = Consts.FuncTextColor;
        rtb.DeselectAll();
        // The next search starts just after the coloured span, so repeated uses of the same
        // function are coloured in order.
        startindex = p.Position + p.Len;
      }
    }
    private static void setParamFunc(RichTextBox rtb)
    {
      // The trailing " + " gives the last function term a separator to end at. Positions stay
      // valid for rtb because the text is only extended at its end.
      string text = rtb.Text + " + ";
      processingFunc(rtb, text, "=YEAR(");
      processingFunc(rtb, text, "=MONTH(");
      processingFunc(rtb, text, "=DAY(");
      processingFunc(rtb, text, "=HOUR(");
      processingFunc(rtb, text, "=MINUTE(");
      processingFunc(rtb, text, "=SECOND(");
    }

    /// <summary>
    /// Only the first line is recoloured; later lines keep their colours.
    /// </summary>
    public static void SetBlack(RichTextBox rtb)
    {
      int len = rtb.Lines[0].Length;
      rtb.Select(0, len);
      rtb.SelectionColor = Consts.BlackTextColor;
      rtb.DeselectAll();
    }
    public static void SetRed(RichTextBox rtb)
    {
      int len = rtb.Lines[0].Length;
      rtb.Select(0, len);
      rtb.SelectionColor = Consts.ErrorTextColor;
      rtb.DeselectAll();
    }
    public static void SetErrorText(RichTextBox rtb)
    {
      setError(rtb);
    }
    /// <summary>
    /// The two flags choose independently whether the span after the first newline and the
    /// YEAR/MONTH/DAY/HOUR/MINUTE/SECOND terms are coloured.
    /// </summary>
    public static void SetFuncText(RichTextBox rtb, bool isStartFunc, bool isParamFunc)
    {
      if (isStartFunc) setFunc(rtb);
      if (isParamFunc) setParamFunc(rtb);
    }

    /// <summary>
    /// Returns true as soon as rngAdr resolves to a range, even if a later step throws and the
    /// exception is swallowed. A multi-cell range is reduced to its first cell. That cell's local
    /// address goes to newadr, and its value, read by ValueByRange, goes to rngVal.
    /// </summary>
    public static bool IsRange(SelectRangeControllerItem item, string rngAdr, out string rngVal, out string newadr)
    {
      bool isRange = false;
      Range range = null, Cellrange = null;
      rngVal = string.Empty;
      newadr = string.Empty;
      try
      {
        range = adxRangeUtils.GetRangeByAddressLocal(rngAdr);
        if (range == null) return isRange;
        isRange = true;
        if (adxRangeUtils.RowsCount(range) > 1 || adxRangeUtils.ColumnsCount(range) > 1)
        {
          Cellrange = adxRangeUtils.GetFirstCell(range);
          newadr = adxRangeUtils.GetLocalAddress(Cellrange, true);
        }
        else
        {
          newadr = rngAdr;
        }
        rngVal = ValueByRange(item, newadr);
      }
      catch (Exception)
      {
      }
      finally
      {
        if (range != null) Marshal.ReleaseComObject(range);
        range = null;
        if (Cellrange != null) Marshal.ReleaseComObject(Cellrange);
        Cellrange = null;
      }
      return isRange;
    }
    /// <summary>
    /// Text of Excel serial 0 in the short date format, returned for empty input by the conversion
    /// methods below.
    /// </summary>
    public static string excelMinLocalDate
    {
      get { return EvaluateText("0", Consts.ShortDateFormat); }
    }    
    public static string excelMinLocalDateLong
    {
      get { return EvaluateText("0", "m/d/yyyy h:mm:ss AM/PM"); }
    }


    /// <summary>
    /// The first parse leaves the date at DateTime.MinValue's date when the string has no date
    /// part. The second parse, without NoCurrentDateDefault, fills in the current date. So "10:30"
    /// passes both checks, while a string with a date part fails the first.
    /// </summary>
    public static bool IsOnlyTime(String dateString)
    {
      DateTime dt;
      DateTime dtTime;
      System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
      if (DateTime.TryParse(dateString, culture, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out dt))
        if (dt.Date == DateTime.MinValue.Date)
          if (DateTime.TryParse(dateString, culture, System.Globalization.DateTimeStyles.None, out dtTime))
            if (dtTime.Date != DateTime.MinValue.Date)
              return true;
      return false;
    }

    public static string LocalDateToSystem(string date, bool trimTime)
    {
      // The minimum date text and "#VALUE!" pass through unchanged, and empty input becomes the
      // minimum date text.
      if (date == excelMinLocalDate) return date;
      if (date == "#VALUE!") return date;
      DateTime tmpDte = DateTime.MinValue;
      if (string.IsNullOrEmpty(date)) return excelMinLocalDate;
      tmpDte = Convert.ToDateTime(date, Consts.ExcelCulture);

      // Fields are written month/day/year without zero padding, so 14:07:09 becomes "14:7:9". With
      // trimTime, only the part before the first space is returned.
      string result = string.Format("{0}/{1}/{2} {3}:{4}:{5}", 
        tmpDte.Month, tmpDte.Day, tmpDte.Year, tmpDte.Hour, tmpDte.Minute, tmpDte.Second);
      if (!trimTime) return result;
      return result.Substring(0, result.IndexOf(" "));
    }

    public static string LocalDateToExcelDate(string date, bool trimTime = true)
    {
      if (date == Tools.excelMinLocalDate) return date;
      if (date == "#VALUE!") return date;
      DateTime tmpDte = DateTime.MinValue;
      if (string.IsNullOrEmpty(date)) return Tools.excelMinLocalDate;
      string result = string.Empty;
      try
      {
        if (trimTime)
          result = date;
        else
          result = date;
      }
      catch (Exception)
      {
        tmpDte = Convert.ToDateTime(date, Consts.ExcelCulture);

        result = string.Format("{0}/{1}/{2} {3}:{4}:{5}",
          tmpDte.Month, tmpDte.Day, tmpDte.Year, tmpDte.Hour, tmpDte.Minute, tmpDte.Second);
      }
      // Cuts at the first space, so a date followed by a time keeps only the date. Text with no
      // space, or with a space only at position 0, is returned whole.
      if (trimTime && result.IndexOf(" ") > 0)
      {
        return result.Substring(0, result.IndexOf(" "));
      }
      return result;
     }

    public static string EvaluateText(string val, string format)
    {
      // Commas in val become dots so decimals reach TEXT in invariant form, and the format is
      // lower-cased. Substring(1) removes the leading '='. For val "0,5" the evaluated text is
      // TEXT(0.5,"<format>").
      object tmpResult = adxExcelUtils.Evaluate(string.Format("=TEXT({0},\"{1}\")", val.Replace(",", "."), format.ToLower()).Substring(1));
      if (tmpResult != null) return tmpResult.ToString(); else return string.Empty;
    }
    public static bool IsInt(string val)
    {
      if(string.IsNullOrEmpty(val)) return false;
      int tmpInt = -1;
      // Only non-negative integers pass; "-1" and "abc" both give false.
      if (int.TryParse(val, out tmpInt))
      {
        if (tmpInt < 0)
        return false;
        return true;
      }
      else 
        return false;
    }
    public static bool IsInt(string val, string tag)
    {
      if (string.IsNullOrEmpty(val)) return false;
      int tmpInt = -1;
      if (int.TryParse(val, out tmpInt))
      {
        if (tmpInt < 0)
          return false;
        // Upper limits depend on the tag: "2" allows 10000, "3" allows 32766, "4" allows 100000,
        // "5" allows 1000000, and any other tag allows 10000000. For example, "40000" with tag "3"
        // is rejected.
        switch (tag)
        {
          case "2":
            if (tmpInt > 10000)
              return false;
            break;
          case "3":
            if ((tmpInt > 32766))
              return false;
            break;
          case "4":
            if ((tmpInt > 100000))
              return false;
            break;
          case "5":
            if ((tmpInt > 1000000))
              return false;
            break;
          default:
            if ((tmpInt > 10000000))
              return false;
            break;
        }
        return true;
      }
      else
        return false;
    }

    public static bool IsDate(string text)
    {
      if(string.IsNullOrEmpty(text)) return false;
      DateTime tmpDte = DateTime.MinValue;
      bool result = true;
      try
      {
        // Text that cannot be parsed under ExcelCulture lands in the catch and yields false. Dates
        // outside ExcelMinDate to ExcelMaxDate also yield false.
        tmpDte = Convert.ToDateTime(text, Consts.ExcelCulture);
        if (tmpDte < Consts.ExcelMinDate || tmpDte > Consts.ExcelMaxDate) return false;
      }
      catch
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Same as the three-argument overload but discards the raw cell value.
    /// </summary>
    public static string ValueByRange(SelectRangeControllerItem item, string adress)
    {
      object v = null;
      return ValueByRange(item, adress, ref v);
    }
    /// <summary>
    /// Uses the item's own range when it has one; otherwise adress is resolved. With AllowDates the
    /// cell becomes a date or time string; otherwise it becomes an integer string. Any exception
    /// yields "#VALUE!".
    /// </summary>
    public static string ValueByRange(SelectRangeControllerItem item, string adress, ref object cellValue)
    {
      string result = string.Empty;
      Range range = null;
      object val = null;
      try
      {        
        range = item.GetRange();
        if (range == null)
        {
          range = adxRangeUtils.GetRangeByAddressLocal(adress);
        }
        if (range == null)
        {
          return "#VALUE!";
        }
        // An empty cell returns "0" before cellValue is assigned, so the caller's cellValue keeps
        // what it held.
        if (range.get_Value(Type.Missing) == null)
        {
          return "0";
        }
        string tmpResult = string.Empty;
        cellValue = CellValue.GetValue(range);
        val = range.Value2;

        if (item.ValidateOptions.AllowDates)
        {
          DateTime dt = DateTime.MinValue;
          if (cellValue is DateTime)
          {
            dt = Convert.ToDateTime(cellValue);
            // Value2 holds the serial number behind the DateTime. In the 1904 system, serial 0 is
            // shifted by Date1904DaysCount. In the 1900 system, serials 0 and 1 are replaced by
            // StartDate and the day after it.
            if (Consts.Is1904DateSystem)
              if (Convert.ToInt32(val) == 0)
                dt = dt.AddDays(Consts.Date1904DaysCount);
            if (!Consts.Is1904DateSystem)
            {
              if (Convert.ToInt32(val) == 0) dt = Consts.StartDate;
              if (Convert.ToInt32(val) == 1) dt = Consts.StartDate.AddDays(1);

            }
            // A decimal point in the invariant text of Value2 means a time part is present, so the
            // long format is chosen. This sets the shared CalcData.DateFormat.
            CalcData.DateFormat = Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture).IndexOf(".") == -1 ? Consts.ShortDateFormat : Consts.LongDateFormat;
          }
          if (cellValue is int)
          {
            dt = Consts.StartDate;
            // An integer cell is taken as a serial day count added to StartDate.
            dt = dt.AddDays(Convert.ToDouble(cellValue));
            if (Consts.Is1904DateSystem)
              dt = dt.AddDays(Consts.Date1904DaysCount);
            CalcData.DateFormat = Consts.ShortDateFormat;
          }
          bool isTimeOnly = false;
          if (cellValue is double)
          {
            dt = Consts.StartDate;
            string tmpStr = Convert.ToString(cellValue, System.Globalization.CultureInfo.InvariantCulture);
            double cnt1 = 0;
            double cnt2 = 0;
            if (tmpStr.Contains("."))
            {
              cnt1 = Convert.ToInt32(tmpStr.Substring(0, tmpStr.IndexOf(".")));
              // The fractional digits become seconds: "2.5" gives 2 days and 86400 * 0.5 = 43200
              // seconds.
              cnt2 = Convert.ToInt32(86400 * Convert.ToDouble(tmpStr.Substring(tmpStr.IndexOf(".")), System.Globalization.CultureInfo.InvariantCulture));
              CalcData.DateFormat = Consts.LongDateFormat;
            }
            else
            {
              cnt1 = Convert.ToDouble(tmpStr);
              CalcData.DateFormat = Consts.ShortDateFormat;
            }
            // An integer part of 0 marks a time-only value, which is formatted with the long time
            // format below.
            isTimeOnly = cnt1 == 0.0;
            // Serials above 60 add one day fewer, so 61 adds 60 days to StartDate, just as 60
            // does.
            if (cnt1 > 60) cnt1--;
            dt = dt.AddDays(cnt1);
            dt = dt.AddSeconds(cnt2);
            if (Consts.Is1904DateSystem)
              dt = dt.AddDays(Consts.Date1904DaysCount);
          }

          // dt is still DateTime.MinValue when cellValue matched none of the DateTime, int or
          // double branches, which produces "#VALUE!".
          if (isTimeOnly)
            tmpResult = dt == DateTime.MinValue ? "#VALUE!" : dt.ToString(Consts.LongTimeFormat, Consts.ExcelCulture);
          else
          {
            tmpResult = dt == DateTime.MinValue ? "#VALUE!" : dt.ToString(CalcData.DateFormat, Consts.ExcelCulture);
          }
        }
        else
        {
          int tmpVal = -1;
          bool isOK = false;
          // Without AllowDates, three kinds of value are accepted: ints, doubles rounded by
          // Convert.ToInt32 (2.5 gives 2, 3.5 gives 4), and strings that parse as int. Anything
          // else gives "#VALUE!".
          if (cellValue is int)
          {
            tmpVal = Convert.ToInt32(cellValue);
            isOK = true;
          }
          else
          if (cellValue is double)
          {
            tmpVal = Convert.ToInt32(cellValue);
            isOK = true;
          }
          else if (cellValue is string)
          {
            int tmpInt = 0;
            if (int.TryParse(cellValue.ToString(), out tmpInt))
            {
              tmpVal = Convert.ToInt32(cellValue);
              isOK = true;
            }
          }
          tmpResult = isOK ? tmpVal.ToString() : "#VALUE!";
        }
        result = tmpResult;
      }
      catch
      {
        result = "#VALUE!";
      }
      finally
      {
        // The range is released here whether it came from the item or from the address.
        if (range != null) Marshal.ReleaseComObject(range);
        range = null;
      }
      return result;
    }
 
    public static bool IsIncorrect(CellData cd)
    {
      // A "#VALUE!" coming from a range reference is not counted as incorrect; only typed input
      // is.
      if (cd.Value == "#VALUE!" && !cd.IsRange)
        return true;
      return false;
    }
    public static bool IsFunction(string func)
    {
      // Only these two exact strings count, so "=now()" or text with extra spaces does not match.
      if (func == "=NOW()") return true;
      if (func == "=TODAY()") return true;
      return false;
    }
    /// <summary>
    /// Splits a function's argument text on commas outside nested parentheses and quoted text.
    /// The pieces are returned untrimmed; text with no such comma comes back as one piece.
    /// </summary>
    internal static string[] SplitTopLevelArgs(string text)
    {
      List<string> parts = new List<string>();
      int depth = 0;
      bool quoted = false;
      int start = 0;
      for (int i = 0; i < text.Length; i++)
      {
        char c = text[i];
        // A doubled quote inside quoted text toggles twice and leaves the state unchanged. For
        // A1,IF(B1>0,1,2),"x,y" the result is three pieces.
        if (c == '"') quoted = !quoted;
        else if (!quoted && c == '(') depth++;
        else if (!quoted && c == ')') depth--;
        else if (!quoted && depth == 0 && c == ',')
        {
          parts.Add(text.Substring(start, i - start));
          start = i + 1;
        }
      }
      parts.Add(text.Substring(start));
      return parts.ToArray();
    }
    public static bool IsParamFunction(string func)
    {
      bool result = func.Contains(")") && func.Contains("(");
      if (!result) return false;
      // Parentheses are balanced by count only, not by order. One of the six names must then
      // appear with its leading '='. So "=YEAR(A1)" passes, while "=YEAR(A1" and "=1+YEAR(A1)" do
      // not.
      int cntStart = countStringOccurrences(func, "(");
      int cntEnd = countStringOccurrences(func, ")");
      if (cntStart != cntEnd) return false;
      if ((func.Contains("=YEAR(")) && result) return true;
      if ((func.Contains("=MONTH(")) && result) return true;
      if ((func.Contains("=DAY(")) && result) return true;
      if ((func.Contains("=HOUR(")) && result) return true;
      if ((func.Contains("=MINUTE(")) && result) return true;
      if ((func.Contains("=SECOND(")) && result) return true;
      return false;
    }
    public static bool IsResultHaveFunction(string func)
    {
      bool result = func.Contains(")") && func.Contains("(");
      if (!result) return false;
      // Unlike IsParamFunction, no '=' is needed and balance is not checked. The match is a
      // substring, so "=TODAY()" also returns true through "DAY(".
      if ((func.Contains("YEAR(")) && result) return true;
      if ((func.Contains("MONTH(")) && result) return true;
      if ((func.Contains("DAY(")) && result) return true;
      if ((func.Contains("HOUR(")) && result) return true;
      if ((func.Contains("MINUTE(")) && result) return true;
      if ((func.Contains("SECOND(")) && result) return true;
      return false;
    }
    public static bool IsRange(string adres, out string fullAddr)
    {
      bool result = false;
      fullAddr = string.Empty;
      Range range = null;
      try
      {
        // The address is upper-cased before lookup, and fullAddr receives the resolved range's
        // local address.
        range = adxRangeUtils.GetRangeByAddressLocal(adres.ToUpper());
        if (range != null)
        {
          result = true;
          fullAddr = adxRangeUtils.GetLocalAddress(range, true);
        }
      }
      catch (Exception)
      {
        result = false;
      }
      finally
      {
        if (range != null) Marshal.ReleaseComObject(range);
        range = null;
      }
      return result;
    }

    /// <summary>
    /// Orders two date expressions by evaluating EDATE(x,0) on each to get serial numbers, then
    /// swaps date1 and date2 when the first is later. With formula set, the comparison uses d1 and
    /// d2, but the swap still applies to date1 and date2. Non-numeric results or exceptions leave
    /// both unchanged.
    /// </summary>
    public static void RevertData(ref string date1, ref string date2, 
      string d1 = "",string d2 = "", bool formula = false)
    {
      try
      {
        string dt1 = date1;
        string dt2 = date2;

        if (formula)
        {
          dt1 = d1;
          dt2 = d2;
        }
        object tmpDRes1 = adxExcelUtils.Evaluate("EDATE(" + dt1 + ",0)");
        object tmpDRes2 = adxExcelUtils.Evaluate("EDATE(" + dt2 + ",0)");
        if (!(tmpDRes1 is double) || !(tmpDRes2 is double)) return;
        double d1Val = Convert.ToDouble(tmpDRes1);
        double d2Val = Convert.ToDouble(tmpDRes2);
        if (d1Val > d2Val)
        {
          string u = date1;
          date1 = date2;
          date2 = u;
        }
      }
      catch (Exception)
      {
        return;
      }
    }

    public static int IntValueFromCellData(CellData data)
    {
      int res = 0;
      // A YEAR/MONTH/DAY/HOUR/MINUTE/SECOND formula is evaluated without its '='. Its number is
      // returned directly unless the result is "#VALUE!".
      if (Tools.IsParamFunction(data.Value))
      {
        string func = Evaluate(data.Value.Substring(1));
        if (func != "#VALUE!")
          return Convert.ToInt32(func);
      }
      // A typed "#VALUE!" counts as incorrect and falls through to 0, and a range's "#VALUE!" also
      // gives 0. Typed negative numbers are clamped to 0.
      if (!Tools.IsIncorrect(data))
      {
        if (data.IsRange)
        {
          if (data.Value == "#VALUE!")
            res = 0;
          else
            res = Convert.ToInt32(data.Value);
        }
        else
        {
          if (Convert.ToInt32(data.Value) > 0)
            res = Convert.ToInt32(data.Value);
          else
            res = 0;
        }
      }
      return res;
    }

    public static string GetNumberFormatFromRange(string adress)
    {
      Range range = null;
      try
      {
        range = adxRangeUtils.GetRangeByAddressLocal(adress);
        if (range == null) return string.Empty;
        string result = range.NumberFormatLocal.ToString();
        // When Excel's culture is en-US, the local format is already in en-US form; otherwise it
        // is converted. Any failure returns an empty string.
        if (adxExcelUtils.EnUsCulture.LCID== Consts.ExcelCulture.LCID) return result;
        return International.ConvertLocalToEnUS(result);
      }
      catch (Exception)
      {
      }
      finally
      {
        if (range != null) Marshal.ReleaseComObject(range);
        range = null;
      }
      return string.Empty;
    }
    /// <summary>
    /// Fills workbook name, sheet name and local address for the range. An unresolved address or
    /// any exception gives an empty AdressData, and all three COM objects are released.
    /// </summary>
    public static AdressData GetAdresDataFromRange(string adress)
    {
      Range range = null;
      _Worksheet sheet = null;
      _Workbook parentbook = null;
      AdressData result = new AdressData();

      try
      {
        range = adxRangeUtils.GetRangeByAddressLocal(adress);
        if (range == null) return new AdressData();
        sheet = range.Worksheet;
        string sname = sheet.Name;
        parentbook = sheet.Parent as _Workbook;
        string bname = parentbook.Name;
        string rngAdr = adxRangeUtils.GetLocalAddress(range);
        result = new AdressData(bname, sname, rngAdr);
      }
      catch (Exception)
      {
        return new AdressData();
      }
      finally
      {
        if (range != null) Marshal.ReleaseComObject(range);
        range = null;
        if (sheet != null) Marshal.ReleaseComObject(sheet);
        if (parentbook != null) Marshal.ReleaseComObject(parentbook);
        sheet = null;
        parentbook = null;
      }
      return result;
    }
    public static string Evaluate(AgeDataItems.EnumFormats format, string formula, string d1, string d2)
    {
      // formula is a composite format string whose {0} and {1} receive d1 and d2.
      string f = string.Format(formula, d1, d2);

      return CheckEvaluateResultError(adxExcelUtils.Evaluate(f));
    }

    public static string Evaluate(DiffDataItems.EnumFormats format, string formula, string d1, string d2)
    {
      string f = string.Format(formula, d1, d2);
      if (format == DiffDataItems.EnumFormats.Dhm
        || format == DiffDataItems.EnumFormats.Dhms
        || format == DiffDataItems.EnumFormats.hm
        || format == DiffDataItems.EnumFormats.hms
        || format == DiffDataItems.EnumFormats.hr
        || format == DiffDataItems.EnumFormats.min)
      {
        // Formulas longer than 255 characters are not evaluated; a message string is returned in
        // their place.
        if (f.Length > 255) return "too long formula for preview";
      }
      else
      {
        if (f.Length > 255) return "too long formula for preview";
      }
      return CheckEvaluateResultError(adxExcelUtils.Evaluate(f));
    }

    public static string Evaluate(string formula)
    {
      string tmpFoumula = formula;
      object tmpResult = null;
      try
      {
        tmpResult = adxExcelUtils.Evaluate(tmpFoumula);
      }
      catch (Exception)
      {
         return "#VALUE!";
      }
      // This code is turned into "#VALUE!" before the general mapping, as is any exception thrown
      // during evaluation.
      if (tmpResult is int)
        if (Convert.ToInt32(tmpResult) == -2146826273) 
          return "#VALUE!";
      string result = tmpResult.ToString();
      return CheckEvaluateResultError(tmpResult);
    }

    public static string CheckEvaluateResultError(object tmpResult)
    {
      string result = string.Empty;
      // Error results arrive as int codes. Each code listed here becomes its Excel error text, and
      // any other value becomes its ToString().
      if (tmpResult is int)
      {
        if (Convert.ToInt32(tmpResult) == -2146826252) 
          result = "#NUM!";
        else 
          if (Convert.ToInt32(tmpResult) == -2146826273) 
            result = "#VALUE!";
        else if (Convert.ToInt32(tmpResult) == -2146826246)
          result = "#N/A";
        else if (Convert.ToInt32(tmpResult) == -2146826281)
          result = "#DIV/0!";
        else if (Convert.ToInt32(tmpResult) == -2146826265)
          result = "#REF!";
        else
          result = tmpResult.ToString();
      }
      else
        result = tmpResult.ToString();
      return result;
    }

    internal static bool isSameAdressData(AdressData data1, AdressData data2)
    {
      // Ordinal, case-sensitive comparison of all three fields.
      if (data1.WorkbookName != data2.WorkbookName) return false;
      if (data1.SheetName != data2.SheetName) return false;
      if (data1.Adress != data2.Adress) return false;
      return true;
    }

    public static bool CompareAdress(AdressData data, out string param, ValueDataType dataType)
    {
      param = string.Empty;
      // Only Range data is checked, in the order years, months, weeks, days, hours, minutes,
      // seconds. The first stored address that matches sets param to that field's label text.
      if (dataType == ValueDataType.Range)
      {
        if (isSameAdressData(data, CalcData.Years.Data))
        {
          param = ui.frmlbYearsText;
          return true;
        }
        if (isSameAdressData(data, CalcData.Months.Data))
        {
          param = ui.frmlbMonthsText;
          return true;
        }
        if (isSameAdressData(data, CalcData.Weeks.Data))
        {
          param = ui.frmlbWeeksText;
          return true;
        }
        if (isSameAdressData(data, CalcData.Days.Data))
        {
          param = ui.frmlbDaysText;
          return true;
        }
        if (isSameAdressData(data, CalcData.Hours.Data))
        {
          param = ui.frmlbHoursText;
          return true;
        }
        if (isSameAdressData(data, CalcData.Minutes.Data))
        {
          param = ui.frmlbMinutesText;
          return true;
        }
        if (isSameAdressData(data, CalcData.Seconds.Data))
        {
          param = ui.frmlbSecondsText;
          return true;
        }
      }
      return false;
    }
  }

  /// <summary>
  /// Result of startLenFunc: Position and Len of a found span, or -1, -1 with isProcessing false
  /// when nothing was found.
  /// </summary>
  public class Param
  {
    public int Position { get; set; }
    public int Len { get; set; }
    public Boolean isProcessing { get; set; }
    public Param()
    {
      this.Position = -1;
      this.Len = -1;
      this.isProcessing = false;
    }
    public Param(int pos, int len)
    {
      this.Position = pos;
      this.Len = len;
      this.isProcessing = true;
    }
  }

  public class DateTimeCalculatorFunctions
  {
    public string XLOOKUP;
    public string DATEDIF;
    public string IF;
    public string AND;
    public string INT;
    public string MOD;
    public string OR;
    public string NOT;
    public string TEXT;
    public string ABS;
    public string HOUR;
    public string MINUTE;
    public string SECOND;
    public string YEAR;
    public string MONTH;
    public string DAY;
    public string EXACT;
    public string SUBSTITUTE;
    public string IFERROR;
    public string INDIRECT;
    public string TRUE;
    public string FALSE;
  }

}
