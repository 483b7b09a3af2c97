/*
 * Carries progress-display settings from a running operation to a progress window. Each setter
 * stores its value and then calls SendParam, which copies all five settings into a RunMethodParams
 * struct in unmanaged memory and posts the pointer to the window identified by
 * FormProgress.CurrentHandle as command 1. Break posts command 3 to the same window. Cancel and
 * the window handle are read from FormProgress.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;

namespace CompareWorksheets
{
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class RunMethodArgs: EventArgs
  {
    
    public RunMethodArgs() { }

    private int _position = 0;
    public object DataObj;
    private string _text = string.Empty;
    /// <summary>
    /// Starts as Marquee, so the bar shows no definite position until Style is changed.
    /// </summary>
    private ProgressBarStyle _style = ProgressBarStyle.Marquee;
    private bool _cancelButtonEnabled = true;
    private int _maximum = 100;

    internal string Text
    {
      get { return _text; }
      set
      {
        _text = value;
        SendParam();
      }
    }
    internal int Position
    {
      get { return _position; }
      set
      {
        _position = value;
        SendParam();
      }
    }
    internal int Maximum
    {
      get { return _maximum; }
      set
      {
        _maximum = value;
        SendParam();
      }
    }
    internal ProgressBarStyle Style
    {
      get { return _style; }
      set
      {
        _style = value;
        SendParam();
      }
    }
    internal bool CancelButtonEnabled
    {
      get { return _cancelButtonEnabled; }
      set
      {
        _cancelButtonEnabled = value;
        SendParam();
      }
    }
    internal bool Cancel
    {
      get { return FormProgress.Cancel; }
      set { FormProgress.Cancel = true; }
    }
    internal IntPtr ProgressFormHandle //to possibly call Invoke and create threads in VSTO 
    {
      get { return FormProgress.CurrentHandle; }
    }
    internal IWin32Window ProgressFormWindow //to use as a Owner for message boxes. Owner window should be derived from IWin32Window.
    {
      // Each read wraps whatever handle FormProgress holds at that moment in a new adapter.
      get { return new Win32WindowAdapter(FormProgress.CurrentHandle); }
    }
    internal void Break()
    {
      FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(3), new IntPtr(0));
    }
    private void SendParam()
    {
      // Without a window handle, changes are only stored. Every send rebuilds the struct from all
      // fields, so the next send after a window appears carries the earlier changes too.
      if (FormProgress.CurrentHandle != IntPtr.Zero)
      {
        RunMethodParams par = new RunMethodParams();
        par.Text = _text;
        par.Position = _position;
        par.Style = _style;
        par.CancelButtonEnabled = _cancelButtonEnabled;
        par.Maximum = _maximum;
        IntPtr pPar = Marshal.AllocHGlobal(Marshal.SizeOf(par));
        Marshal.StructureToPtr(par, pPar, false);
        FormProgress.MsgProgressCommand.PostMessage(FormProgress.CurrentHandle, new IntPtr(1), pPar);        				
      }
    }
  }
}
