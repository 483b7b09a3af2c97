/*
 * Shows a progress dialog for workbook comparisons and drives the comparison engine from its
 * window procedure. A caller either opens it modally on its own thread (DialogExecute for batch
 * mode, DialogExecute2 for same-name mode) or through DialogExecuteThread, which shows it on a
 * second thread while the caller's RunMethod works and posts MsgProgressCommand updates to
 * CurrentHandle. Named custom messages start the MakeDiffsApp runs. The form subscribes to the
 * app's events, turns them into label and progress-bar changes, and then posts completion messages
 * back to the engine window or closes itself. The static Cancel flag is shared by the cancel
 * button, the closing handler and the event handlers, which pass it on to the app's Cancel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using MakeDiffs;
using static MakeDiffs.Utilities;

using CompareWorksheets.Properties;

using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;
using ObroVik.XL;
using ObroVik.AddIns.Styles.Resources;
using AdxHelper;
using CompareWorksheets.Localization;

namespace CompareWorksheets
{
	/// <summary>
	/// Progress window
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public partial class FormProgress : ObroVik.AddIns.Templates.CommonFormExcel
	{
		#region Static

		#region Static 

		/// <summary>
		/// Result that DialogExecuteThread returns; reset to OK on each start and set to Abort when
		/// the run method reports cancellation.
		/// </summary>
		static DialogResult _dialogResult = DialogResult.OK;

		/// <summary>
		/// Win32 non-client activation message; sent with wParam 1 it makes the dialog draw its
		/// frame as active.
		/// </summary>
		const int WM_NCACTIVATE = 0x0086;

		#endregion

		#region Static properties

		/// <summary>
		/// Progress thread of DialogExecuteThread; while it is non-null, a new call returns Abort
		/// at once.
		/// </summary>
		static Thread _thread = null;
		/// <summary>
		/// Held by OnThreadStart for the dialog's whole lifetime, so a caller taking it in
		/// DialogExecuteThread waits until an earlier progress dialog has been disposed.
		/// </summary>
		static Mutex _mutex = new Mutex(false);
		/// <summary>
		/// Auto-reset signal from the progress thread to the waiting caller that the dialog object
		/// has been created.
		/// </summary>
		static EventWaitHandle _ew = new EventWaitHandle(false, EventResetMode.AutoReset);
		/// <summary>
		/// Owner handed from DialogExecuteThread to the progress thread; cleared after the dialog
		/// closes.
		/// </summary>
		static IWin32Window _ownerWindow = null;
		/// <summary>
		/// Window handle of the threaded dialog; Zero while none exists.
		/// </summary>
		static IntPtr _currentHandle = IntPtr.Zero;

		/// <summary>
		/// Cancellation request shared across threads; set by the cancel button, the closing
		/// handler and cmdBreak, and polled by the progress event handlers, which pass it on to
		/// MakeDiffsApp.Cancel.
		/// </summary>
		internal static bool Cancel
		{
			get; set;
		}
		/// <summary>
		/// Title, step text and cancel text are written by DialogExecuteThread before the thread
		/// starts and read by OnThreadStart when it builds the dialog.
		/// </summary>
		internal static string Caption
		{
			get; set;
		}

		internal static string LabelText
		{
			get; set;
		}

		/// <summary>
		/// Shown in labelInfoStep once cancelling starts; null or empty leaves the label unchanged
		/// in the closing and cancel-button handlers, while cmdBreak shows it regardless.
		/// </summary>
		internal static string CancelText
		{
			get; set;
		}

		/// <summary>
		/// Read by callers to post MsgProgressCommand messages to the threaded dialog.
		/// </summary>
		internal static IntPtr CurrentHandle
		{
			get { return _currentHandle; }
		}
		/// <summary>
		/// Null once the progress thread has finished or a cancel from the run method has been
		/// handled.
		/// </summary>
		internal static Thread CurrentThread
		{
			get { return _thread; }
		}

		/// <summary>
		/// Bar style and count-label visibility for the threaded dialog, set only through
		/// DialogExecuteThread.
		/// </summary>
		internal static ProgressBarStyle BarStyle
		{
			get; private set;
		}

		internal static bool InfoCountVisible
		{
			get; private set;
		}

		internal static RunMethodArgs Args = null;

		/// <summary>
		/// Shows the batch-mode dialog (mode 1) modally on the calling thread; FormProgress_Shown
		/// starts the work, and the result comes from how the handlers close the form.
		/// </summary>
		internal static DialogResult DialogExecute(IWin32Window owner = null)
		{
			FormProgress.Cancel = false;
			FormProgress.CancelText = Localization.ui.progressTextCancelling;

			using (var frm = new FormProgress(Localization.strings.ProductNameShortBatch, Localization.ui.progressTextSaving, ProgressBarStyle.Marquee, true, 1))
				return frm.ShowDialogEx(owner);
		}

		/// <summary>
		/// Works like DialogExecute, but in same-name mode (mode 2), where each master sheet is
		/// compared in turn.
		/// </summary>
		internal static DialogResult DialogExecute2(IWin32Window owner = null)
		{
			FormProgress.Cancel = false;
			FormProgress.CancelText = Localization.ui.progressTextCancelling;

			using (var frm = new FormProgress(Localization.strings.ProductNameShortWorkbooks, Localization.ui.progressTextSaving, ProgressBarStyle.Marquee, true, 2))
				return frm.ShowDialogEx(owner);
		}

		/// <summary>
		/// Body of the progress thread. It builds the dialog from the static settings, publishes
		/// its handle and signals the waiting caller. It then runs the dialog's modal loop on this
		/// thread until the dialog closes.
		/// </summary>
		private static void OnThreadStart(object data)
		{
			AddinManager.Logger.AddMessage("FormProgress. OnThreadStart");

			FormProgress._mutex.WaitOne();

			FormProgress frm;
			try
			{
				frm = new FormProgress(FormProgress.Caption, FormProgress.LabelText, FormProgress.BarStyle, FormProgress.InfoCountVisible);
				FormProgress.Cancel = false;
				FormProgress._currentHandle = frm.Handle;
			}
			finally
			{
				// Set even when the dialog cannot be created, so the caller waiting on _ew goes on.
				FormProgress._ew.Set();
			}

			// CurrentThread is already null here if DialogExecuteThread has handled a cancel from
			// the run method; the dialog is then disposed without being shown.
			if (FormProgress.CurrentThread != null)
			{
				// The shadow form is shown first and disposed after the modal loop returns, so it
				// lives exactly as long as the dialog is shown.
				using (AdxHelper.ShadowForm shadow = new AdxHelper.ShadowForm())
				{
					shadow.Show();
					frm.TopMost = true;

					// Makes the dialog paint its frame as active before the modal loop starts.
					WinAPI.SendMessage(FormProgress.CurrentHandle, WM_NCACTIVATE, (IntPtr)1, IntPtr.Zero);

					frm.ShowDialogEx(FormProgress._ownerWindow);
				}
			}

			// Clears the owner and handle once the dialog has closed; from here CurrentHandle is
			// Zero.
			FormProgress._ownerWindow = null;

			FormProgress._currentHandle = IntPtr.Zero;
			frm.Dispose();

			FormProgress._mutex.ReleaseMutex();
			AddinManager.Logger.AddMessage("FormProgress. OnThreadStart end");

			// _thread is cleared only after the mutex is released, and only while it still refers
			// to this thread; DialogExecuteThread refuses to start while it is non-null.
			Interlocked.CompareExchange(ref FormProgress._thread, null, Thread.CurrentThread);
		}

		/// <summary>
		/// Runs runMethod on the calling thread while a progress dialog is shown on a separate
		/// thread. Returns Abort at once if a progress thread is still recorded, Abort when the run
		/// method sets args.Cancel, and OK otherwise.
		/// </summary>
		internal static DialogResult DialogExecuteThread(RunMethod runMethod, object ADataObj, string AFormTitle, string ALabelText, string ACancelText, 
			IWin32Window owner = null, ProgressBarStyle barStyle = ProgressBarStyle.Marquee, bool infoCountVisible = false)
		{
			if (FormProgress._thread != null)
				return DialogResult.Abort;

			FormProgress._ownerWindow = owner;
			FormProgress._currentHandle = IntPtr.Zero;
			FormProgress._dialogResult = DialogResult.OK;
			// Taking the mutex waits for any earlier progress dialog to finish and be disposed
			// before a new thread is created.
			FormProgress._mutex.WaitOne();

			FormProgress._thread = new Thread(OnThreadStart);
			FormProgress._thread.Priority = ThreadPriority.Normal;

			FormProgress._mutex.ReleaseMutex();

			FormProgress.Cancel = false;
			FormProgress.Caption = AFormTitle;
			FormProgress.LabelText = ALabelText;
			FormProgress.CancelText = ACancelText;
			FormProgress.BarStyle = barStyle;
			FormProgress.InfoCountVisible = infoCountVisible;

			// Reset before Start so that the wait below only sees the signal from this new thread.
			FormProgress._ew.Reset();
			FormProgress._thread.Start();

			// Waiting on _ew lets the progress thread create its window and publish
			// CurrentHandle before runMethod starts posting to it.
			FormProgress._ew.WaitOne();

			// With a null runMethod the call returns OK as soon as the dialog exists, while the
			// dialog stays open on its own thread.
			if (runMethod != null)
			{
				RunMethodArgs args = new RunMethodArgs();
				args.DataObj = ADataObj;

				runMethod.Invoke(args);

				// On cancellation the dialog is told to close with cmdTerminateThread, and _thread
				// is cleared so that a new call can start; OnThreadStart's CompareExchange then
				// finds nothing of its own to clear.
				if (args.Cancel)
				{
					FormProgress._dialogResult = DialogResult.Abort;
					if (FormProgress._thread != null && FormProgress._thread.ThreadState == ThreadState.Running)
					{
						// The posted command is handled in WndProc on the dialog's own thread.
						FormProgress.MsgProgressCommand.PostMessage(FormProgress._currentHandle, (IntPtr)(int)ProgressCommand.cmdTerminateThread, IntPtr.Zero);
					}
					FormProgress._thread = null;
				}
			}

			return FormProgress._dialogResult;
		}

		#region Messages

		/// <summary>
		/// Named custom window messages: MsgProgressCommand carries a ProgressCommand in WParam,
		/// MsgBatchCommand starts a batch run, and MsgSameNameCommand starts or continues a
		/// same-name run.
		/// </summary>
		internal static ObroVik.NativeMethods.CustomAPIMessage MsgProgressCommand = new ObroVik.NativeMethods.CustomAPIMessage(@"WM_CW_PROGRESSCOMMAND");
		internal static ObroVik.NativeMethods.CustomAPIMessage MsgBatchCommand = new ObroVik.NativeMethods.CustomAPIMessage(@"WM_CW_BATCHCOMMAND");
		internal static ObroVik.NativeMethods.CustomAPIMessage MsgSameNameCommand = new ObroVik.NativeMethods.CustomAPIMessage(@"WM_CW_SAMENAMECOMMAND");

		#endregion
		#endregion
		#endregion

		#region Private variables

		/// <summary>
		/// Guards against subscribing to MakeDiffsApp events twice; one flag covers whichever app
		/// was connected, so DisconnectAppEvents must be given that same app.
		/// </summary>
		bool _diffsAppEventsConnected = false;
		/// <summary>
		/// Selects the event-handling paths and which engine the cancel button stops.
		/// </summary>
		int _mode;
		/// <summary>
		/// Count of differing cells, checked against 1000 after a run: summed over the batch files
		/// in mode 1, and replaced for each sheet in mode 2.
		/// </summary>
		int _batchModeCellsCount;
		/// <summary>
		/// Position in EngineSameName.MasterSheets; once a compare has started, it points one past
		/// the sheet being compared, so App_OnCompareComplete uses index minus 1.
		/// </summary>
		int _sameNameModeSheetIndex;

		#region Messages

		/// <summary>
		/// Message ids received in the LParam of cmdStartComparer and cmdStartRollback and posted
		/// back to the engine window when the run ends; Zero means there is nothing to post.
		/// </summary>
		IntPtr _messageCompareComplete = IntPtr.Zero;
		IntPtr _messageCompareRollbackDone = IntPtr.Zero;

		#endregion

		/// <summary>
		/// Counts rollback-done reports other than FileIndex 3; the done message is posted when it
		/// reaches 2.
		/// </summary>
		int _rollbackIndex;

		#endregion

		#region Controls

		private System.ComponentModel.IContainer components = null;
		private ObroVik.AddIns.AdxControls.Panel panelControls;
		private ObroVik.AddIns.AdxControls.Panel panelBottom;
		private ObroVik.AddIns.AdxControls.Button buttonCancel;
		private ObroVik.AddIns.AdxControls.ProgressBar progressBarTotal;
		/// <summary>
		/// labelInfoStep shows the current step or the cancel text; labelInfoCount shows row, cell
		/// or sheet counts and stays hidden unless infoCountVisible was true.
		/// </summary>
		internal ObroVik.AddIns.AdxControls.Label labelInfoStep;
		internal ObroVik.AddIns.AdxControls.Label labelInfoCount;

		#endregion

		/// <summary>
		/// FormProgress Construcor
		/// </summary>
		public FormProgress()
		{
			InitializeComponent();
		}

		/// <summary>
		/// FormProgress Construcor
		/// </summary>
		/// <param name="AFormText">Title text</param>
		/// <param name="ALabelText">Text with description</param>
		/// <param name="barStyle">ProgressBar style</param>
		/// <param name="infoCountVisible">Visibility of info ccount</param>
		/// <param name="mode">Mode: 0 - Compare, 1 - Batch, 2 - Same name </param>
		public FormProgress(string AFormText, string ALabelText, ProgressBarStyle barStyle = ProgressBarStyle.Marquee, bool infoCountVisible = false, int mode = 0) : this()
		{
			#region Design
			// The designer sets TopMost; batch mode turns it off.
			if (mode == 1)
				TopMost = false;

			#endregion

			_mode = mode;
			this.Text = AFormText;
			this.labelInfoStep.Text = ALabelText;
			this.progressBarTotal.Style = barStyle;
			this.labelInfoCount.Visible = infoCountVisible;
		}

		#region HighDPI

		/// <summary>
		/// Rebuilds DPI-dependent layout and images with layout suspended; ResumeLayout runs even
		/// if ResetDPI throws.
		/// </summary>
		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			base.OnDPIChanged(dpi, dpiFactor);

			try
			{
				this.SuspendLayout();
				#region Desgin
				this.ResetDPI(this.DPI, this.DPIFactor, disposeImages: true);
				#endregion
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Window messages

		/// <summary>
		/// Base processing runs first, then three custom messages are handled. This runs on the
		/// thread that owns the dialog, so the control updates here happen on the controls' own
		/// thread.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			if ((m.Msg == MsgProgressCommand))
			{
				#region Params

				ProgressCommand command = (ProgressCommand)(int)m.WParam;

				switch (command)
				{
					case ProgressCommand.cmdParamChanged:
						// LParam points to an unmanaged RunMethodParams block that this handler
						// frees after reading it, so a sender allocates it with AllocHGlobal and
						// leaves it alone after posting.
						if (m.LParam != System.IntPtr.Zero)
						{
							var progressParams = (RunMethodParams)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(RunMethodParams));

							// An empty text leaves the step label as it is, so a sender can update
							// only the bar.
							string text = progressParams.Text;
							if (text != string.Empty && text != this.labelInfoStep.Text)
							{
								try
								{
									this.labelInfoStep.Text = text;
								}
								catch { }

							}

							// A Position of 0 or less leaves the bar alone. The position is
							// checked against the Maximum held before this message, because a new
							// Maximum is applied further down. If SetValue throws, the bar is set
							// to that old Maximum and the count label is not updated.
							if (progressParams.Position > 0)
							{
								try
								{
									this.progressBarTotal.SetValue(progressParams.Position);
									if (this.labelInfoCount.Visible)
										this.labelInfoCount.Text = string.Format(Localization.ui.progressTextRowsCount, progressParams.Position, this.progressBarTotal.Maximum);
								}
								catch
								{
									this.progressBarTotal.SetValue(this.progressBarTotal.Maximum);
								}
							}

							// A style change restarts the bar at 0, after any position set above.
							if (progressParams.Style != this.progressBarTotal.Style)
							{
								try
								{
									this.progressBarTotal.Style = progressParams.Style;
									this.progressBarTotal.SetValue(0);
								}
								catch { }
							}

							if (progressParams.Maximum != this.progressBarTotal.Maximum)
							{
								try
								{
									this.progressBarTotal.Maximum = progressParams.Maximum;
								}
								catch { }
							}

							if (progressParams.CancelButtonEnabled != this.buttonCancel.Enabled)
							{
								try
								{
									this.buttonCancel.Enabled = progressParams.CancelButtonEnabled;
								}
								catch { }
							}

							// Frees the block the sender allocated. The updates above catch their
							// own exceptions, so that one failing control change does not stop the
							// rest.
							Marshal.FreeHGlobal(m.LParam);
						}
						break;

					case ProgressCommand.cmdTerminateThread:
						AddinManager.Logger.AddMessage("FormProgress. cmdTerminateThread");
						// Detaching the closing handler keeps OnProgressFormClosing from setting
						// Cancel and the cancel text; setting DialogResult ends the modal loop.
						this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
						this.DialogResult = DialogResult.OK;
						break;

					case ProgressCommand.cmdBreak:
						AddinManager.Logger.AddMessage("FormProgress. cmdBreak");
						// Cancellation requested from outside: the button is disabled and the flag
						// is set, and a following progress event passes it on to
						// MakeDiffsApp.Cancel.
						this.buttonCancel.Enabled = false;
						this.labelInfoStep.Text = FormProgress.CancelText;
						FormProgress.Cancel = true;
						break;

					#region
					case ProgressCommand.cmdStartComparer:
						AddinManager.Logger.AddMessage("FormProgress. cmdStartComparer");
						{
							// LParam is not a pointer here but the message id to post to
							// Engine.Handle once the comparison finishes or is cancelled.
							_messageCompareComplete = m.LParam;

							ConnectAppEvents(AddinManager.GetInstance().Engine.DiffApp);

							MakeDiffsApp.CompareOptions appOptions = CreateAppOptions(AddinManager.GetInstance().Engine);

							AddinManager.GetInstance().Engine.DiffApp.CompareWorkbooks(appOptions, this);
						}
						break;

					case ProgressCommand.cmdStartRollback:
						AddinManager.Logger.AddMessage("FormProgress. cmdStartRollback");
						{
							_messageCompareRollbackDone = m.LParam;

							ConnectAppEvents(AddinManager.GetInstance().Engine.DiffApp);

							// Rollback uses the same event subscription; App_OnRollbackDone posts
							// the stored id back.
							AddinManager.GetInstance().Engine.DiffApp.RollbackWorkbooks(this);
						}
						break;
						#endregion
				}
				#endregion
			}

			// Only WParam 0 starts a batch run; FormProgress_Shown posts it after saving the
			// workbooks.
			if (m.Msg == MsgBatchCommand && (int)m.WParam == 0)
			{
				#region Batch

				// A cancel requested before the run starts makes the dialog end with Cancel, with
				// the closing handler detached first.
				if (FormProgress.Cancel)
				{
					this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
					this.DialogResult = DialogResult.Cancel;
				}

				AddinManager.Logger.AddMessage("FormProgress. MsgBatchCommand");

				ConnectAppEvents(AddinManager.GetInstance().EngineBatch.DiffApp);

				MakeDiffsApp.BatchOptions appOptions = CreateAppOptions(AddinManager.GetInstance().EngineBatch);
				
				AddinManager.GetInstance().EngineBatch.DiffApp.CompareWorkbooks(appOptions, this);
				#endregion
			}

			// WParam 0 compares the first master sheet and sets the index to 1; WParam 2 compares
			// the sheet at the current index and then advances it. Example with three master
			// sheets: the start compares sheet 0 (index 1), and two WParam 2 messages then compare
			// sheets 1 and 2 (index 2, then 3).
			if (m.Msg == MsgSameNameCommand)
			{
				#region SameName

				AddinManager.Logger.AddMessage("FormProgress. MsgSameNameCommand m.WParam=" + ((int)m.WParam).ToString());
				switch ((int)m.WParam)
				{
					#region Compare worksheets with the same name mode
					case 0: // start
						if (FormProgress.Cancel)
						{
							this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
							this.DialogResult = DialogResult.Cancel;
						}

						ConnectAppEvents(AddinManager.GetInstance().EngineSameName.DiffApp);
						{
							MakeDiffsApp.SameNameOptions appOptions = CreateAppOptions(AddinManager.GetInstance().EngineSameName, AddinManager.GetInstance().EngineSameName.MasterSheets[_sameNameModeSheetIndex]);
							AddinManager.GetInstance().EngineSameName.DiffApp.CompareWorkbooks(appOptions, this);
						}

						_sameNameModeSheetIndex = 1;
						break;

					case 2:
						if (FormProgress.Cancel)
						{
							this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
							this.DialogResult = DialogResult.Cancel;
						}

						ConnectAppEvents(AddinManager.GetInstance().EngineSameName.DiffApp);
						{
							MakeDiffsApp.SameNameOptions appOptions = CreateAppOptions(AddinManager.GetInstance().EngineSameName, AddinManager.GetInstance().EngineSameName.MasterSheets[_sameNameModeSheetIndex]);
							AddinManager.GetInstance().EngineSameName.DiffApp.CompareWorkbooks(appOptions, this);
						}

						_sameNameModeSheetIndex++;
						break;
						#endregion
				}

				// Shows the index, which counts the sheets begun so far, against the total number
				// of master sheets.
				this.labelInfoCount.Text = string.Format(Localization.ui.progressTextWorksheetsCount, _sameNameModeSheetIndex, AddinManager.GetInstance().EngineSameName.MasterSheets.Count);
				#endregion
			}
		}

		#endregion

		#region ...

		/// <summary>
		/// Maps the single-compare engine's workbooks and options onto MakeDiffsApp.CompareOptions.
		/// OneDrive workbooks use their local copy path. Two flags are inverted (IgnoreFormulas =
		/// !ShowDiffInFormulas, IncludeHidden = !IgnoreHidden). MarkMode FillColor gives
		/// mdtMarkCell, FontColor gives mdtMarkCellTextColor, and any other mode gives
		/// mdtMarkBorders. Rows are compared by rows, unsorted, and no new output file is created.
		/// </summary>
		MakeDiffsApp.CompareOptions CreateAppOptions(Engine eng)
		{
			MakeDiffsApp.CompareOptions appOptions = new MakeDiffsApp.CompareOptions()
			{
				FilePath1 = eng.WorkbookInfo1.isOneDrive ? eng.WorkbookInfo1.localWorkbookFullName : eng.WorkbookInfo1.WorkbookFullName,
				FilePath2 = eng.WorkbookInfo2.isOneDrive ? eng.WorkbookInfo2.localWorkbookFullName : eng.WorkbookInfo2.WorkbookFullName,
				SheetName1 = eng.WorkbookInfo1.Sheet,
				SheetName2 = eng.WorkbookInfo2.Sheet,
				Range1 = eng.WorkbookInfo1.RangeAspose,
				Range2 = eng.WorkbookInfo2.RangeAspose,

				IgnoreFormulas = !eng.Options.ShowDiffInFormulas, // by formulas
				IncludeFormatting = eng.Options.ShowDiffInFormatting,  // by formatting

				IncludeHidden = !eng.Options.IgnoreHidden,

				CompareDirection = MakeDiffs.CompareDirection.ByRows,

				AddStatusLine = eng.Options.AddStatusColumn,
				AddStatusLabel = eng.Options.AddStatusLabel,
				UseStatusLineOnly = eng.Options.MarkRowsWithStatusColumnOnly,

				CreateNewOutputFile = false,

				ExistsOnlyIn1Color = eng.Options.Color1,
				ExistsOnlyIn2Color = eng.Options.Color2,
				ModifiedColor = eng.Options.Color3,

				MarkDiffType = eng.Options.MarkMode == MarkModes.FillColor ? MarkDiffType.mdtMarkCell : eng.Options.MarkMode == MarkModes.FontColor ? MarkDiffType.mdtMarkCellTextColor : MarkDiffType.mdtMarkBorders,

				IgnoreEmptyRowsColumns = eng.Options.IgnoreEmpty,

				MatchMode = eng.Options.DiffMode,

				KeyColumnIndexes1 = eng.WorkbookInfo1.RangeKeyColumnIndexes,
				KeyColumnIndexes2 = eng.WorkbookInfo2.RangeKeyColumnIndexes,
				SortRows = false,

				IgnoreLeadTrailSpaces = eng.Options.IgnoreLeadTrailSpaces
			};

			return appOptions;
		}

		/// <summary>
		/// Builds batch options for one master sheet against every entry of SheetsToCompare. The
		/// path, sheet and range arrays keep the same order, so index i describes one workbook.
		/// Unlike single compare, the exists-only colours are fixed constants and no key columns
		/// are passed.
		/// </summary>
		MakeDiffsApp.BatchOptions CreateAppOptions(EngineBatch eng)
		{
			MakeDiffsApp.BatchOptions appOptions = new MakeDiffsApp.BatchOptions()
			{
				MasterFilePath = eng.Master.isOneDrive ? eng.Master.localWorkbookFullName : eng.Master.WorkbookFullName,
				MasterSheetName = eng.Master.Sheet,
				MasterRange = eng.Master.RangeAspose,
				BatchFilePaths = eng.SheetsToCompare.Select(x => x.isOneDrive ? x.localWorkbookFullName : x.WorkbookFullName).ToArray(),
				BatchSheetNames = eng.SheetsToCompare.Select(x => x.Sheet).ToArray(),
				BatchRanges = eng.SheetsToCompare.Select(x => x.RangeAspose).ToArray(),

				IncludeFormatting = eng.OptionsBatch.ShowDiffInFormatting,
				IncludeHidden = !eng.OptionsBatch.IgnoreHidden,

				CompareDirection = CompareDirection.ByRows,

				CreateNewOutputFile = false,

				ExistsOnlyIn1Color = new StatusColor() { Color = Consts.ColorExists1, Label = StatusColor.Unique },
				ExistsOnlyIn2Color = new StatusColor() { Color = Consts.ColorExists2, Label = StatusColor.Unique },
				ModifiedColor = eng.OptionsBatch.Color3,

				MarkDiffType = eng.OptionsBatch.MarkMode == MarkModes.FillColor ? MarkDiffType.mdtMarkCell : eng.OptionsBatch.MarkMode == MarkModes.FontColor ? MarkDiffType.mdtMarkCellTextColor : MarkDiffType.mdtMarkBorders,
				IgnoreEmptyRowsColumns = eng.OptionsBatch.IgnoreEmpty,
				IgnoreFormulas = !eng.OptionsBatch.ShowDiffInFormulas,
				MatchMode = eng.OptionsBatch.DiffMode,
				KeyColumnIndexes = string.Empty,

				SortRows = false,
				IgnoreLeadTrailSpaces = eng.OptionsBatch.IgnoreLeadTrailSpaces
			};

			return appOptions;
		}

		/// <summary>
		/// Builds options for one master sheet, including every lookup sheet whose name matches
		/// masterInfo.Sheet ignoring case (compared via ToLower). The same filter runs three times
		/// over the same list, so the three arrays line up element by element; for example, a
		/// master 'Sales' matches lookup sheets 'sales' and 'SALES'.
		/// </summary>
		MakeDiffsApp.SameNameOptions CreateAppOptions(EngineSameName eng, WorkbookInfo masterInfo)
		{
			MakeDiffsApp.SameNameOptions appOptions = new MakeDiffsApp.SameNameOptions()
			{
				MasterFilePath = masterInfo.isOneDrive ? masterInfo.localWorkbookFullName : masterInfo.WorkbookFullName,
				MasterSheetName = masterInfo.Sheet,
				MasterRange = masterInfo.RangeAspose,
				LookupFilePaths = eng.LookupSheets.FindAll(x => x.Sheet.ToLower() == masterInfo.Sheet.ToLower()).Select(x => x.isOneDrive? x.localWorkbookFullName: x.WorkbookFullName).ToArray(),
				LookupSheetNames = eng.LookupSheets.FindAll(x => x.Sheet.ToLower() == masterInfo.Sheet.ToLower()).Select(x => x.Sheet).ToArray(),
				LookupRanges = eng.LookupSheets.FindAll(x => x.Sheet.ToLower() == masterInfo.Sheet.ToLower()).Select(x => x.RangeAspose).ToArray(),

				IncludeFormatting = eng.OptionsSameName.ShowDiffInFormatting,
				IncludeHidden = !eng.OptionsSameName.IgnoreHidden,

				CompareDirection = CompareDirection.ByRows,

				CreateNewOutputFile = false,

				ExistsOnlyIn1Color = new StatusColor() { Color = Consts.ColorExists1, Label = StatusColor.Unique },
				ExistsOnlyIn2Color = new StatusColor() { Color = Consts.ColorExists2, Label = StatusColor.Unique },
				ModifiedColor = eng.OptionsSameName.Color3,

				MarkDiffType = eng.OptionsSameName.MarkMode == MarkModes.FillColor ? MarkDiffType.mdtMarkCell : eng.OptionsSameName.MarkMode == MarkModes.FontColor ? MarkDiffType.mdtMarkCellTextColor : MarkDiffType.mdtMarkBorders,
				IgnoreEmptyRowsColumns = eng.OptionsSameName.IgnoreEmpty,
				IgnoreFormulas = !eng.OptionsSameName.ShowDiffInFormulas,
				MatchMode = eng.OptionsSameName.DiffMode,
				KeyColumnIndexes = string.Empty,

				SortRows = false,
				IgnoreLeadTrailSpaces = eng.OptionsSameName.IgnoreLeadTrailSpaces
			};

			return appOptions;
		}


		/// <summary>
		/// Subscribes this form to the app's six events once; later calls do nothing until
		/// DisconnectAppEvents runs. Each run start calls this, and the completion, error, rollback
		/// and crash handlers disconnect, so a following run reconnects.
		/// </summary>
		internal void ConnectAppEvents(MakeDiffsApp app)
		{
			if (!_diffsAppEventsConnected)
			{
				app.OnCompareProgress += new OnCompareProgress_EventHandler(this.App_OnCompareProgress);
				app.OnCompareResultsReady += new OnCompareResultsReady_EventHandler(this.App_OnCompareResultsReady);
				app.OnCompareCancelled += new OnCompareCancelled_EventHandler(App_OnCompareCancelled);
				app.OnError += new OnError_EventHandler(App_OnError);
				app.OnRollbackDone += new OnRollbackDone_EventHandler(App_OnRollbackDone);
				app.OnCompareComplete += new EventHandler(App_OnCompareComplete);

				_diffsAppEventsConnected = true;
			}
		}

		/// <summary>
		/// Removes the same handlers; it needs the app that was connected, because the flag does
		/// not record which one it was.
		/// </summary>
		internal void DisconnectAppEvents(MakeDiffsApp app)
		{
			if (_diffsAppEventsConnected)
			{

				app.OnCompareProgress -= new OnCompareProgress_EventHandler(this.App_OnCompareProgress);
				app.OnCompareResultsReady -= new OnCompareResultsReady_EventHandler(this.App_OnCompareResultsReady);
				app.OnCompareCancelled -= new OnCompareCancelled_EventHandler(App_OnCompareCancelled);
				app.OnError -= new OnError_EventHandler(App_OnError);
				app.OnRollbackDone -= new OnRollbackDone_EventHandler(App_OnRollbackDone);
				app.OnCompareComplete -= new EventHandler(App_OnCompareComplete);

				_diffsAppEventsConnected = false;

			}
		}

		/// <summary>
		/// A FileIndex of 3 finishes the rollback at once; otherwise the done message is posted on
		/// the second report. For example, reports for FileIndex 1 and 2 raise _rollbackIndex to 1,
		/// then 2, and the second one posts. On error nothing is posted; the exception is logged
		/// and events are disconnected.
		/// </summary>
		private void App_OnRollbackDone(object sender, OnRollbackDoneEventArgs e)
		{
			AddinManager.Logger.AddMessage("App_OnRollbackDone");
			if ((sender as MakeDiffsApp).LastError == null)
			{
				if (e.FileIndex == 3)
				{
					WinAPI.PostMessageCheckUnicode(AddinManager.GetInstance().Engine.Handle, this._messageCompareRollbackDone.ToInt32(), IntPtr.Zero, IntPtr.Zero);
					DisconnectAppEvents(sender as MakeDiffsApp);
				}
				else
				{
					_rollbackIndex++;
					if (_rollbackIndex >= 2)
					{
						WinAPI.PostMessageCheckUnicode(AddinManager.GetInstance().Engine.Handle, this._messageCompareRollbackDone.ToInt32(), IntPtr.Zero, IntPtr.Zero);
						DisconnectAppEvents(sender as MakeDiffsApp);
					}
				}
			}
			else
			{
				AddinManager.Logger.AddException("App_OnRollbackDone", (sender as MakeDiffsApp).LastError);
				DisconnectAppEvents(sender as MakeDiffsApp);
			}
		}

		/// <summary>
		/// Mode 0 turns each task into step text and, when a task ends cancelled, reports back to
		/// the engine window; other modes only close the dialog on cancellation. A set Cancel flag
		/// is forwarded to the app's Cancel, in modes other than 0 only when the task is not
		/// already cancelled.
		/// </summary>
		private void App_OnCompareProgress(object sender, OnCompareProgressEventArgs e)
		{
			AddinManager.Logger.AddMessage("App_OnCompareProgress. _mode=" + _mode.ToString() + " " + e.Task.ToString() + " " + e.TaskState.ToString());

			if (_mode == 0)
			{
				switch (e.Task)
				{
					case MakeDifsProgressMessages.OpeningDocument:
						this.labelInfoStep.Text = Localization.ui.progressTextOpening;
						break;

					case MakeDifsProgressMessages.PreparingDocuments:
						this.labelInfoStep.Text = Localization.ui.progressTextPreparingData;
						break;

					case MakeDifsProgressMessages.SearchForDifferences:
						this.labelInfoStep.Text = Localization.ui.progressTextComparing;
						break;

					case MakeDifsProgressMessages.PreparingResults:
						this.labelInfoStep.Text = Localization.ui.progressTextPreparingResults;
						break;

					case MakeDifsProgressMessages.ProcessingOutputData:
						this.labelInfoStep.Text = Localization.ui.progressTextProcessingData;
						break;

					case MakeDifsProgressMessages.Result:
						this.labelInfoStep.Text = Localization.ui.progressTextDone;
						break;

					case MakeDifsProgressMessages.RollingBackChanges:
						this.labelInfoStep.Text = Localization.ui.progressTextRemovingMarks;
						break;
				}

				if (e.TaskState == MakeDifsTaskState.Cancelled)
				{
					if ((sender as MakeDiffsApp).LastError == null)
					{
						if ((sender as MakeDiffsApp).Mode == MakeDifsModes.Comparing)
						{
							// The id is checked because it is cleared after one use, so a repeated
							// cancelled event posts nothing.
							if (_messageCompareComplete != IntPtr.Zero)
							{
								WinAPI.PostMessageCheckUnicode(AddinManager.GetInstance().Engine.Handle, this._messageCompareComplete.ToInt32(), IntPtr.Zero, IntPtr.Zero);
								// With Excel closed, the dialog also closes itself here.
								if (AddinManager.GetInstance().Engine._isExcelClosed)
									this.Close();
							}
						}
						else if ((sender as MakeDiffsApp).Mode == MakeDifsModes.Rollback)
						{
							if (_messageCompareRollbackDone != IntPtr.Zero)
							{
								WinAPI.PostMessageCheckUnicode(AddinManager.GetInstance().Engine.Handle, this._messageCompareRollbackDone.ToInt32(), IntPtr.Zero, IntPtr.Zero);
								if (AddinManager.GetInstance().Engine._isExcelClosed)
									this.Close();
							}
						}
					}
					else
					{
						AddinManager.Logger.AddException("App_OnCompareProgress", (sender as MakeDiffsApp).LastError);
					}
					// Both ids are cleared after any cancelled task, whether or not an error was
					// logged.
					_messageCompareComplete = IntPtr.Zero;
					_messageCompareRollbackDone = IntPtr.Zero;
				}

				if (FormProgress.Cancel)
					(sender as MakeDiffsApp).Cancel();
			}
			else
			{
				if (e.TaskState == MakeDifsTaskState.Cancelled)
				{
					if ((sender as MakeDiffsApp).LastError == null)
					{
						// The DialogResult check makes the close happen once, even if several
						// cancelled events arrive.
						if (this.DialogResult != System.Windows.Forms.DialogResult.Cancel)
						{
							this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
							this.DialogResult = DialogResult.Cancel;
							this.Close();
						}

					}
					else
					{
						AddinManager.Logger.AddException("App_OnCompareProgress", (sender as MakeDiffsApp).LastError);
					}
				}
				else if (FormProgress.Cancel)
					(sender as MakeDiffsApp).Cancel();
			}
		}

		/// <summary>
		/// Batch mode adds the ModifiedCounter of each result with FileIndex above 1; for example,
		/// 400 and 700 give 1100, which is above the 1000 threshold in App_OnCompareComplete.
		/// Same-name mode replaces the count with this sheet's modified, inserted and deleted
		/// total.
		/// </summary>
		private void App_OnCompareResultsReady(object sender, OnCompareResultsReadyEventArgs e)
		{
			AddinManager.Logger.AddMessage("App_OnCompareResultsReady");
			if (_mode == 1 && e.FileIndex > 1)
			{
				// batch
				_batchModeCellsCount += e.ModifiedCounter;
				this.labelInfoCount.Text = string.Format(Localization.ui.progressTextBatchCellsCount, _batchModeCellsCount);
				this.Invalidate();
			}

			if (_mode == 2)
			{
				// same name
				_batchModeCellsCount = e.ModifiedCounter + e.InsertedCounter + e.DeletedCounter;
				this.labelInfoCount.Text = string.Format(Localization.ui.progressTextWorksheetsCount, _sameNameModeSheetIndex, AddinManager.GetInstance().EngineSameName.MasterSheets.Count);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Mode 0 posts the completion id to the engine window; mode 2 finishes one master sheet
		/// and then schedules the next one or closes; any other mode is treated as batch and closes
		/// the dialog. Events are disconnected at the end, and a next same-name sheet reconnects in
		/// WndProc.
		/// </summary>
		private void App_OnCompareComplete(object sender, EventArgs e)
		{
			AddinManager.Logger.AddMessage("App_OnCompareComplete. _mode=" + _mode.ToString());
			if (_mode == 0)
			{
				// compare						

				if ((sender as MakeDiffsApp).LastError == null)
				{
					if ((sender as MakeDiffsApp).Mode == MakeDifsModes.Comparing)
					{
						WinAPI.PostMessageCheckUnicode(AddinManager.GetInstance().Engine.Handle, this._messageCompareComplete.ToInt32(), IntPtr.Zero, IntPtr.Zero);
					}
				}
				else
				{
					AddinManager.Logger.AddException("App_OnCompareComplete", (sender as MakeDiffsApp).LastError);
				}
			}
			else
				if (_mode == 2)
			{
				// The 'don't ask again' answer is stored on a clone, then assigned to the shared
				// options and saved, whichever button was pressed.
				OptionsSameName options = AddinManager.GetInstance().OptionsSameName.Clone();

				if (!options.DontShowManyDifferentCells &&
					_batchModeCellsCount > 1000)
				{
					bool doNotAskAgain = false;
					DialogResult result = Messages.ShowQuestion(new Win32WindowAdapter(this.Handle), AddinImages.compare_workbooks_all_16_64, Localization.messages.msgHighlightingManyCellsQuestion, Localization.strings.ProductNameShortWorkbooks, MessageBoxButtons.YesNo, Localization.ui.chDontShowAgain, ref doNotAskAgain, "");
					options.DontShowManyDifferentCells = doNotAskAgain;

					AddinManager.GetInstance().OptionsSameName.Assign(options);
					AddinManager.GetInstance().OptionsSameName.Save();

					// No stops the whole same-name run: the dialog ends with Cancel, the flag is
					// set, and the remaining sheets are not scheduled.
					if (result == DialogResult.No)
					{
						this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
						this.DialogResult = DialogResult.Cancel;
						Cancel = true;
						this.Close();
						DisconnectAppEvents(sender as MakeDiffsApp);
						return;
					}
				}

				this.labelInfoStep.Text = Localization.ui.progressTextPreparingResults;
				

				// _sameNameModeSheetIndex already points past the sheet just compared, so index
				// minus 1 names it.
				AddinManager.GetInstance().EngineSameName.AssemblingComparisonResult(AddinManager.GetInstance().EngineSameName.MasterSheets[this._sameNameModeSheetIndex-1].Sheet);

				// More sheets remain: a callback queued on the same-name engine's dispatcher
				// resets the step text and posts the next compare request to this window.
				if (_sameNameModeSheetIndex < AddinManager.GetInstance().EngineSameName.MasterSheets.Count)
				{
					AddinManager.GetInstance().EngineSameName.AsyncDispatcher.PostCallback("CW_PROGRESS_SAME_NAME_START1", delegate (object param)
					{
						this.labelInfoStep.Text = Localization.ui.progressTextComparing;
						FormProgress.MsgSameNameCommand.PostMessage(this.Handle, (IntPtr)(int)SameNameMacroActions.smaComparing, IntPtr.Zero);
					}, null, 100);
				}
				else
				{
					this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
					this.DialogResult = DialogResult.OK;
					this.Close();
				}


			}
			else
				// batch
			{
				this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
				this.DialogResult = DialogResult.OK;

				// Above 1000 changed cells the user may choose No, which turns the already set OK
				// into Cancel and sets the Cancel flag before the close.
				if (_batchModeCellsCount > 1000)
				{
					this.buttonCancel.Enabled = false;

					var dlgRes = Messages.ShowQuestion(AddinImages.compare_worksheets_batch_all_16_64, string.Format(CompareWorksheets.Localization.messages.msgManyCellsBatchQuestion, _batchModeCellsCount), Localization.strings.ProductNameShortBatch, MessageBoxButtons.YesNo);

					if (dlgRes == DialogResult.No)
					{
						this.DialogResult = DialogResult.Cancel;
						Cancel = true;
					}
				}
				this.Close();
			}

			DisconnectAppEvents(sender as MakeDiffsApp);
		}

		/// <summary>
		/// Reports a failure by posting the pending id for compare or rollback runs, while a batch
		/// run closes with Abort. Events are disconnected in every case, and only the rollback id
		/// is cleared here.
		/// </summary>
		private void App_OnError(object sender, OnErrorEventArgs e)
		{
			AddinManager.Logger.AddMessage("App_OnError. Error=" + e.Error.Message);

			if ((sender as MakeDiffsApp).Mode == MakeDifsModes.Comparing)
			{
				WinAPI.PostMessageCheckUnicode(AddinManager.GetInstance().Engine.Handle, this._messageCompareComplete.ToInt32(), IntPtr.Zero, IntPtr.Zero);
			}
			else
				if ((sender as MakeDiffsApp).Mode == MakeDifsModes.Rollback)
			{
				WinAPI.PostMessageCheckUnicode(AddinManager.GetInstance().Engine.Handle, this._messageCompareRollbackDone.ToInt32(), IntPtr.Zero, IntPtr.Zero);
				this._messageCompareRollbackDone = IntPtr.Zero;
			}
			else
				if ((sender as MakeDiffsApp).Mode == MakeDifsModes.Batch)
			{
				this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
			DisconnectAppEvents(sender as MakeDiffsApp);
		}

		/// <summary>
		/// Only a crashed app drops the subscription here; an ordinary cancellation is handled
		/// through the progress events.
		/// </summary>
		private void App_OnCompareCancelled(object sender, OnCompareCancelledEventArgs e)
		{
			AddinManager.Logger.AddMessage("App_OnCompareCancelled. IsAppCrashed=" + e.IsAppCrashed.ToString());
			if (e.IsAppCrashed)
			{
				DisconnectAppEvents(sender as MakeDiffsApp);
			}
		}

		#endregion

		/// <summary>
		/// A user close is always refused: while no cancel is pending it disables the button, and
		/// once one is pending it turns the cancel text dark red. For any close that reaches this
		/// handler, the cancel text is shown and Cancel is set; programmatic closes elsewhere
		/// detach the handler first, so they skip this.
		/// </summary>
		void OnProgressFormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{ // block cancel 
				if (!FormProgress.Cancel)
				{
					e.Cancel = true;

					this.buttonCancel.Enabled = false;
				}
				else
				{
					e.Cancel = true;
					if (!string.IsNullOrEmpty(FormProgress.CancelText))
					{
						this.labelInfoStep.Text = FormProgress.CancelText;
						this.labelInfoStep.ForeColor = Color.DarkRed;
					}
				}
			}
			if (!string.IsNullOrEmpty(FormProgress.CancelText))
			{
				this.labelInfoStep.Text = FormProgress.CancelText;
			}
			FormProgress.Cancel = true;
		}

		/// <summary>
		/// Requests cancellation and, if a run is connected, asks the engine for the current mode
		/// (0 single, 1 batch, any other same-name) to cancel. Errors from Cancel are swallowed,
		/// and the flag set above is still forwarded by the progress handler.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			AddinManager.Logger.AddMessage("buttonCancel_Click");
			this.buttonCancel.Enabled = false;

			if (!string.IsNullOrEmpty(FormProgress.CancelText))
			{
				this.labelInfoStep.Text = FormProgress.CancelText;
			}
			FormProgress.Cancel = true;
			if (this._diffsAppEventsConnected)
			{
				try
				{
					if (_mode == 0)
						AddinManager.GetInstance().Engine.DiffApp.Cancel();
					else
						if (_mode == 1)
						AddinManager.GetInstance().EngineBatch.DiffApp.Cancel();
					else
						AddinManager.GetInstance().EngineSameName.DiffApp.Cancel();
				}
				catch { }
			}
		}

		/// <summary>
		/// KeyPreview is on, so Esc reaches this handler from any control; it acts only while the
		/// cancel button is enabled.
		/// </summary>
		private void FormProgress_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape && this.buttonCancel.Enabled)
			{
				buttonCancel_Click(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Modes 1 and 2 start work once the dialog is visible: a dispatcher callback saves the
		/// workbooks, sets the step text and posts the start message (WParam 0) to this window.
		/// Mode 0 starts nothing here and waits for cmdStartComparer or cmdStartRollback.
		/// </summary>
		private void FormProgress_Shown(object sender, EventArgs e)
		{
			if (_mode == 1)
			{
				AddinManager.GetInstance().EngineBatch.AsyncDispatcher.PostCallback("CW_PROGRESS_BATCH_START", delegate (object param)
				{
					AddinManager.GetInstance().EngineBatch.SaveWorkbooks();

					this.labelInfoStep.Text = Localization.ui.progressTextComparing;

					FormProgress.MsgBatchCommand.PostMessage(this.Handle, IntPtr.Zero, IntPtr.Zero);
				}, null, 100); // 100 - critical
			}
			else
			if (_mode == 2)
			{
				AddinManager.GetInstance().EngineSameName.AsyncDispatcher.PostCallback("CW_PROGRESS_SAME_NAME_START", delegate (object param)
				{
					AddinManager.GetInstance().EngineSameName.SaveWorkbooks();

					this.labelInfoStep.Text = Localization.ui.progressTextComparing;

					FormProgress.MsgSameNameCommand.PostMessage(this.Handle, IntPtr.Zero, IntPtr.Zero);
				}, null, 100); // 100 - critical
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: a filling panel with the step label, count label and bar sits above a
		/// bottom panel with the Cancel button; it also wires up the closing, shown, key and click
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelControls = new ObroVik.AddIns.AdxControls.Panel();
			this.labelInfoCount = new ObroVik.AddIns.AdxControls.Label();
			this.labelInfoStep = new ObroVik.AddIns.AdxControls.Label();
			this.progressBarTotal = new ObroVik.AddIns.AdxControls.ProgressBar();
			this.panelBottom = new ObroVik.AddIns.AdxControls.Panel();
			this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
			this.panelControls.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControls
			// 
			this.panelControls.Controls.Add(this.labelInfoCount);
			this.panelControls.Controls.Add(this.labelInfoStep);
			this.panelControls.Controls.Add(this.progressBarTotal);
			this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControls.Location = new System.Drawing.Point(0, 0);
			this.panelControls.Name = "panelControls";
			this.panelControls.PanelType = (ObroVik.AddIns.AdxControls.PanelType)1;
			this.panelControls.Size = new System.Drawing.Size(498, 104);
			this.panelControls.TabIndex = 0;
			this.panelControls.Text = null;
			// 
			// labelInfoCount
			// 
			this.labelInfoCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelInfoCount.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelInfoCount.LabelType = (ObroVik.AddIns.AdxControls.LabelType)1;
			this.labelInfoCount.Location = new System.Drawing.Point(353, 30);
			this.labelInfoCount.Name = "labelInfoCount";
			this.labelInfoCount.Size = new System.Drawing.Size(115, 15);
			this.labelInfoCount.TabIndex = 6;
			this.labelInfoCount.Text = null;
			this.labelInfoCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelInfoCount.Visible = false;
			// 
			// labelInfoStep
			// 
			this.labelInfoStep.AutoSize = true;
			this.labelInfoStep.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelInfoStep.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelInfoStep.LabelType = (ObroVik.AddIns.AdxControls.LabelType)1;
			this.labelInfoStep.Location = new System.Drawing.Point(30, 30);
			this.labelInfoStep.Name = "labelInfoStep";
			this.labelInfoStep.Size = new System.Drawing.Size(14, 15);
			this.labelInfoStep.TabIndex = 5;
			this.labelInfoStep.Text = "{0}";
			// 
			// progressBarTotal
			// 
			this.progressBarTotal.Location = new System.Drawing.Point(30, 55);
			this.progressBarTotal.Name = "progressBarTotal";
			this.progressBarTotal.Size = new System.Drawing.Size(438, 23);
			this.progressBarTotal.Step = 0;
			this.progressBarTotal.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.progressBarTotal.TabIndex = 4;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 104);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.PanelType = (ObroVik.AddIns.AdxControls.PanelType)1;
			this.panelBottom.Size = new System.Drawing.Size(498, 44);
			this.panelBottom.TabIndex = 1;
			this.panelBottom.Text = null;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Badge = -1;
			this.buttonCancel.BadgeImage = null;
			this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonCancel.ButtonType = (ObroVik.AddIns.AdxControls.ButtonType)1;
			this.buttonCancel.DisabledBadgeImage = null;
			this.buttonCancel.DisabledImage = null;
			this.buttonCancel.DisableTableStyle = false;
			this.buttonCancel.Image = null;
			this.buttonCancel.ImageSprite = null;
			this.buttonCancel.Location = new System.Drawing.Point(393, 9);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.WithArrow = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormProgress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(498, 148);
			this.Controls.Add(this.panelControls);
			this.Controls.Add(this.panelBottom);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormProgress";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Compare Worksheets";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnProgressFormClosing);
			this.Shown += new System.EventHandler(this.FormProgress_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormProgress_KeyDown);
			this.panelControls.ResumeLayout(false);
			this.panelControls.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
