/*
 * Runs a narrow vertical strip of buttons hosted in a task pane next to one of two compared
 * worksheets, and turns each click into a call on the shared Engine for that pane. Each action
 * handler first passes CheckConditions, then calls an Engine method with ParentTaskPane and, when
 * that succeeds, hands keyboard focus back to the Excel window through SetFocus and
 * SetActiveWindow. EnableDisableControls decides which buttons are usable from the current cell's
 * difference status, while setImages, AlignControls and GetDPIImage pick icons sized for the
 * current DPI. The options menu reads its check marks from Engine.Options each time it opens and
 * writes the user's choices back with Options.Save. The _setFocusToExcel flag links the menu's
 * ItemClicked and Closed handlers, so an item can stop the usual return of focus to Excel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;

namespace CompareWorksheets
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ucTaskPane : System.Windows.Forms.UserControl
    {
        #region Fields

        /// <summary>
        /// -1 means no DPI has been assigned yet; while it holds -1 the DPI getter reads the system
        /// value from DPIUtils on every access instead of using this field.
        /// </summary>
        private int dpi = -1;
        /// <summary>
        /// Plain storage behind DPIFactor; unlike the DPI setter, assigning it reloads no images
        /// and repaints nothing.
        /// </summary>
        private float dpiFactor = 1;

        /// <summary>
        /// Indicates if the excel window will get focus after the popup menu closed
        /// </summary>
        bool _setFocusToExcel = true;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The current DPI value
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int DPI
        {
            // Convert.ToInt32 rounds the system value to the nearest integer. Once any value has
            // been assigned through the setter, the system DPI is no longer consulted.
            get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
            set
            {
                var val = value;
                // Returning on an unchanged value avoids reloading every icon and repainting when
                // the host reports the same DPI again.
                if (dpi == val)
                    return;

                // The field must be assigned before setImages runs, because setImages reads the
                // DPI getter. Assigning it afterwards would load icons for the old DPI.
                dpi = val;

                this.setImages();
                // The two menus and the tooltip keep their own DPI and setImages does not reach
                // them, so each is told separately. This keeps their item sizes in step with the
                // buttons.
                contextMenuSaveCloseRestore.DPI = val;
                contextMenuOptions.DPI = val;
                tooltipBeta.DPI = val;

                // Forces a repaint so the newly loaded images show at once.
                this.Invalidate();
            }
        }

        /// <summary>
        /// The DPI value as a multiplier (DPI / 96)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public float DPIFactor
        {
            get => dpiFactor;
            set
            {
                var val = value;
                // Same early return as DPI, although here an unchanged value has nothing further
                // to skip.
                if (dpiFactor == val)
                    return;

                dpiFactor = val;
            }
        }

        #endregion Properties

        #region Constructors

        public ucTaskPane()
        {
            // InitializeComponent must run first, because it creates the separators and menu items
            // that the rest of the constructor styles.
            InitializeComponent();
            // Only separator1 gets literal colors, line width and paddings. The other four
            // separators copy each value from it, so changing these four lines restyles all five.
            separator1.Style.Normal.BackColor = Consts.PaneColorSplitterActive;
            separator1.Style.Disabled.BackColor = Consts.PaneColorSplitterInactive;
            separator1.Style.LineWidth = 1;
            separator1.Style.LinePaddings = new System.Windows.Forms.Padding(3, 0, 1, 0);
            separator2.Style.Normal.BackColor = separator1.Style.Normal.BackColor;
            separator2.Style.Disabled.BackColor = separator1.Style.Disabled.BackColor;
            separator2.Style.LineWidth = separator1.Style.LineWidth;
            separator2.Style.LinePaddings = separator1.Style.LinePaddings;
            separator3.Style.Normal.BackColor = separator1.Style.Normal.BackColor;
            separator3.Style.LineWidth = separator1.Style.LineWidth;
            separator3.Style.Disabled.BackColor = separator1.Style.Disabled.BackColor;
            separator3.Style.LinePaddings = separator1.Style.LinePaddings;
            separator4.Style.Normal.BackColor = separator1.Style.Normal.BackColor;
            separator4.Style.LineWidth = separator1.Style.LineWidth;
            separator4.Style.LinePaddings = separator1.Style.LinePaddings;
            separator4.Style.Disabled.BackColor = separator1.Style.Disabled.BackColor;
            separator5.Style.Normal.BackColor = separator1.Style.Normal.BackColor;
            separator5.Style.LineWidth = separator1.Style.LineWidth;
            separator5.Style.LinePaddings = separator1.Style.LinePaddings;
            separator5.Style.Disabled.BackColor = separator1.Style.Disabled.BackColor;

            // The Options item (tag "0") and the separator below it are created hidden by
            // InitializeComponent. Making them visible here puts the entry that opens the settings
            // dialog at the top of the options menu.
            contextMenuItemOptions2.Visible = contextMenuSeparator1.Visible = true;
        }

        #endregion Constructors

        #region Outter events

        /// <summary>
        /// Gives this control and its hosting pane the same active or inactive color, so the whole
        /// strip changes shade together. UpdateContainerControl(false) is then called on the pane
        /// in both cases. The control must already sit inside an ITaskPaneBase when Enabled
        /// changes, because ParentTaskPane is used here without a null test.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (this.Enabled)
            {
                this.BackColor = Consts.PaneColorActive;
                this.ParentTaskPane.BackColor = Consts.PaneColorActive;
            }
            else
            {
                this.BackColor = Consts.PaneColorInactive;
                this.ParentTaskPane.BackColor = Consts.PaneColorInactive;
            }
            this.ParentTaskPane.UpdateContainerControl(false);
        }

        #endregion Outter events

        #region Helper subs and functions

        /// <summary>
        /// Recomputed from Parent on every access. It is null while the control is not inside an
        /// ITaskPaneBase, which is why most click handlers test it before touching the Excel window
        /// handle.
        /// </summary>
        internal ITaskPaneBase ParentTaskPane => this.Parent as ITaskPaneBase;

        /// <summary>
        /// Looked up through AddinManager.GetInstance() on every access, so this control always
        /// works with whatever Engine that instance holds at the moment, including its options and
        /// undo list.
        /// </summary>
        internal Engine Engine => AddinManager.GetInstance().Engine;

        /// <summary>
        /// Reapplies the trial state and all localized texts. It also calls setImages and sets the
        /// hover and pressed colors, so it serves as the full visual refresh of the strip, not just
        /// a text update.
        /// </summary>
        internal void applyLanguage()
        {
            // The thread-info object supplies registration and trial data. The using block
            // disposes of it once the trial button has been set up.
            using (var threadInfo = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                // A copy that is both registered and activated hides the trial button together
                // with separator4, the divider docked just above it.
                if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion)
                {
                    separator4.Visible = false;
                    buttonTrial.Visible = false;
                }
                else
                {
                    // The badge shows the remaining days. For example, TrialDays 5 gives badge 5
                    // and a title built from barBtnRegTitleFormat with 5. TrialDays 1 picks the
                    // singular title instead. Zero or fewer days fall through to the expired
                    // branch below.
                    buttonTrial.Badge = threadInfo.TrialDays;
                    if (threadInfo.TrialDays > 0)
                    {
                        if (threadInfo.TrialDays == 1)
                            buttonTrial.SetTooltip(ObroVik.AddIns.Templates.Localization.ui.barBtnRegTitle1DayLeft,
                                ObroVik.AddIns.Templates.Localization.ui.barBtnRegHint);
                        else
                            buttonTrial.SetTooltip(string.Format(ObroVik.AddIns.Templates.Localization.ui.barBtnRegTitleFormat
                                , threadInfo.TrialDays),
                                ObroVik.AddIns.Templates.Localization.ui.barBtnRegHint);
                    }
                    else
                    {
                        // -1 is the value InitializeComponent gives every button that has no
                        // badge. An expired trial therefore shows only the trial-over tooltip and
                        // no count.
                        buttonTrial.Badge = -1;
                        buttonTrial.SetTooltip(ObroVik.AddIns.Templates.Localization.ui.barBtnRegTitleTrialOver,
                            ObroVik.AddIns.Templates.Localization.ui.barBtnRegHint);
                    }
                }
            }

            // Tooltips for the ten remaining buttons; the trial button's tooltip was already set
            // in the registration branch above.
            buttonPrevious.SetTooltip(Localization.ui.taskPaneButtonPreviousTooltip);
            buttonNext.SetTooltip(Localization.ui.taskPaneButtonNextTooltip);
            buttonInsert.SetTooltip(Localization.ui.taskPaneButtonInsertTooltip);
            buttonReplace.SetTooltip(Localization.ui.taskPaneButtonReplaceTooltip);
            buttonDelete.SetTooltip(Localization.ui.taskPaneButtonDeleteDiffTooltip);
            buttonIgnore.SetTooltip(Localization.ui.taskPaneButtonIgnoreTooltip);
            buttonUndo.SetTooltip(Localization.ui.taskPaneButtonUndoTooltip);
            buttonRedo.SetTooltip(Localization.ui.taskPaneButtonRedoTooltip);
            buttonExit.SetTooltip(Localization.ui.taskPaneButtonExitTooltip);
            buttonOptions.SetTooltip(Localization.ui.taskPaneButtonOptionsTooltip);

            // setImages covers only the buttons whose icons do not depend on which side the pane
            // is on. Insert, Replace, Delete and Ignore get their icons from AlignControls.
            setImages();

            // One chained assignment gives all eleven buttons the same hover color. A new button
            // has to be added both to this chain and to the pressed-color chain below.
            buttonPrevious.Style.Hover.BackColor =
            buttonNext.Style.Hover.BackColor =
            buttonInsert.Style.Hover.BackColor =
            buttonReplace.Style.Hover.BackColor =
            buttonDelete.Style.Hover.BackColor =
            buttonIgnore.Style.Hover.BackColor =
            buttonUndo.Style.Hover.BackColor =
            buttonRedo.Style.Hover.BackColor =
            buttonTrial.Style.Hover.BackColor =
            buttonExit.Style.Hover.BackColor =
            buttonOptions.Style.Hover.BackColor = Consts.ButtonColorHover;

            buttonPrevious.Style.Pressed.BackColor = 
            buttonNext.Style.Pressed.BackColor = 
            buttonInsert.Style.Pressed.BackColor = 
            buttonReplace.Style.Pressed.BackColor = 
            buttonDelete.Style.Pressed.BackColor = 
            buttonIgnore.Style.Pressed.BackColor = 
            buttonUndo.Style.Pressed.BackColor = 
            buttonRedo.Style.Pressed.BackColor = 
            buttonTrial.Style.Pressed.BackColor =
            buttonExit.Style.Pressed.BackColor =
            buttonOptions.Style.Pressed.BackColor = Consts.ButtonColorHoverPressed;
            
            // The localized texts replace the English defaults set in InitializeComponent. The
            // About tooltip is a format string filled with the short product name.
            menuItemAll2.Text = Localization.ui.taskPaneMenuItemAllText;
            menuItemAll2.ToolTipText = Localization.ui.taskPaneMenuItemAllToolTipText;
            menuItemFormulas2.Text = Localization.ui.taskPaneMenuItemFormulasText;
            menuItemFormulas2.ToolTipText = Localization.ui.taskPaneMenuItemFormulasToolTipText;
            menuItemFormulasAndNumberFormats2.Text = Localization.ui.taskPaneMenuItemFormulasAndNumberFormatsText;
            menuItemFormulasAndNumberFormats2.ToolTipText = Localization.ui.taskPaneMenuItemFormulasAndNumberFormatsToolTipText;
            menuItemFormulasKeepSource2.Text = Localization.ui.taskPaneMenuItemFormulasKeepSourceText;
            menuItemFormulasKeepSource2.ToolTipText = Localization.ui.taskPaneMenuItemFormulasKeepSourceToolTipText;
            menuItemValues2.Text = Localization.ui.taskPaneMenuItemValuesText;
            menuItemValues2.ToolTipText = Localization.ui.taskPaneMenuItemValuesToolTipText;
            menuItemValuesAndNumberFormats2.Text = Localization.ui.taskPaneMenuItemValuesAndNumberFormatsText;
            menuItemValuesAndNumberFormats2.ToolTipText = Localization.ui.taskPaneMenuItemValuesAndNumberFormatsToolTipText;
            menuItemValuesKeepSource2.Text = Localization.ui.taskPaneMenuItemValuesKeepSourceText;
            menuItemValuesKeepSource2.ToolTipText = Localization.ui.taskPaneMenuItemValuesKeepSourceToolTipText;
            menuItemFormat2.Text = Localization.ui.taskPaneMenuItemFormatText;
            menuItemFormat2.ToolTipText = Localization.ui.taskPaneMenuItemFormatToolTipText;
            contextMenuItemAutoSelect.Text = Localization.ui.taskPaneMenuItemAutoSelect;
            contextMenuItemAutoSelect.ToolTipText = Localization.ui.taskPaneMenuItemAutoSelectToolTipText;
            contextMenuItemHelp2.Text = Localization.ui.taskPaneMenuItemHelp;
            contextMenuItemHelp2.ToolTipText = Localization.ui.taskPaneMenuItemHelpToolTipText;
            contextMenuItemAbout2.Text = Localization.ui.taskPaneMenuItemAbout;
            contextMenuItemAbout2.ToolTipText = string.Format(
                Localization.ui.taskPaneMenuItemAboutToolTipText, Localization.strings.ProductNameShort);
        }

        private void setImages()
        {
            // Each icon name is a prefix followed by the pixel size that GetDPIImage picks from
            // five DPI bands. Button icons come in 18, 22, 27, 32 and 36, and badge images in 13,
            // 16, 19, 23 and 26. For example, at DPI 144 the Undo button loads "undo_27".
            buttonPrevious.Image = GetDPIImage(DPI, AddinImages.ResourceManager,
                "previous_difference_", 18, 22, 27, 32, 36);
            buttonPrevious.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "previous_difference_disabled_", 18, 22, 27, 32, 36);
            buttonNext.Image = GetDPIImage(DPI, AddinImages.ResourceManager,
                "next_difference_", 18, 22, 27, 32, 36);
            buttonNext.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "next_difference_disabled_", 18, 22, 27, 32, 36);
            buttonUndo.Image = GetDPIImage(DPI, AddinImages.ResourceManager,
                "undo_", 18, 22, 27, 32, 36);
            buttonUndo.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "undo_disabled_", 18, 22, 27, 32, 36);
            buttonRedo.Image = GetDPIImage(DPI, AddinImages.ResourceManager,
                "redo_", 18, 22, 27, 32, 36);
            buttonRedo.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "redo_disabled_", 18, 22, 27, 32, 36);
            buttonTrial.Image = GetDPIImage(DPI, AddinImages.ResourceManager,
                "activation_", 18, 22, 27, 32, 36);
            buttonTrial.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "activation_disabled_", 18, 22, 27, 32, 36);
            buttonTrial.BadgeImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "badge_", 13, 16, 19, 23, 26);
            buttonTrial.DisabledBadgeImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "badge_disabled_", 13, 16, 19, 23, 26);
            buttonExit.Image = GetDPIImage(DPI, AddinImages.ResourceManager,
                "exit_", 18, 22, 27, 32, 36);
            buttonExit.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "exit_disabled_", 18, 22, 27, 32, 36);
            buttonOptions.Image = GetDPIImage(DPI, AddinImages.ResourceManager,
                "options_", 18, 22, 27, 32, 36);
            buttonOptions.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                "options_disabled_", 18, 22, 27, 32, 36);
        }

        /// <summary>
        /// Sets the side-dependent icons for the Insert, Replace, Delete and Ignore buttons. Pane
        /// ID "1" and ID "2" each get their own set, and any other ID leaves these buttons
        /// untouched. SwapPosition mirrors the arrow direction. setImages does not touch these four
        /// buttons, so after a DPI change they keep their old size until this method runs again.
        /// </summary>
        internal void AlignControls(ITaskPaneBase pane)
        {
            if (pane.ID == "1")
            {
                if (!pane.SwapPosition)
                {
                    // CloneImage receives the loaded icon followed by pairs, each pairing a Consts
                    // color with a color from Engine.Options. Pane 1 pairs ColorExists1 with
                    // Color1 and ColorExistsBoth with Color3. Disabled icons are loaded as they
                    // are, with no color pairs.
                    buttonInsert.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh1_right_", 18, 22, 27, 32, 36), Consts.ColorExists1, this.Engine.Options.Color1.Color);
                    buttonInsert.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh1_right_disabled_", 18, 22, 27, 32, 36);
                    buttonReplace.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_left_", 18, 22, 27, 32, 36),Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                    buttonReplace.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_left_disabled_", 18, 22, 27, 32, 36);
                }
                else
                {
                    // Swapped pane 1 uses the mirrored pair of icons, insert_from_sh1_left and
                    // replace_from_right, with the same color pairs as the unswapped case.
                    buttonInsert.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh1_left_", 18, 22, 27, 32, 36), Consts.ColorExists1, this.Engine.Options.Color1.Color);
                    buttonInsert.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh1_left_disabled_", 18, 22, 27, 32, 36);
                    buttonReplace.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_right_", 18, 22, 27, 32, 36), Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                    buttonReplace.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_right_disabled_", 18, 22, 27, 32, 36);
                }
                // Delete and Ignore pass two color pairs each, ColorExists1 with Color1 and
                // ColorExistsBoth with Color3. Insert and Replace pass only one pair.
                buttonDelete.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                    "delete_from_sh1_", 18, 22, 27, 32, 36)
                    , Consts.ColorExists1, this.Engine.Options.Color1.Color
                    , Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                buttonDelete.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                    "delete_from_sh1_disabled_", 18, 22, 27, 32, 36);
                buttonIgnore.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                    "ignore_difference_sh1_", 18, 22, 27, 32, 36)
                    , Consts.ColorExists1, this.Engine.Options.Color1.Color
                    , Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                buttonIgnore.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                    "ignore_difference_sh1_disabled_", 18, 22, 27, 32, 36);
            }
            // Pane 2 mirrors pane 1. Unswapped, it uses the left-pointing sheet-2 insert icon and
            // replace_from_right, and it pairs ColorExists2 with Color2 wherever pane 1 uses the
            // sheet-1 colors.
            if (pane.ID == "2")
            {
                if (!pane.SwapPosition)
                {
                    buttonInsert.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh2_left_", 18, 22, 27, 32, 36), Consts.ColorExists2, this.Engine.Options.Color2.Color);
                    buttonInsert.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh2_left_disabled_", 18, 22, 27, 32, 36);
                    buttonReplace.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_right_", 18, 22, 27, 32, 36), Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                    buttonReplace.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_right_disabled_", 18, 22, 27, 32, 36);
                }
                else
                {
                    buttonInsert.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh2_right_", 18, 22, 27, 32, 36), Consts.ColorExists2, this.Engine.Options.Color2.Color);
                    buttonInsert.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "insert_from_sh2_right_disabled_", 18, 22, 27, 32, 36);
                    buttonReplace.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_left_", 18, 22, 27, 32, 36), Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                    buttonReplace.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                        "replace_from_left_disabled_", 18, 22, 27, 32, 36);
                }
                buttonDelete.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager, "delete_from_sh2_", 18, 22, 27, 32, 36)
                    , Consts.ColorExists2, this.Engine.Options.Color2.Color
                    , Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                buttonDelete.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager, "delete_from_sh2_disabled_", 18, 22, 27, 32, 36);
                buttonIgnore.Image = Utils.CloneImage(GetDPIImage(DPI, AddinImages.ResourceManager,
                   "ignore_difference_sh2_", 18, 22, 27, 32, 36)
                   , Consts.ColorExists2, this.Engine.Options.Color2.Color
                   , Consts.ColorExistsBoth, this.Engine.Options.Color3.Color);
                buttonIgnore.DisabledImage = GetDPIImage(DPI, AddinImages.ResourceManager,
                    "ignore_difference_sh2_disabled_", 18, 22, 27, 32, 36);
            }
        }

        internal void EnableDisableControls(ITaskPaneBase pane, MakeDiffs.CellDiffStatus status, AppRange appRange, bool forceEnabled = true)
        {
            // A null pane leaves every button exactly as it was.
            if (pane == null)
                return;

            // With no range, or when the pane's state is OppositePaneMissed, the eight navigation
            // and edit buttons are disabled and the method returns early. Options, Exit, the beta
            // picture and Trial are not reached in that case, so they keep their previous state.
            if (appRange == null || pane.State == PaneState.OppositePaneMissed)
            {
                buttonUndo.Enabled = buttonRedo.Enabled = buttonPrevious.Enabled = buttonNext.Enabled
                    = buttonInsert.Enabled = buttonReplace.Enabled = buttonDelete.Enabled = buttonIgnore.Enabled = false;
                buttonRedo.Enabled = false; 
                return;
            }
            else
            {
                // A status exactly equal to exists disables all four edit buttons. Previous, Next,
                // Undo and Redo are still worked out below.
                if (status == MakeDiffs.CellDiffStatus.exists)
                {
                    buttonReplace.Enabled = buttonInsert.Enabled = buttonDelete.Enabled = false;
                    buttonIgnore.Enabled = false;
                }
                else
                {
                    // The status is tested as bit flags. Replace needs the updated bit, Insert
                    // needs exists1 or exists2, Delete needs any of the three, and Ignore needs
                    // only forceEnabled. For example, a status holding only exists2 enables
                    // Insert, Delete and Ignore but disables Replace. Passing forceEnabled false
                    // disables all of them.
                    buttonReplace.Enabled = forceEnabled && ((int)status & (int)MakeDiffs.CellDiffStatus.updated) > 0;
                    buttonInsert.Enabled = forceEnabled && ((((int)status & (int)MakeDiffs.CellDiffStatus.exists1) > 0)
                        || (((int)status & (int)MakeDiffs.CellDiffStatus.exists2) > 0));
                    buttonDelete.Enabled = forceEnabled && ((((int)status & (int)MakeDiffs.CellDiffStatus.exists1) > 0)
                        || (((int)status & (int)MakeDiffs.CellDiffStatus.exists2) > 0)
                        || (((int)status & (int)MakeDiffs.CellDiffStatus.updated) > 0));
                    buttonIgnore.Enabled = forceEnabled;
                }
                // Navigation follows the range's own HasPrevDiff and HasNextDiff checks. Undo and
                // Redo follow the Engine's UndoRedoList rather than anything stored in the pane.
                buttonPrevious.Enabled = forceEnabled && appRange.HasPrevDiff();
                buttonNext.Enabled = forceEnabled && appRange.HasNextDiff();
                buttonUndo.Enabled = forceEnabled && Engine.UndoRedoList.HasUndo;
                buttonRedo.Enabled = forceEnabled && Engine.UndoRedoList.HasRedo;
            }
            // Runs only on the path without an early return, and follows forceEnabled alone.
            buttonOptions.Enabled = buttonExit.Enabled = pictureBoxBeta.Enabled = buttonTrial.Enabled = forceEnabled;
        }

        internal void HideTrial()
        {
            // Same visual result as the registered branch of applyLanguage, but with no
            // thread-info lookup; the badge is cleared to 0 as well.
            buttonTrial.Badge = 0;
            buttonTrial.Visible = false;
            separator4.Visible = false;
        }

        #endregion Helper subs and functions

        #region Events

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                // CheckConditions shows a warning and stops the action while a worksheet cell is
                // in edit mode.
                if (!this.CheckConditions())
                    return;

                // After the selection moves, focus goes back to the Excel window whenever a parent
                // pane exists, whatever DoSelectPrevDiff did. Any exception is logged under the
                // handler's name and shown in an error box, so a failed action never leaves this
                // handler.
                this.Engine.DoSelectPrevDiff(this.ParentTaskPane);

                if (this.ParentTaskPane != null)
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonPrevious_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // Same flow as Previous, moving to the next difference instead.
                this.Engine.DoSelectNextDiff(this.ParentTaskPane);

                if (this.ParentTaskPane != null)
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonNext_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonInsert_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // Focus returns to Excel only when DoInsertSelectedDiffs reports true and a parent
                // pane exists; on false, focus stays where it is. Replace, Delete, Ignore, Undo
                // and Redo below follow this same pattern with their own Engine call.
                if (this.Engine.DoInsertSelectedDiffs(this.ParentTaskPane) && (this.ParentTaskPane != null))
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonInsert_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // The Engine copies the selected differences over the other sheet's values; a true
                // result triggers the refocus.
                if (this.Engine.DoReplaceSelectedDiffs(this.ParentTaskPane) && (this.ParentTaskPane != null))
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonReplace_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // The Engine deletes the selected differences; the result gates the refocus
                // exactly as for Insert.
                if (this.Engine.DoDeleteSelectedDiffs(this.ParentTaskPane) && (this.ParentTaskPane != null))
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonDelete_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonIgnore_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // The Engine marks the selected differences as ignored; the result gates the
                // refocus.
                if (this.Engine.DoIgnoreSelectedDiffs(this.ParentTaskPane) && (this.ParentTaskPane != null))
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonIgnore_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonUndo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // DoUndo works on the Engine's shared undo list, the same list that
                // EnableDisableControls checks to enable this button.
                if (this.Engine.DoUndo(this.ParentTaskPane) && (this.ParentTaskPane != null))
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonUndo_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonRedo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // DoRedo is the counterpart of Undo and is gated by UndoRedoList.HasRedo in
                // EnableDisableControls.
                if (this.Engine.DoRedo(this.ParentTaskPane) && (this.ParentTaskPane != null))
                {
                    ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                    ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonRedo_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonTrial_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;
                // Opens the trial or about flow through DoTrialAbout and does not move focus back
                // to Excel afterwards.
                this.Engine.DoTrialAbout(this.ParentTaskPane);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonTrial_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
        }

        private void buttonSaveAndClose_Click(object sender, EventArgs e)
        {
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.CheckConditions())
                    return;

                // While either compared range still has a difference, the save and restore menu is
                // shown instead of exiting; with no differences, DoExit runs at once. Both
                // AppCurrentRange1 and AppCurrentRange2 are read here, so the Engine must hold
                // both ranges when Exit is pressed.
                if (this.Engine.AppCurrentRange1.HasDiff() || this.Engine.AppCurrentRange2.HasDiff())
                {
                    // For pane 1 unswapped, the menu is anchored at the button's bottom-left and
                    // opens above-left; when swapped, it is anchored at the bottom-right and opens
                    // above-right. Pane 2 uses the opposite pairing, so both panes open the menu
                    // the same way relative to their SwapPosition.
                    if (this.ParentTaskPane.ID == "1")
                    {
                        if (!this.ParentTaskPane.SwapPosition)
                            this.contextMenuSaveCloseRestore.Show(this.buttonExit,
                                new Point(0, this.buttonExit.Height), ToolStripDropDownDirection.AboveLeft);
                        else
                            this.contextMenuSaveCloseRestore.Show(this.buttonExit,
                                new Point(this.buttonExit.Width, this.buttonExit.Height), ToolStripDropDownDirection.AboveRight);
                    }
                    else
                    {
                        if (!this.ParentTaskPane.SwapPosition)
                            this.contextMenuSaveCloseRestore.Show(this.buttonExit,
                                new Point(this.buttonExit.Width, this.buttonExit.Height), ToolStripDropDownDirection.AboveRight);
                        else
                            this.contextMenuSaveCloseRestore.Show(this.buttonExit,
                                new Point(0, this.buttonExit.Height), ToolStripDropDownDirection.AboveLeft);
                    }
                }
                else
                    this.Engine.DoExit(this.ParentTaskPane);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException($"buttonExit_Click", ex);
                Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                            "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
            }
        }

        private void buttonOptions_Click(object sender, EventArgs e)
        {

            // Uses the same anchor and direction rule as the Exit menu, but with no
            // CheckConditions and no try block here. The edit-mode check happens later, when an
            // item is clicked in contextMenuOptions_ItemClicked.
            if (this.ParentTaskPane.ID == "1")
            {
                if (!this.ParentTaskPane.SwapPosition)
                    this.contextMenuOptions.Show(this.buttonOptions,
                        new Point(0, this.buttonOptions.Height), ToolStripDropDownDirection.AboveLeft);
                else
                    this.contextMenuOptions.Show(this.buttonOptions,
                        new Point(this.buttonOptions.Width, this.buttonOptions.Height), ToolStripDropDownDirection.AboveRight);
            }
            else
            {
                if (!this.ParentTaskPane.SwapPosition)
                    this.contextMenuOptions.Show(this.buttonOptions,
                        new Point(this.buttonOptions.Width, this.buttonOptions.Height), ToolStripDropDownDirection.AboveRight);
                else
                    this.contextMenuOptions.Show(this.buttonOptions,
                        new Point(0, this.buttonOptions.Height), ToolStripDropDownDirection.AboveLeft);
            }
        }


        private void contextMenuPasteOptions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void contextMenuPasteOptions_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }

        private void contextMenuPasteOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void contextMenuItemSaveAndKeep_Click(object sender, EventArgs e)
        {
            // The three save and restore items call the Engine directly, with no CheckConditions
            // and no exception handling in this class.
            this.Engine.DoSaveCloseAndRemainChanges(this.ParentTaskPane);
        }

        private void contextMenuItemSaveAndRemove_Click(object sender, EventArgs e)
        {
            // Calls DoSaveCloseAndRollbackChanges, the same Engine call that options tag "50"
            // posts asynchronously.
            this.Engine.DoSaveCloseAndRollbackChanges(this.ParentTaskPane);
        }

        private void contextMenuItemRestoreFromBackup_Click(object sender, EventArgs e)
        {
            // Calls DoRestoreFromBackup, the same Engine call that options tag "60" posts
            // asynchronously.
            this.Engine.DoRestoreFromBackup(this.ParentTaskPane);
        }

        private void contextMenuOptions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Check marks are rebuilt from Engine.Options every time the menu opens, so changes
            // saved elsewhere always show.
            contextMenuItemAutoSelect.Checked = this.Engine.Options.AutoSelectDiff;
            // All eight paste items are cleared, then the one matching PasteOptions is checked. A
            // value that matches no case leaves none checked.
            menuItemAll2.Checked = menuItemFormulas2.Checked =
                menuItemFormulasAndNumberFormats2.Checked = menuItemFormulasKeepSource2.Checked =
                menuItemValues2.Checked = menuItemValuesAndNumberFormats2.Checked =
                menuItemValuesKeepSource2.Checked = menuItemFormat2.Checked = false;
            switch (this.Engine.Options.PasteOptions)
            {
                case PasteOptions.PasteAll: menuItemAll2.Checked = true; break;
                case PasteOptions.PasteFormulas: menuItemFormulas2.Checked = true; break;
                case PasteOptions.PasteFormulasAndNumberFormatting: menuItemFormulasAndNumberFormats2.Checked = true; break;
                case PasteOptions.PasteFormulasKeepSourceFormatting: menuItemFormulasKeepSource2.Checked = true; break;
                case PasteOptions.PasteValues: menuItemValues2.Checked = true; break;
                case PasteOptions.PasteValuesAndNumberFormatting: menuItemValuesAndNumberFormats2.Checked = true; break;
                case PasteOptions.PasteValuesKeepSourceFormatting: menuItemValuesKeepSource2.Checked = true; break;
                case PasteOptions.PasteFormatting: menuItemFormat2.Checked = true; break;
            }

            // ContextMenuShown tells the pane the menu is open; the Closed handler below resets it
            // to false.
            if (this.ParentTaskPane != null)
                this.ParentTaskPane.ContextMenuShown = true;
        }

        private void contextMenuOptions_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (this.ParentTaskPane != null)
            {
                // Cleared before the refocus logic runs, so the pane no longer treats the menu as
                // open.
                this.ParentTaskPane.ContextMenuShown = false;
                // When no item handler has cleared the flag, the pane is activated and the Options
                // button focused at once. The final move of focus to the Excel window is posted
                // through AsyncDispatcher rather than done inline, and any exception inside that
                // callback is discarded.
                if (_setFocusToExcel)
                {
                    this.ParentTaskPane.Activate();
                    this.buttonOptions.Focus();
                    this.Engine.AsyncDispatcher.PostCallback("TaskPane.ContextMenuClosed", o =>
                    {
                        try
                        {
                            ObroVik.NativeMethods.WinAPI.SetFocus(this.ParentTaskPane.ExcelWindowHandle);
                            ObroVik.NativeMethods.WinAPI.SetActiveWindow(this.ParentTaskPane.ExcelWindowHandle);
                            this.ParentTaskPane.ExcelWindow?.Activate();
                        }
                        catch { }
                    }, null, 10);
                }
                // The flag is reset after each close, so a handler that clears it suppresses the
                // refocus for that one close only.
                _setFocusToExcel = true;
            }
        }

        private void contextMenuOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // While a cell is being edited, every menu choice is refused here, with the warning
            // shown by CheckConditions.
            if (!this.CheckConditions())
                return;

            // Items without a Tag, and items that are not ToolStripMenuItem such as separators,
            // are ignored. The Tag string decides the action.
            if ((e.ClickedItem != null) && (e.ClickedItem.Tag != null))
            {
                var item = e.ClickedItem as ToolStripMenuItem;
                if (item != null)
                {
                    if (item.Tag.ToString() == "0")
                    {
                        try
                        {
                            if (!this.CheckConditions())
                                return;

                            // Tag "0" clears _setFocusToExcel so that Closed skips its refocus,
                            // then shows FormOptions modally over the Excel window. Only on OK are
                            // the backup folder and day limit copied into Options and saved;
                            // Cancel changes nothing.
                            _setFocusToExcel = false;
                            using (var form = new FormOptions(this.Engine.Options))
                            {
                                if (form.ShowDialogEx(new Win32WindowAdapter(this.ParentTaskPane.ExcelWindowHandle)) == DialogResult.OK)
                                {
                                    this.Engine.Options.BackupDirectory = form.BackupFolder;
                                    this.Engine.Options.BackupLimitDays = form.BackupDays;
                                    this.Engine.Options.Save();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            AddinManager.Logger.AddException($"buttonOptions_Click", ex);
                            Messages.ShowError(AddinImages.compare_worksheets_all_16_64,
                                        "Error: " + Environment.NewLine + ex.Message, Localization.strings.ProductNameShort);
                        }
                    }
                    else if (item.Tag.ToString() == "50")
                    {
                        // Tags "50" and "60" post their Engine call through AsyncDispatcher
                        // instead of running it inside the click handler.
                        this.Engine.AsyncDispatcher.PostCallback("TaskPane.DoSaveCloseAndRollbackChanges", x =>
                        {
                            this.Engine.DoSaveCloseAndRollbackChanges(this.ParentTaskPane);
                        }, null, 50);
                    }
                    else if (item.Tag.ToString() == "60")
                    {
                        this.Engine.AsyncDispatcher.PostCallback("TaskPane.DoRestoreFromBackup", x =>
                        {
                            this.Engine.DoRestoreFromBackup(this.ParentTaskPane);
                        }, null, 50);
                    }
                    else if (item.Tag.ToString() == "70")
                    {
                        // Tag "70" flips the check here and saves the new state to AutoSelectDiff
                        // at once. The Opening handler reads that value back the next time the
                        // menu opens.
                        item.Checked = !item.Checked;
                        this.Engine.Options.AutoSelectDiff = item.Checked;
                        this.Engine.Options.Save();
                    }
                    else if (item.Tag.ToString() == "90")
                    {
                        // Tag "90" builds the help target from the localized help link plus the
                        // review-mode anchor. HelpFilenameAddin simply copies HelpFilename before
                        // the help is shown.
                        _setFocusToExcel = false;
                        using (var threadInfo = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
                        {
                            threadInfo.Properties.HelpFilename = Localization.strings.ProductHelpLink;
                            threadInfo.Properties.HelpFilenameAddin = threadInfo.Properties.HelpFilename;
                            ObroVik.AddIns.Common.adxHtmlHelp.ShowHelpWithHostVersion(
                                threadInfo.Properties.HelpFilenameAddin + Consts.HelpAnchorReviewMode,
                                string.Empty);
                        }
                    }
                    else if (item.Tag.ToString() == "91")
                    {
                        _setFocusToExcel = false;
                        // Tag "91", About, reuses the same DoTrialAbout call as the Trial button
                        // and likewise clears _setFocusToExcel.
                        this.Engine.DoTrialAbout(this.ParentTaskPane);
                    }
                    else if (!item.Checked)
                    {
                        // Any other tagged item is treated as a paste option. This branch is
                        // reached only when the clicked item is not already checked, so clicking
                        // the current choice changes nothing. Clearing all eight items and then
                        // checking the clicked one keeps exactly one checked.
                        menuItemAll2.Checked = menuItemFormulas2.Checked =
                            menuItemFormulasAndNumberFormats2.Checked = menuItemFormulasKeepSource2.Checked =
                            menuItemValues2.Checked = menuItemValuesAndNumberFormats2.Checked =
                            menuItemValuesKeepSource2.Checked = menuItemFormat2.Checked = false;
                        item.Checked = true;
                        // Each tag maps to a PasteOptions value. For example, clicking "Paste
                        // values" (tag "30") while "Paste all" is checked sets PasteValues and
                        // saves it. A tag outside these cases leaves PasteOptions unchanged, but
                        // the item stays checked and Save still runs.
                        switch (item.Tag.ToString())
                        {
                            case "10": this.Engine.Options.PasteOptions = PasteOptions.PasteAll; break;
                            case "20":  this.Engine.Options.PasteOptions = PasteOptions.PasteFormulas; break;
                            case "21": this.Engine.Options.PasteOptions = PasteOptions.PasteFormulasAndNumberFormatting; break;
                            case "22": this.Engine.Options.PasteOptions = PasteOptions.PasteFormulasKeepSourceFormatting; break;
                            case "30": this.Engine.Options.PasteOptions = PasteOptions.PasteValues; break;
                            case "31": this.Engine.Options.PasteOptions = PasteOptions.PasteValuesAndNumberFormatting; break;
                            case "32": this.Engine.Options.PasteOptions = PasteOptions.PasteValuesKeepSourceFormatting; break;
                            case "40": this.Engine.Options.PasteOptions = PasteOptions.PasteFormatting; break;
                        }
                        this.Engine.Options.Save();
                    }
                }
            }
        }

        #endregion Events

        #region Functions

        private bool CheckConditions()
        {
            // Every action handler returns early when this is false. The user gets an EditingCell
            // warning instead of an action that would run against a cell still in edit mode.
            if (adxRangeUtils.IsEditingCell2)
            {
                Messages.ShowWarning(AddinImages.compare_worksheets_all_16_64,
                    ObroVik.AddIns.Templates.Localization.messages.EditingCell, Localization.strings.ProductNameShort);
                return false;
            }

            return true;
        }

        private Image GetDPIImage(float dpi, ResourceManager resourceManager, string resourceName, int resourceSuffix100, int resourceSuffix125, int resourceSuffix150, int resourceSuffix175, int resourceSuffix200)
        {
            // Stays null when the DPI is below 96, when the resource is missing, or when GetObject
            // throws. Callers then receive null.
            object Image = null;

            try
            {
                // Bands are tested from the highest down. DPI 192 or more uses the 200 suffix, 168
                // the 175, 144 the 150, 120 the 125, and 96 the 100. For example, DPI 120 with
                // prefix "exit_" and suffixes 18, 22, 27, 32, 36 loads "exit_22".
                if (dpi >= 192f)
                    Image = resourceManager.GetObject($"{resourceName}{resourceSuffix200}");
                else if (dpi >= 168f)
                    Image = resourceManager.GetObject($"{resourceName}{resourceSuffix175}");
                else if (dpi >= 144f)
                    Image = resourceManager.GetObject($"{resourceName}{resourceSuffix150}");
                else if (dpi >= 120f)
                    Image = resourceManager.GetObject($"{resourceName}{resourceSuffix125}");
                else if (dpi >= 96f)
                    Image =resourceManager.GetObject($"{resourceName}{resourceSuffix100}");
            }
            catch { }

            // A found resource is returned cast to Bitmap; otherwise the result is null.
            return (Image != null) ? (Bitmap)Image : null;
        }

        #endregion Functions
    }
}
