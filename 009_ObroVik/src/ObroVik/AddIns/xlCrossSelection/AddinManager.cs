/*
 * Adds a toggle ribbon button to Excel that, once the activation and launch checks pass, shows an
 * overlay layout over the grid panes of the active window and keeps it in step with Excel. The
 * constructor hooks the module's initialize and finalize events. The button click goes through
 * tryShowLayout, and changing LayoutEnabled either builds the layout manager hooks, the per-window
 * context and the Excel event subscriptions, or tears them down. Layout-manager callbacks and
 * Excel events update the WindowContext and then defer redraws through an async dispatcher. That
 * dispatcher exists only between connectEvents and disconnectEvents, so PostCallback does nothing
 * while the layout is off.
 */
namespace ObroVik.AddIns.xlCrossSelection
{
	using System;
	using System.Drawing;
	using ObroVik.AddIns.Common;
	using ObroVik.AddIns.XL;
	using ObroVik.MSO;
	using AdxHelper;
	using System.Collections.Generic;
	using Microsoft.Office.Interop.Excel;
	using System.Runtime.InteropServices;
	using static global::AddIns.Templates.Statistic.Statistic;
    using static ObroVik.AddIns.XL.LaunchConditions;

    public class AddinManager : IModule
	{
		#region IModule implementation
		/// <summary>
		/// Set by the constructor to the most recently constructed manager and read through
		/// Instance.
		/// </summary>
		private static AddinManager instance;
        private ADXAddinModule module;
        private ADXExcelAppEvents xlEvents;
        private ADXRibbonButton ribbonButton;
        /// <summary>
        /// Set to true in the constructor and passed to the activation check in checkActivate.
        /// </summary>
        private bool isCollection;
		private XlLayoutManager layoutManager;
		/// <summary>
		/// Assigned in onModuleAddinInitialize, and stays null when GetUserControl returns false.
		/// </summary>
		internal _Application xlApp = null;
		private bool ribbonCreated = false;
		private bool xlConnected = false;
		/// <summary>
		/// Created in connectEvents on the thread pool and disposed in disconnectEvents; null means
		/// posted callbacks are dropped.
		/// </summary>
		private AsyncDispatcher asyncDispatcher;
        /// <summary>
        /// Owned by this manager: the ActiveContext setter disposes each context it replaces.
        /// </summary>
        private WindowContext activeContext;
        private bool layoutEnabled;
        /// <summary>
        /// Base id for deferred work: updateLayout posts with this id and showLayout's hooks post
        /// with offsets +1, +2 and +3, so each kind of update gets its own id.
        /// </summary>
        private int updateActionId = 2147455232;
        internal static AddinManager Instance
        {
			get { return instance; }
		}
		/// <summary>
		/// Assigning a different context, including null, disposes the old one first; assigning the
		/// same instance does nothing, so callers can simply assign a fresh WindowContext.
		/// </summary>
		internal WindowContext ActiveContext
		{
			get { return activeContext; }
            set
            {
                if (activeContext != value)
                {
                    if (activeContext != null)
                        activeContext.Dispose();
                    activeContext = value;
                }
            }
		}
        /// <summary>
        /// Acts only on a real change: false to true runs showLayout, true to false runs
        /// hideLayout, and setting the current value again does nothing.
        /// </summary>
        internal bool LayoutEnabled
        {
			get { return layoutEnabled; }
            set
            {
                if (layoutEnabled != value)
                {
                    layoutEnabled = value;
                    if (layoutEnabled)
                        showLayout();
                    else
                        hideLayout();
                }
            }
        }

        /// <summary>
        /// Registers with EnableButtonsManager so the ribbon button can later be toggled through
        /// EnableButtons, and takes the Excel events and add-in module from the main module.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
		{
            isCollection = true;
			if (!isCollection)
			{
				// setup user options
				DisplayModeParameters.Instance = new DisplayModeParameters(adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, string.Empty));
			}
			// Enable delayed buttons
            EnableButtonsManager.Add(this);

            xlEvents = mainModule.GetEvents();
			module = mainModule.Instance;
			module.AddinInitialize += new ADXEvents_EventHandler(onModuleAddinInitialize);
			module.AddinFinalize += new ADXEvents_EventHandler(onModuleAddinFinalize);
			instance = this;
		}

