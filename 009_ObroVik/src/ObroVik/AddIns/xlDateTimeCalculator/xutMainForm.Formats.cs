/*
 * Holds static state for the main form: the current and starting date/time format, both Date at
 * load, and an addedFunctions flag. It also declares the format and operation enums.
 */
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDateTimeCalculator
{
  [ComVisible(false)]
  public partial class xutMainForm : AdxHelper.FloatingForm 
  {
    internal static DateTimeFormat CurrentFormat = DateTimeFormat.Date;
    internal static DateTimeFormat StartFormat = DateTimeFormat.Date;
    public static bool addedFunctions = false;
    internal enum DateTimeFormat
    {
      None,
      Date,
      Time,
      DateTime
    }
    private enum Operation
    {
      Add,
      Subtract,
      Difference,
      Age
    }
  }
}
