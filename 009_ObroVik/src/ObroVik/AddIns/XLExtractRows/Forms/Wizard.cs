/*
 * Runs a multi-step Excel data-extraction wizard whose DevExpress tab pages have hidden headers
 * and are walked by TabIndex through Next and Back, with Finish starting the extraction. The Next,
 * Back and Finish Click handlers do nothing themselves: they invoke delegate fields that
 * UpdateInfoPanelsState connects or clears from the registration, activation and trial-day state,
 * so an expired trial leaves those buttons inert. Leaving the range-selection page parses,
 * validates and stores the typed address in pcMain_SelectedPageChanging, cancelling the move and
 * warning on add-in exceptions. The constructor captures the current Excel selection, skin and
 * licensing state, and the finalizer releases the COM ranges held in fields.
 */
#pragma warning disable 1591

namespace ObroVik.AddIns.XLExtractRows.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using ObroVik.AddIns.Common;
	using ObroVik.AddIns.Common.Windows;
	using ObroVik.AddIns.Common.XL;
	using ObroVik.AddIns.DoWithBookmarks2.Forms;
	using ObroVik.AddIns.Templates;
	using ObroVik.AddIns.Templates.Localization;
	using ObroVik.AddIns.XLExtractRows.Config;
	using DevExpress;
	using DevExpress.Utils;
	using DevExpress.XtraTab;
	using Microsoft.Office.Interop.Excel;
	using Microsoft.Win32;

	/// <summary>
	/// Class with the Wizard form's definition and mechanics for all the Wizard's steps.
	/// </summary>
	internal partial class Wizard : DevExpress.XtraEditors.XtraForm
	{
		#region Constructor

		/// <summary>
		/// Constructor of the Wizard.
		/// </summary>
		/// <param name="threadInfo">AdxThreadInfo provides common info for all classes at an add-in's ActiveX thread</param>
		internal Wizard(AdxThreadInfo threadInfo)
		{
			// Both addresses start empty, so the first non-empty address accepted on the range
			// page differs from the old one and reaches SetBaseRange.
			BaseRangeAddress = string.Empty;
			BaseRangeAddress_old = string.Empty;
			boResultToSameWorkbook = true;
			headerCheckEditLocationOffset = new Point(0, 0);

			// The wait cursor covers all setup and is restored in the finally block even when
			// initialization throws.
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// Registers the skin assembly before InitializeComponent so its skins are
				// available to the controls created there.
				DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);
				this.InitializeComponent();

				// Two image tooltips are built and attached to the two info icons, and both icons
				// share toolTipController2.
				SuperToolTip tooltip1 = new SuperToolTip();
				ToolTipItem item1 = new ToolTipItem();

				SuperToolTip tooltip2 = new SuperToolTip();
				ToolTipItem item2 = new ToolTipItem();

				pictureEdit2.EditValue = TooltipRes.Tooltip_Info_11x11;
				item1.Appearance.Image = TooltipRes.extract_data_transpose;
				item1.Appearance.Options.UseImage = true;
				item1.Image = TooltipRes.extract_data_transpose;

				pictureEdit1.EditValue = TooltipRes.Tooltip_Info_11x11;
				item2.Appearance.Image = TooltipRes.Extract_data_group;
				item2.Appearance.Options.UseImage = true;
				item2.Image = TooltipRes.Extract_data_group;

				tooltip1.Items.Add(item1);
				this.pictureEdit2.SuperTip = tooltip1;
				this.pictureEdit2.ToolTipController = this.toolTipController2;

				tooltip2.Items.Add(item2);
				this.pictureEdit1.SuperTip = tooltip2;
				this.pictureEdit1.ToolTipController = this.toolTipController2;



				this.InitializeImages();
				// The CheckEdit repository item added to the tree list is kept as headerCheckEdit.
				this.headerCheckEdit = (DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)this.tblDisplayColumns.RepositoryItems.Add("CheckEdit");

				// On Excel versions of at least 15 the form is kept topmost and its owner is
				// changed; WndProc applies the same version test when the application is activated
				// or deactivated.
				if ((int)adxExcelUtils.Application.appVersion >= 15)
				{
					this.TopMost = true;
					adxExcelUtils.ChangeFormOwner(this);
				}
				else
				{
					this.TopMost = false;
				}

				// set skin
				this.currentSkin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
				this.ApplyDefaultSkinStyle();

				// Each change of the default look-and-feel re-runs ApplyDefaultSkinStyle,
				// reloading the background for the new skin name.
				DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += this.DefaultLookAndFeel_StyleChanged;

				// Stores the design-time vertical positions of the formatting options controls.
				this.in_lblOptionsFormatting_Y = this.lblOptionsFormatting.Location.Y;
				this.in_checkShowHeaders_Y = this.checkShowHeaders.Location.Y;
				this.in_checkAutoFit_Y = this.checkAutoFit.Location.Y;
				this.in_checkSkipEmpty_Y = this.checkSkipEmpty.Location.Y;

				// Maps each tab page to its label in the step panel; Wizard_RefreshCaption indexes
				// this map with the selected page, so a selectable page without an entry makes it
				// throw KeyNotFoundException.
				this.arrTabPageLabels = new Dictionary<DevExpress.XtraTab.XtraTabPage, Control>
				{
					{ this.tsWelcome, this.WelcomeStepLabel },
					{ this.tsSelectFirstRange, this.SelectFirstRangeStepLabel },
					{ this.tsDisplayColumns, this.KeyColumnsStepLabel },
					{ this.tsKeyColumns, this.OptionsStepLabel },
					{ this.tsResultOptions, this.ResultOptionsStepLabel },
					{ this.tsFinish, this.FinishStepLabel },
				};

				this.AdxAddin = AddinModule.CurrentInstance;

				this.l2c = new DoList2Cards();

				// The direct cast throws InvalidCastException if the current Excel selection is
				// not a Range.
				this.StartingRange = (Range)ObroVik.AddIns.Common.XL.adxExcelUtils.Application.Selection;
				this.LoadFormOptions();

				// Licensing state, initial page, buttons and caption are set up only after the
				// form options have been loaded.
				this.InitializeUserObjects(threadInfo);
				this.SetDpiScaling();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion

		/// <summary>
		/// Runs when the form is garbage collected, releasing the COM references held for the
		/// starting selection and the extract range and clearing each field.
		/// </summary>
		~Wizard()
		{
			this.AdxAddin = null;
			if (null != this.StartingRange)
			{
				ObroVik.AddIns.Common.adxUtils.ReleaseComObject(this.StartingRange);
				this.StartingRange = null;
			}

			if (null != this.rangeExtractRows)
			{
				ObroVik.AddIns.Common.adxUtils.ReleaseComObject(this.rangeExtractRows);
				this.rangeExtractRows = null;
			}
		}


		/// <summary>
		/// Copies the welcome page's title image into all five step title picture boxes, the
		/// welcome box included.
		/// </summary>
		private void InitializeImages()
		{
			var big_image = this.WelcomeTitleImage.Image;
			PictureBox[] arrPictureBoxes = new[]
									{
										this.WelcomeTitleImage, this.SelectFirstRangeTitleImage, this.ResultOptionsTitleImage,
										this.KeyColumnsTitleImage, this.DisplayColumnsTitleImage
									};

			Array.ForEach(arrPictureBoxes, item =>
											{
												item.Image = big_image;
											});
		}

		/// <summary>
		/// Set the default Skin style for the Wizard form.
		/// </summary>
		private void ApplyDefaultSkinStyle()
		{
			string skinName = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName;
			// The resource key is the skin name plus a suffix, e.g. skin "Metro" gives
			// "Metro_wizard_big_bg"; ResourceManager.GetObject returns null for a missing key,
			// which clears the background image.
			string key = string.Format("{0}_{1}", skinName, "wizard_big_bg");

			Bitmap backImage = (Bitmap)global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(key, global::AddIns.Templates.Properties.Resources.Culture);
			this.BackgroundImage = backImage;

			this.ApplyMetroSkinStyle();
		}

		/// <summary>
		/// Tree list geometry is measured before ApplyWizardAppearance and before pcMain is
		/// resized, so the gap right of the tree list reflects the designed layout.
		/// </summary>
		private void ApplyMetroSkinStyle()
		{
			// Padding for the display's TreeLists bounds to align
			this.DisplayColumnsTablePanel.Padding = new Padding(0);

			var treeListStart = this.DisplayColumnsTablePanel.Left;
			var treeListWidth = this.DisplayColumnsTablePanel.Width;
			var treeListPaddingRight = this.pcMain.Width - this.DisplayColumnsTablePanel.Right;

			adxSkinXL.MetroSkin.ApplyWizardAppearance(this, treeListStart, treeListWidth);
			this.pcMain.Width = this.pnlNavigation.Width;
			// Right padding of the navigation panel is the measured gap plus one pixel, aligning
			// the buttons with the tree list's right edge after pcMain is narrowed to the panel
			// width.
			this.pnlNavigation.Padding = new Padding(this.pnlNavigation.Padding.Left, this.pnlNavigation.Padding.Top, (treeListPaddingRight + 1), this.pnlNavigation.Padding.Bottom);

			foreach (var tree in new[] { this.tblDisplayColumns })
			{
				// Focused row and cell reuse the normal row text colour, so focus does not
				// recolour the text.
				tree.Appearance.FocusedRow.ForeColor = tree.Appearance.Row.ForeColor;
				tree.Appearance.FocusedRow.Options.UseForeColor = false;
				tree.Appearance.FocusedCell.ForeColor = tree.Appearance.Row.ForeColor;
				tree.Appearance.FocusedCell.Options.UseForeColor = false;
			}
		}

		/// <summary>
		/// Update the Wizard's appearance when the Skin has changed.
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e)
		{
			// Same path as construction, so a skin change only swaps the background and reapplies
			// the layout styling.
			this.ApplyDefaultSkinStyle();
		}

		protected override void WndProc(ref Message msg)
		{
			// WParam is non-zero when the application is being activated; on the matching Excel
			// versions a visible wizard becomes topmost and is shown again then, and drops topmost
			// on deactivation. The message always continues to base.WndProc.
			if (WM_ACTIVATEAPP == msg.Msg)
			{
				if ((int)adxExcelUtils.Application.appVersion >= 15)
				{
					bool activated = (int)msg.WParam != 0;
					if (this.Visible)
					{
						if (activated)
						{
							this.TopMost = true;
							base.Show();
						}
						else
						{
							this.TopMost = false;
						}
					}
				}

			}
			base.WndProc(ref msg);
		}

		private void InitializeUserObjects(AdxThreadInfo threadInfo)
		{
			// Tab headers are hidden, so pages change only through the navigation code.
			this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.pcMain.SelectedTabPage = this.tsWelcome;

			// The label's designer text is a format string whose {0} receives the current year.
			this.WelcomeCopyrightLabel.Text = string.Format((string)this.WelcomeCopyrightLabel.Text, (int)DateTime.Today.Year);
			this.lblVersion.Text = Consts.ProductVersion.ToString();

			bool boRegularVersion = false;

			this.UpdateInfoPanelsState(threadInfo);

			// Registered and activated users skip the welcome page and start on range selection;
			// boRegularVersion then picks the suffix from RegSuffixes for the support link.
			if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion)
			{
				boRegularVersion = true;
				this.pcMain.SelectedTabPage = this.tsSelectFirstRange;
			}
			else
			{
				this.pcMain.SelectedTabPage = this.tsWelcome;
			}

			this.lblHomePage.Links[0].LinkData = "http://www.suite-vendor.example/excel-suite/index.php";
			// Each query value is escaped with EscapeDataString, then the whole URL with
			// EscapeUriString; the version value joins the product version, registration suffix, a
			// fixed tag and Excel's version.
			this.lblSupportPage.Links[0].LinkData = System.Uri.EscapeUriString(string.Format("http://www.suite-vendor.example/support/index.php?addin={0}&version={1}",
					System.Uri.EscapeDataString("rowextractor.net"),
					System.Uri.EscapeDataString(string.Format("{0}{1}{2}/{3}",
															Consts.ProductVersion.ToString(),
															Consts.RegSuffixes[boRegularVersion],
															"TB",
															adxExcelUtils.Application.ProductVersion)))
				);

			this.RefreshButtons();
			this.Wizard_RefreshCaption(this.pcMain.SelectedTabPage);
		}

		private void DisconnectButtonHandlers()
		{
			// Delegate.RemoveAll drops every copy of each internal handler and returns null when
			// none remain, which makes the button Click handlers do nothing.
			this.btnNextClickHandler = (EventHandler)System.Delegate.RemoveAll(this.btnNextClickHandler, new EventHandler(this.internalNextClick));
			this.btnBackClickHandler = (EventHandler)System.Delegate.RemoveAll(this.btnBackClickHandler, new EventHandler(this.internalBackClick));
			this.btnFinishClickHandler = (EventHandler)System.Delegate.RemoveAll(this.btnFinishClickHandler, new EventHandler(this.internalFinishClick));
		}

		private void ConnectButtonHandlers()
		{
			// Disconnecting first keeps exactly one copy of each handler, so one click moves only
			// one page however often this is called.
			this.DisconnectButtonHandlers();

			this.btnNextClickHandler += new EventHandler(this.internalNextClick);
			this.btnBackClickHandler += new EventHandler(this.internalBackClick);
			this.btnFinishClickHandler += new EventHandler(this.internalFinishClick);

		}


		/// <summary>
		/// Make preparations before processing source data and start processing.
		/// </summary> 
		private void Processdata()
		{
			// The tab change may be cancelled by pcMain_SelectedPageChanging; the check below
			// stops processing if the finish page did not become current.
			this.pcMain.SelectedTabPage = this.tsFinish;

			if (this.pcMain.SelectedTabPage != this.tsFinish)
				return;

			using (AdxThreadInfo threadInfo = new AdxThreadInfo())
			{
				// Unregistered or unactivated copies with fewer than one trial day return here
				// without starting the extraction or setting DialogResult.
				if (!threadInfo.RegisteredVersion || !threadInfo.ActivatedVersion)
				{
					if (threadInfo.TrialDays < 1)
					{
						return;
					}
				}
			}

			try
			{
				// Success closes with OK; an add-in warning is shown and gives Cancel; any other
				// exception sets Cancel and is rethrown with its stack.
				this.StartExtract();
				this.DialogResult = DialogResult.OK;
			}
			catch (EAdxExcelAddinWarning ex)
			{
				Messages.ShowWarning(ex.Message, "Extract Data");
				this.DialogResult = DialogResult.Cancel;
			}
			catch (Exception)
			{
				this.DialogResult = DialogResult.Cancel;
				throw;
			}
		}

		/// <summary>
		/// Switch on the next page in the Wizard.
		/// </summary>
		private void GotoNextPage()
		{
			XtraTabPage tabPageToActivate = null;

			// Scans forward for the first visible page, using TabIndex as the position in
			// TabPages, so each page's TabIndex must match its place in the collection. With no
			// later visible page nothing changes.
			for (int index = this.pcMain.SelectedTabPage.TabIndex + 1; index < this.pcMain.TabPages.Count; index++)
			{
				if (!this.pcMain.TabPages[index].PageVisible)
					continue;

				tabPageToActivate = this.pcMain.TabPages[index];
				break;
			}

			if (null != tabPageToActivate && tabPageToActivate.TabIndex > this.pcMain.SelectedTabPage.TabIndex)
			{
				this.pcMain.SelectedTabPage = tabPageToActivate;
			}
		}

		/// <summary>
		/// Switch on the previous page in the Wizard.
		/// </summary>
		private void GotoPrevPage()
		{
			XtraTabPage tabPageToActivate = null;

			// Mirror of GotoNextPage: scans backward to index 0 and stays on the current page when
			// no earlier page is visible.
			for (int index = this.pcMain.SelectedTabPage.TabIndex - 1; index >= 0; index--)
			{
				if (!this.pcMain.TabPages[index].PageVisible)
					continue;

				tabPageToActivate = this.pcMain.TabPages[index];
				break;
			}

			if (null != tabPageToActivate && tabPageToActivate.TabIndex < this.pcMain.SelectedTabPage.TabIndex)
			{
				this.pcMain.SelectedTabPage = tabPageToActivate;
			}
		}

		/// <summary>
		/// Toggle the visibility and state of the Wizard's buttons depending on the Wizard's current step.
		/// </summary>
		private void RefreshButtons()
		{
			// Every call first restores the default button state, so each page branch lists only
			// its differences.
			this.btnBack.Visible = true;
			this.btnBack.Enabled = true;
			this.btnNext.Visible = true;
			this.btnFinish.Visible = false;
			this.btnCancel.Visible = true;
			this.bar1.Visible = true;
			this.btnStop.Visible = false;

			if (this.pcMain.SelectedTabPage == this.tsWelcome)
			{
				// The welcome page has no earlier step, so Back is disabled and Next gets focus.
				this.btnBack.Enabled = false;

				this.ActiveControl = this.btnNext;
			}
			else if (this.pcMain.SelectedTabPage == this.tsResultOptions)
			{
				this.btnNext.Visible = false;
				this.btnFinish.Enabled = true;
				this.btnFinish.Visible = true;
			}
			else if (this.pcMain.SelectedTabPage == this.tsFinish)
			{
				this.btnBack.Visible = false;
				this.btnNext.Visible = false;
				this.btnFinish.Visible = false;
				this.btnCancel.Visible = false;
				this.bar1.Visible = false;

				// While processing runs only Stop is visible; it becomes the form's CancelButton
				// with DialogResult None, so Escape triggers Stop without closing the form.
				this.btnStop.Text = "Stop";
				this.btnStop.DialogResult = DialogResult.None;
				this.CancelButton = this.btnStop;
				this.btnStop.Visible = true;
			}
		}

		/// <summary>
		/// Activate the Wizard for a fully functional use.
		/// </summary>
		private void ActivateProduct()
		{
			// The threading timer fires at once and then every 1000 ms on a thread-pool thread
			// while the blocking Method2 call runs, and is disposed when it returns; buttons are
			// refreshed after the panels are updated.
			System.Threading.Timer timer = new System.Threading.Timer(new System.Threading.TimerCallback(TimerProc));
			timer.Change(0, 1000);
			try
			{
				using (AdxThreadInfo threadInfo = new AdxThreadInfo())
				{
					threadInfo.AppObject.Method2("IxneNex.com Ultimate Suite for Microsoft Excel", Consts.ProductHelpFilePath, "Excel");
					this.UpdateInfoPanelsState(threadInfo);
				}
			}
			finally
			{
				timer.Dispose();
			}

			this.RefreshButtons();
		}

		private void TimerProc(object state)
		{
			// Called from the timer thread during activation.
			WinAPI.ChildWindowTopMost("#32770");
		}

		/// <summary>
		/// Update the Wizard controls appearance depending on the activation state of the Wizard.
		/// </summary>
		/// <param name="thr">AdxThreadInfo provides common info for all classes at an add-in's ActiveX thread</param>
		private void UpdateInfoPanelsState(AdxThreadInfo thr)
		{
			// Handlers start disconnected and are reconnected only for registered and activated
			// users or when at least one trial day is left.
			this.DisconnectButtonHandlers();

			if (thr.RegisteredVersion && thr.ActivatedVersion)
			{
				this.lblRegInfo2.Text = thr.InfRec;
				this.lblRegInfo4.Text = thr.DataPtr;

				this.ConnectButtonHandlers();

				this.btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
				this.pnlRegistrationInfo.Visible = true;
				this.pnlTrialInfo.Visible = false;
			}
			else
			{
				if (thr.TrialDays >= 1)
				{
					// For example 3 remaining days gives "3 days left" in red, while 8 days keeps
					// the existing colour.
					this.WelcomeTrialInfoLabel.Text = string.Format("Fully functional trial version: {0} days left", (thr.TrialDays));
					if (thr.TrialDays <= 5)
					{
						this.WelcomeTrialInfoLabel.ForeColor = Color.Red;
					}
					this.ConnectButtonHandlers();
				}
				else
				{
					this.WelcomeTrialInfoLabel.Text = "Your trial period has expired.";
					this.WelcomeTrialInfoLabel.Font = new System.Drawing.Font(this.WelcomeTrialInfoLabel.Font, System.Drawing.FontStyle.Bold);
					this.WelcomeTrialInfoLabel.ForeColor = Color.Red;

					// An expired trial leaves the handlers disconnected and hides Next, Back and
					// Finish; the Reg button stays visible for activation.
					this.DisconnectButtonHandlers();
					this.btnNext.Visible = false;
					this.btnBack.Visible = false;
					this.btnFinish.Visible = false;
				}

				this.btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
				this.pnlRegistrationInfo.Visible = false;
				this.pnlTrialInfo.Visible = true;
			}
		}

		/// <summary>
		/// Show the Special Offer dialog.
		/// </summary>
		/// <param name="thr">AdxThreadInfo provides common info for all classes at an add-in's ActiveX thread</param>
		/// <param name="key">Registry Key object</param>
		/// <returns>Returns true if the product is activated successfully</returns>
		private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, RegistryKey key)
		{
			// Without a registry key or with no trial days left, control falls to the trial form
			// at the end. With 1 to 3 days the special offer runs on every call and true is
			// returned; with 4 or 5 days the trial form decides.
			if (null != key && thr.TrialDays > 0)
			{
				if (thr.TrialDays <= 10)
				{

					if (thr.TrialDays <= 3)
					{
						specialOffer.Execute();
					}
					else if (thr.TrialDays > 5)
					{
						// With 6 to 10 days a stored counter runs 0 to 4: calls at 0–3 only
						// increment it, the call that finds 4 runs the offer and resets it, so the
						// offer appears on every fifth call; these calls return true.
						int count = Convert.ToInt32(key.GetValue("StartsCount", (int)0));
						if (count >= 4)
						{
							specialOffer.Execute();
							count = 0;
						}
						else
						{
							count++;
						}
						key.SetValue("StartsCount", count, RegistryValueKind.DWord);
					}
					else
					{
						if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
							return true;

						return false;
					}
				}
				else if (null == key.GetValue("StartedDate") ||
							Convert.ToDateTime(key.GetValue("StartedDate", System.DateTime.Today), System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat) != System.DateTime.Today)
				{
					if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
					{
						key.SetValue("StartedDate", System.DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat), RegistryValueKind.String);

						return true;
					}
					return false;
				}

				return true;
			}

			if (thr.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
				return true;

			return false;
		}

		private static void CheckInputData()
		{
			Microsoft.Office.Interop.Excel.Range sourceRange = null;
			Microsoft.Office.Interop.Excel.Range currentRegion = null;
			Microsoft.Office.Interop.Excel.Worksheet activeWorksheet = null;

			try
			{
				activeWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;
				// A protected sheet yields a warning whose text depends on whether the Excel
				// version is at least 12.
				if (activeWorksheet.ProtectContents)
				{
					throw new EAdxExcelAddinWarning(((int)adxExcelUtils.Application.appVersion >= 12 ) ? messages.ProtectedSheet : messages.ProtectedSheetExcel2000);
				}

				try
				{
					// A selection that is not a Range, or whose CurrentRegion cannot be read,
					// becomes a user warning instead of the original exception.
					sourceRange = (Microsoft.Office.Interop.Excel.Range)adxExcelUtils.Application.Selection;
					currentRegion = sourceRange.CurrentRegion;
				}
				catch
				{
					throw new EAdxExcelAddinWarning("Extract Data cannot process this selection!\nSelect a single cell within a data range and try again.");
				}
			}
			finally
			{
				// All three COM references are released in finally, whether the checks pass or
				// throw.
				ObroVik.AddIns.Common.adxUtils.ReleaseComObject(activeWorksheet);
				ObroVik.AddIns.Common.adxUtils.ReleaseComObject(sourceRange);
				ObroVik.AddIns.Common.adxUtils.ReleaseComObject(currentRegion);
			}
		}


		/// <summary>
		/// Calculates a relative position of a child window
		/// </summary>
		/// <param name="Ctrl">Window's handle</param>
		/// <param name="R">Relative position</param>
		internal void CalcPosition(Control Ctrl, ref WinAPI.RECT R)
		{
			R.Left = 0; R.Right = 0;
			System.Drawing.PointF Fact = new System.Drawing.PointF(1, 1); ;

			IntPtr hDesktop = IntPtr.Zero;
			// When the child window is found R receives its screen rectangle; otherwise Left and
			// Right stay 0 and Top keeps the caller's value.
			hDesktop = WinAPI.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
			if (hDesktop != IntPtr.Zero)
				WinAPI.GetWindowRect(hDesktop, out R);

			System.Drawing.Graphics g = Ctrl.CreateGraphics();
			try
			{
				// DPI divided by 72 converts pixels to points; at 96 DPI the factor is about
				// 1.333.
				Fact.X = g.DpiX / 72;
				Fact.Y = g.DpiY / 72;
			}
			finally
			{
				g.Dispose();
			}

			WinAPI.RECT ControlRect = new WinAPI.RECT();
			WinAPI.GetWindowRect(Ctrl.Handle, out ControlRect);

			// Offsets are measured from the child window's top-left and converted to points; e.g.
			// control left 500, window left 100 at 96 DPI gives 400 / 1.333 = 300. Top sits 5
			// pixels below the control's bottom, and Right and Bottom keep the window's values.
			R.Left = (int)System.Math.Truncate((double)((ControlRect.Left - R.Left) / Fact.X));
			R.Top = (int)System.Math.Truncate((double)((ControlRect.Bottom - R.Top + 5) / Fact.Y));
		}

		#region Event handlers

		private void hideFormTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Once the active window's class name matches, the timer is stopped so the form is
			// hidden only once.
			if (string.Equals(WinAPI.GetClassName(WinAPI.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase))
			{
				(sender as System.Timers.Timer).Stop();
				this.Visible = false;
			}
		}

		/// <summary>
		/// Clicking the tree list moves keyboard focus to it.
		/// </summary>
		private void tblDisplayColumns_MouseClick(object sender, MouseEventArgs e)
		{
			(sender as Control).Focus();
		}

		private void internalNextClick(object sender, System.EventArgs e)
		{
			this.GotoNextPage();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// The field is null while handlers are disconnected, so Next does nothing then; Back
			// and Finish follow the same pattern.
			if (this.btnNextClickHandler != null)
			{
				this.btnNextClickHandler(sender, e);
			}
		}

		private void internalBackClick(object sender, System.EventArgs e)
		{
			this.GotoPrevPage();
		}

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			if (this.btnBackClickHandler != null)
			{
				this.btnBackClickHandler(sender, e);
			}
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			// Stop asks the extraction to halt only on the finish page, where processing runs.
			if (this.pcMain.SelectedTabPage == tsFinish)
			{
				l2c.StopExecuting();
			}
		}

		private void internalFinishClick(object sender, System.EventArgs e)
		{
			this.Processdata();
		}

		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			if (this.btnFinishClickHandler != null)
			{
				this.btnFinishClickHandler(sender, e);
			}
		}

		private void lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (e.Link.LinkData != null)
			{
				// Link data set in InitializeUserObjects is opened by the shell's default handler.
				System.Diagnostics.Process.Start((string)e.Link.LinkData);
			}
		}

		private void ShowHelp()
		{
			adxHtmlHelp.ShowHelpWithHostVersion("http://www.suite-vendor.example/extract-data-excel/howto-extract-data-excel.php?r1=view-help&r2=xl-rows-to-columns", string.Empty);
		}

		private static void ShowBuyProductPage()
		{
			System.Diagnostics.Process.Start("http://www.suite-vendor.example/purchase/index.php?r1=purchase&r2=xl-suite&r3=about");
		}

		private void btnBuyNow_Click(object sender, System.EventArgs e)
		{
			Wizard.ShowBuyProductPage();
		}

		private void btnEnterCode_Click(object sender, System.EventArgs e)
		{
			this.ActivateProduct();
		}

		private void Wizard_RefreshCaption(DevExpress.XtraTab.XtraTabPage ASelectedPage)
		{
			// The step indicator image is moved to the vertical position of the selected page's
			// step label, with layout suspended around the move.
			DevExpress.XtraEditors.LabelControl labelControl = this.arrTabPageLabels[ASelectedPage] as DevExpress.XtraEditors.LabelControl;
			if (labelControl != null)
			{
				this.StepNamesPanel.SuspendLayout();
				this.CurrentStepIndicatorImage.Location = new Point(this.CurrentStepIndicatorImage.Location.X, labelControl.Location.Y);
				this.StepNamesPanel.ResumeLayout(false);
			}

			if (ASelectedPage == this.tsWelcome)
			{
				this.Text = string.Format("{0}{1}", Consts.ProductNameWithCollectionName, "");
			}
			else if (ASelectedPage.TabIndex > this.tsWelcome.TabIndex && ASelectedPage.TabIndex < this.tsResultOptions.TabIndex)
			{
				this.Text = string.Format("{0}: {1}", "Extract Data for Microsoft Excel", ((Control)ASelectedPage).Text) ?? "";
			}
			else if (ASelectedPage == this.tsResultOptions)
			{
				this.Text = string.Format("{0}: Final step", "Extract Data for Microsoft Excel") ?? "";
			}
			else
			{
				this.Text = string.Format("{0}{1}", "Extract Data for Microsoft Excel", "");
			}
		}

		/// <summary>
		/// boGroup selects group or row mode and enables only that mode's choices, while boMultiple
		/// sets one/multi identically in both pairs. inGroupIndex is one-based, e.g. 2 selects
		/// combo index 1; 0 or less leaves the combo unchanged.
		/// </summary>
		private void SetActions(bool boGroup, int inGroupIndex, bool boMultiple)
		{
			this.chLevel1_Group.EditValue = boGroup;
			this.chLevel1_Row.EditValue = !boGroup;

			this.comboGroup.Enabled = boGroup;
			this.chLevel2_GroupOne.Enabled = boGroup;
			this.chLevel2_GroupMulti.Enabled = boGroup;
			this.chLevel2_RowOne.Enabled = !boGroup;
			this.chLevel2_RowMulti.Enabled = !boGroup;

			this.chLevel2_GroupOne.EditValue = !boMultiple;
			this.chLevel2_GroupMulti.EditValue = boMultiple;
			this.chLevel2_RowOne.EditValue = !boMultiple;
			this.chLevel2_RowMulti.EditValue = boMultiple;

			if (inGroupIndex > 0)
			{
				this.comboGroup.SelectedIndex = inGroupIndex - 1;
			}
		}

		/// <summary>
		/// Same enabling rules as SetActions, without touching any values.
		/// </summary>
		private void SetActions4Groups(bool boGroup)
		{
			this.comboGroup.Enabled = boGroup;
			this.chLevel2_GroupOne.Enabled = boGroup;
			this.chLevel2_GroupMulti.Enabled = boGroup;
			this.chLevel2_RowOne.Enabled = !boGroup;
			this.chLevel2_RowMulti.Enabled = !boGroup;
		}
		#endregion

		private void pcMain_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
		{
			// Only forward moves, judged by TabIndex, are validated; moving back always succeeds.
			bool boGo = e.Page.TabIndex > e.PrevPage.TabIndex;
			if (!boGo)
				return;

			Control focusCtrl = null;

			try
			{
				if (e.PrevPage == this.tsWelcome)
				{
				}
				else if (e.PrevPage == this.tsSelectFirstRange)
				{
					focusCtrl = this.edFirstRange;
					Microsoft.Office.Interop.Excel.Range rangeIn = null;
					try
					{
						// The typed address is resolved and validated, which throws on a bad
						// range, before it is stored; the base range is rebuilt and selected in
						// Excel only when the address differs from BaseRangeAddress_old.
						rangeIn = adxRangeUtils.RangeByAddressLocal(this.edFirstRange.Text);
						this.ValidateSourceRange(rangeIn);
						this.BaseRangeAddress = this.edFirstRange.Text;

						if (this.BaseRangeAddress_old != this.BaseRangeAddress)
						{
							rangeIn = this.SetBaseRange(rangeIn);

							rangeIn.Select();
						}
					}
					finally
					{
						rangeIn = null;
					}
				}
				else if (e.PrevPage == this.tsDisplayColumns)
				{
				}
				else if (e.PrevPage == this.tsKeyColumns)
				{
				}
				else if (e.PrevPage == this.tsResultOptions)
				{
				}
				else if (e.PrevPage == this.tsFinish)
				{
				}
			}
			catch (EAdxExcelAddinException ex)
			{
				// On an add-in exception focus returns to the control that failed, selecting its
				// text or, for a tree list with no focused node, its first node.
				if (focusCtrl != null)
				{
					this.ActiveControl = focusCtrl;

					if (focusCtrl is DevExpress.XtraEditors.ButtonEdit)
					{
						var btnEditFocusCtrl = focusCtrl as DevExpress.XtraEditors.ButtonEdit;
						btnEditFocusCtrl.SelectAll();
					}
					else if (focusCtrl is DevExpress.XtraTreeList.TreeList)
					{
						var treeFocusCtrl = focusCtrl as DevExpress.XtraTreeList.TreeList;
						if (treeFocusCtrl.FocusedNode == null)
						{
							treeFocusCtrl.Nodes.FirstNode.Selected = true;
							treeFocusCtrl.FocusedNode = treeFocusCtrl.Nodes.FirstNode;
						}
					}
				}

				// The page change is cancelled in every case; warnings and the
				// fewer-than-two-cells code are shown to the user, other add-in exceptions are
				// rethrown.
				e.Cancel = true;
				if (ex is EAdxExcelAddinWarning)
				{
					Messages.ShowWarning(ex.Message, "Extract Data");
				}
				else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == (int)E_EXCEPTION_CODE.LESS_THEN_TWO_CELLS2)
				{
					Messages.ShowWarning("Please select the valid range.", "Extract Data");
				}
				else
				{
					throw;
				}
			}
			catch (Exception)
			{
				// Any other exception also cancels the change before propagating.
				e.Cancel = true;
				throw;
			}
		}
	}
}