		/// <summary>
		/// Guarded by xlConnected, so a repeated call neither subscribes the handlers twice nor
		/// replaces the dispatcher.
		/// </summary>
		private void connectEvents()
		{
            if (!xlConnected)
            {
                asyncDispatcher = new AsyncDispatcher();
                asyncDispatcher.UseThreadPool = true;
                xlEvents.WindowActivate += new ADXHostWindow_EventHandler(onWindowActivate);
                xlEvents.WindowDeactivate += new ADXHostWindow_EventHandler(onWindowDeactivate);
                xlEvents.SheetSelectionChange += new ADXExcelSheet_EventHandler(onSheetSelectionChange);
                xlEvents.SheetActivate += new ADXHostActiveObject_EventHandler(onSheetActivate);
                xlEvents.WorkbookOpen += new ADXHostActiveObject_EventHandler(onWorkbookOpen);
                xlConnected = true;
            }
		}

		/// <summary>
		/// Removes the Excel handlers and clears xlConnected only when connected, but disposes the
		/// dispatcher whenever one exists.
		/// </summary>
		private void disconnectEvents()
        {
            if (xlConnected)
            {
                xlEvents.WindowActivate -= new ADXHostWindow_EventHandler(onWindowActivate);
                xlEvents.SheetSelectionChange -= new ADXExcelSheet_EventHandler(onSheetSelectionChange);
                xlEvents.SheetActivate -= new ADXHostActiveObject_EventHandler(onSheetActivate);
                xlEvents.WorkbookOpen -= new ADXHostActiveObject_EventHandler(onWorkbookOpen);
                xlConnected = false;
            }
            if (asyncDispatcher != null)
            {
                asyncDispatcher.Dispose();
                asyncDispatcher = null;
            }
        }

        public static string OptionsKey
        {
			get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
		}

		/// <summary>
		/// Drops the callback silently when no dispatcher exists, that is before the first show or
		/// after the layout is hidden.
		/// </summary>
		public void PostCallback(AsyncHandler callback, object param, int delay)
        {
			if (asyncDispatcher != null)
				asyncDispatcher.PostCallback(callback, param, delay);
		}

		public void PostCallback(int id, AsyncHandler callback, object param, int delay)
		{
			if (asyncDispatcher != null)
				asyncDispatcher.PostCallback(id, callback, param, delay);
		}

		/// <summary>
		/// Runs the thread-info activation check with the statistic instance; its result gates
		/// whether the layout may be shown.
		/// </summary>
		private bool checkActivate()
        {
            return new AdxThreadInfoCheck(isCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance());
		}

		/// <summary>
		/// Returns the resulting LayoutEnabled value: if the activation check fails or the launch
		/// check does not pass, LayoutEnabled is left unchanged. A failure while counting usage is
		/// swallowed, so it never blocks showing the layout.
		/// </summary>
		private bool tryShowLayout()
        {
			if (checkActivate())
            {
                if (XL.LaunchConditions.Check(Images.cross_selection, Localization.strings.ProductNameShort, lcKind.Add_In) == CheckResult.DoesNotPass)
                    return false;

				Logger.Instance.AddMessage("Ixnenex: Try to show Cross Selection layout");
				LayoutEnabled = true;

                // Usage statistics
                try { global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.CrossSelection, global::AddIns.Templates.Statistic.IncreaseType.Count); } catch (Exception) { }
            }
            return LayoutEnabled;
		}

		/// <summary>
		/// Builds the layout manager and wires its callbacks only on first use; every call then
		/// rebuilds the window context, shows the layout and connects events.
		/// </summary>
		private void showLayout()
        {
			// first use
            if (layoutManager == null)
            {
                layoutManager = new XlLayoutManager();
                // Hands each pane's bounds and selected rectangles to the drawing action; with no
                // active context nothing is drawn.
                layoutManager.GetDrawingAreas = (action) =>
                {
                    if (ActiveContext != null)
                    {
                        foreach (GridPane pane in ActiveContext.Panes)
                            action(pane.Bounds, pane.GetSelectedRects());
                    }
                };
                // Passes the move as a delta, e.g. a move from (100,50) to (110,45) becomes
                // (10,-5).
                layoutManager.OnLocationChanged = (location1, location2) =>
                {
                    if (ActiveContext != null)
                        ActiveContext.UpdateLocation(new PointF(location2.X - location1.X, location2.Y - location1.Y));
                };
                // Passes the size change as a delta, e.g. 800x600 to 820x590 becomes (20,-10),
                // then schedules a redraw.
                layoutManager.OnSizeChanged = (size1, size2) =>
                {
                    adxUtils.WriteLine("!!! onSizeChanged", null);
                    if (ActiveContext != null)
                        ActiveContext.UpdateSize(new SizeF(size2.Width - size1.Width, size2.Height - size1.Height));
                    updateLayout();
                };
                layoutManager.OnScroll = (kind, hwnd, redraw, sci) =>
                {
                    if (ActiveContext == null)
                        return;

                    adxUtils.WriteLine("!!! onScroll, kind: " + kind.ToString(), null);
                    // Only when bit 4 of the scroll-info mask is set is nPos passed on as the new
                    // scroll position for that window.
                    if ((sci.fMask & 4) > 0)
                        ActiveContext.UpdateScroll(hwnd, sci.nPos);

                    // Zoom is handled only in a deferred callback and returns without an immediate
                    // redraw; a redraw follows only if UpdateZoom reports a change.
                    if (kind == 3) // after zooming
                    {
                        PostCallback(
                            updateActionId + 3,
                            (param) =>
                            {
                                if (ActiveContext != null && ActiveContext.UpdateZoom())
                                    updateLayout();
                            },
                            null,
                            0
                        );
                        return;
                    }
                    else if (kind == 2) // after new data set + scrolling
                    {
                        // Cached state is reset now, and after a short delay panes and zoom are
                        // re-read; the immediate updateLayout below still runs as well.
                        ActiveContext.Reset();
                        PostCallback(
                            updateActionId + 1,
                            (param) =>
                            {
                                if (ActiveContext != null)
                                {
                                    if (ActiveContext.UpdatePanes(false) || ActiveContext.UpdateZoom())
                                        updateLayout();
                                }
                            },
                            null,
                            20
                        );
                    }
                    updateLayout();
                };
                // Defers a pane refresh under its own id, and redraws only if UpdatePanes(true)
                // reports a change.
                layoutManager.OnPaint = () =>
                {
                    PostCallback(
                        updateActionId + 2,
                        (param) =>
                        {
                            if (ActiveContext != null && ActiveContext.UpdatePanes(true))
                                updateLayout();
                        },
                        null,
                        10
                    );
                };
                layoutManager.OnDpiChanged = (hwnd, dpi) =>
                {
                    // Interop: app.DpiChanged in Ixnenex dll doesn't work...
                    if (ActiveContext != null && ActiveContext.Hwnd != hwnd)
                        return;

                    // Hides, then after a delay rebuilds the context for the new DPI, shows again,
                    // and schedules a further delayed redraw.
                    layoutManager.HideLayout(false);
                    PostCallback(
                        (param) =>
                        {
                            ExcelHelper.GetActiveWindow(xlApp, wnd =>
                            {
                                ActiveContext = new WindowContext(wnd);
                            });
                            layoutManager.ShowLayout();
                            PostCallback((p) => { updateLayout(); }, null, 100);
                        },
                        null,
                        100
                    );
                };
                // Hides while backstage is open; on close, shows the layout again and redraws
                // after a delay.
                layoutManager.OnBackstageShow = (hwnd, visible) =>
                {
                    if (layoutManager != null)
                    {
                        if (visible)
                            layoutManager.HideLayout(true);
                        else
                            PostCallback(
                                (param) =>
                                {
                                    layoutManager.ShowLayout();
                                    updateLayout();
                                },
                                null,
                                100
                            );
                    }
                };
            }

            // Rebuilds the context from the currently active window; the setter disposes the
            // previous one.
            ExcelHelper.GetActiveWindow(xlApp, wnd =>
            {
                ActiveContext = new WindowContext(wnd);
            });
            layoutManager.ShowLayout();
            connectEvents();
		}

		/// <summary>
		/// Also works before the first show, since a null layout manager is skipped. The context is
		/// dropped and events disconnected after hiding.
		/// </summary>
		private void hideLayout()
        {
			if (layoutManager != null)
				layoutManager.HideLayout(false);
            ActiveContext = null;
            disconnectEvents();
        }

		/// <summary>
		/// Does not redraw directly: the redraw is posted under the base id with no delay, so it is
		/// lost when no dispatcher exists.
		/// </summary>
		private void updateLayout()
        {
			if (layoutManager != null)
            {
				PostCallback(
				   updateActionId,
				   (param) =>
					{
						layoutManager.Updatelayout();
					},
					null,
					0
				);
			}
		}

		/// <summary>
		/// Collects metrics for each pane's visible range, releasing each COM range after measuring
		/// it, and for each area of the given range.
		/// </summary>
		internal void GetRangeDetails(Range range)
        {
            ExcelHelper.GetActiveWindow(xlApp, window => {
                var panes = new List<RangeBounds>();
                ExcelHelper.EnumPanes(window, (Pane pane, bool active) => {
                    Range visibleRange = pane.VisibleRange;
                    if (visibleRange != null)
                    {
                        panes.Add(ExcelHelper.GetMetric(visibleRange));
                        Marshal.ReleaseComObject(visibleRange);
                    }
                    return true;
                });
                var areas = new List<RangeBounds>();
                ExcelHelper.EnumAreas(range, (area) => {
                    areas.Add(ExcelHelper.GetMetric(area));
                });
            });
        }
        #endregion

        #region IModule specified
        /// <summary>
        /// Does nothing until GetRibbonBox has created the button.
        /// </summary>
        public void EnableButtons(bool enable)
		{
			if (ribbonButton != null)
				ribbonButton.Enabled = enable;
		}

		public void GetRibbonBox(ADXRibbonBox box)
        {
			// Builds the button once, only inside the box with this id; ribbonCreated keeps later
			// calls from adding a duplicate.
			if (!ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupSearch_BoxSelection")
            {
				ribbonButton = new ADXRibbonButton(module.GetContainer());
				box.Controls.Add(ribbonButton);
				ribbonButton.Caption = Localization.ui.ribbonButtonText;
				ribbonButton.Visible = true;
				ribbonButton.Id = "TabIxnenexTools_GroupSearch_ButtonCrossSelection";
				ribbonButton.Size = ADXRibbonXControlSize.RibbonXControlSizeLarge;
				ribbonButton.ScreenTip = Localization.ui.ribbonButtonScreenTip;
				ribbonButton.SuperTip = Localization.ui.ribbonButtonSuperTip;
				ribbonButton.ImageTransparentColor = Color.Transparent;
                ribbonButton.Ribbons = ADXRibbons.Excel;
                ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButtonClick);
                // As a toggle button, its pressed state reaches onRibbonButtonClick.
                ribbonButton.ToggleButton = true;
                ribbonButton.Glyph = Images.cross_selection;
				ribbonButton.KeyTip = "CSL";
                ribbonCreated = true;
			}
		}

		public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
		}

		public void GetRibbonGroup(ADXRibbonGroup group)
        {
		}

		public void GetRibbonTab(ADXRibbonTab tab)
        {
		}

		public void Undo(string operationId)
        {
		}
        #endregion

        #region ADXAddinModule event handlers
        private void onModuleAddinInitialize(object sender, EventArgs e)
        {
            // Returns early without storing the host application when GetUserControl returns
            // false.
            if (!(module as IMainModule).GetUserControl())
                return;

            xlApp = module.HostApplication as _Application;
            
            if (!isCollection)
            {
                adxExcelUtils.Initialize(xlApp, module, Logger.Instance);
                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
        }

        private void onModuleAddinFinalize(object sender, EventArgs e)
        {
            // The field is cleared directly instead of through LayoutEnabled, so hideLayout runs
            // even when the layout was already off.
            layoutEnabled = false;
            hideLayout();
        }

        private void onRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            if (pressed)
            {
                // When showing fails, the button is unpressed so the ribbon matches the real
                // state.
                if (!tryShowLayout())
                    ribbonButton.Pressed = false;
            }
            else
            {
                LayoutEnabled = false;
            }
        }

        private void onWorkbookOpen(object sender, object hostObj)
        {
        }

        private void onSheetActivate(object sender, object hostObj)
        {
        }

        private void onSheetSelectionChange(object sender, object sheet, object range)
        {
            if (LayoutEnabled)
            {
                // Cached context state is reset at once, and the redraw is posted after a short
                // delay, where updateLayout posts again.
                if (ActiveContext != null)
                    ActiveContext.Reset();
                PostCallback(
                   (param) => {
                       updateLayout();
                   },
                   null,
                   50
                );
            }
        }

        private void onWindowActivate(object sender, object hostObj, object window)
        {
            // Interop: No event that matches "switch to already open file"
            if (LayoutEnabled)
            {
                // After a delay, rebuilds the context for the newly active window and shows the
                // layout again.
                PostCallback(
                    (param) =>
                    {
                        ExcelHelper.GetActiveWindow(xlApp, wnd =>
                        {
                            ActiveContext = new WindowContext(wnd);
                        });
                        if (layoutManager != null)
                            layoutManager.ShowLayout();
                    },
                    null,
                    100
                );
            }
        }

        private void onWindowDeactivate(object sender, object hostObj, object window)
        {
            // Disposes the current context through the setter; GetDrawingAreas draws nothing until
            // a window is activated again.
            ActiveContext = null;
        }
        #endregion
    }
}
