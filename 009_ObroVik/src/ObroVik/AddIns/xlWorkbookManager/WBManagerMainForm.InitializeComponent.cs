/*
 * Builds the workbook manager pane's controls and wires their events to handler methods of this
 * class. A template control fills the pane. Its header holds a toolbar of icon buttons, its inner
 * panel holds a search box docked above a two-column tree table, and its bottom panel holds a
 * Close button. Nearly every toolbar button and menu item feeds the one onToolbarButton_Click
 * handler, so that handler must tell actions apart by sender. The context menus are built here but
 * are not attached to any control in this method.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using Excel = Microsoft.Office.Interop.Excel;
using AdxControls = ObroVik.AddIns.AdxControls;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;


using ObroVik.XL;
using Ixnenex.Common;
using Ixnenex.Common.SelectRangeController;
using Ixnenex.Common.UWPInterop;
using Ixnenex.Common.ExcelHelper;
using Ixnenex.Common.ExcelHelper.ConditionFormat;
using Ixnenex.Common.ExcelHelper.Error;
using Ixnenex.Common.ExcelHelper.Logger;
using Ixnenex.Common.Exceptions;
using Ixnenex.Common.HighlightText;
using Ixnenex.Common.License;
using Ixnenex.Common.Serializers;
using Ixnenex.Common.Threading;
using Ixnenex.Common.UserVoice;
using Ixnenex.Common.Win32;
using System.ComponentModel;

namespace ObroVik.AddIns.xlWorkbookManager
{
	partial class WBManagerMainForm : UserControl
	{
		/// <summary>
		/// Every container has its layout suspended before its children are configured and resumed
		/// at the end, so docking is worked out once rather than after each property is set.
		/// Left-docked toolbar children line up in reverse of the order they are added: buttonNew,
		/// added last, sits at x 3, and each 24-wide button moves the next one right by 24, so
		/// buttonNewMenu is at 27 and buttonOpen at 51. The 7-wide separators fit the same chain,
		/// taking separatorLeft from 147 to 154.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WBManagerMainForm));
			this.mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
			this.buttonClosePane = new ObroVik.AddIns.AdxControls.Button();
			this.panelToolbar = new ObroVik.AddIns.AdxControls.Panel();
			this.buttonSortZA = new ObroVik.AddIns.AdxControls.Button();
			this.buttonSortAZ = new ObroVik.AddIns.AdxControls.Button();
			this.separatorMiddle = new ObroVik.AddIns.AdxControls.LineSeparator();
			this.buttonClose = new ObroVik.AddIns.AdxControls.Button();
			this.buttonRemoveSheet = new ObroVik.AddIns.AdxControls.Button();
			this.buttonRename = new ObroVik.AddIns.AdxControls.Button();
			this.separatorLeft = new ObroVik.AddIns.AdxControls.LineSeparator();
			this.buttonSaveMenu = new ObroVik.AddIns.AdxControls.Button();
			this.buttonSave = new ObroVik.AddIns.AdxControls.Button();
			this.buttonOpenMenu = new ObroVik.AddIns.AdxControls.Button();
			this.buttonOpen = new ObroVik.AddIns.AdxControls.Button();
			this.buttonNewMenu = new ObroVik.AddIns.AdxControls.Button();
			this.buttonNew = new ObroVik.AddIns.AdxControls.Button();
			this.panelMain = new ObroVik.AddIns.AdxControls.Panel();
			this.panelTree = new ObroVik.AddIns.AdxControls.Panel();
			this.tree = new ObroVik.AddIns.AdxControls.Table();
			this.tableColumnContent = new ObroVik.AddIns.AdxControls.TableColumn();
			this.tableColumnSort = new ObroVik.AddIns.AdxControls.TableColumn();
			this.panelSearch = new ObroVik.AddIns.AdxControls.Panel();
			this.panelFind = new ObroVik.AddIns.AdxControls.Panel();
			this.comboBoxFind = new ObroVik.AddIns.AdxControls.ComboBox();
			this.buttonUpSearch = new ObroVik.AddIns.AdxControls.Button();
			this.buttonDownSearch = new ObroVik.AddIns.AdxControls.Button();
			this.buttonCloseSearch = new ObroVik.AddIns.AdxControls.Button();
			this.contextMenuNew = new ObroVik.AddIns.AdxControls.ContextMenu();
			this.contextWorkbook = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuSeparator1 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
			this.contextWorksheet = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextChart = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMacros = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMacrosSheet = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextDialogBox = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuOpen = new ObroVik.AddIns.AdxControls.ContextMenu();
			this.contextMenuSave = new ObroVik.AddIns.AdxControls.ContextMenu();
			this.contextSaveAs = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuTree = new ObroVik.AddIns.AdxControls.ContextMenu();
			this.contextSortAZ = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextSortZA = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextPageSetup = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextPrint = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextRename = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextRemoveSheet = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextClose = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuSeparator3 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
			this.contextCollapse = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextExpand = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuSeparator4 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
			this.contextUnhide = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextHide = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextVeryHidden = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.contextMenuSeparator5 = new ObroVik.AddIns.AdxControls.ContextMenuSeparator();
			this.contextExport = new ObroVik.AddIns.AdxControls.ContextMenuItem();
			this.mainTemplate.BottomPanel.SuspendLayout();
			this.mainTemplate.HeaderPanel.SuspendLayout();
			this.mainTemplate.InnerPanel.SuspendLayout();
			this.panelToolbar.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.panelTree.SuspendLayout();
			this.panelSearch.SuspendLayout();
			this.panelFind.SuspendLayout();
			this.comboBoxFind.SuspendLayout();
			this.contextMenuNew.SuspendLayout();
			this.contextMenuSave.SuspendLayout();
			this.contextMenuTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTemplate
			// 
			this.mainTemplate.BackColor = System.Drawing.Color.White;
			this.mainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			// 
			// mainTemplate.BottomPanel
			// 
			this.mainTemplate.BottomPanel.AdditionalLeftIndent = -5;
			this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
			this.mainTemplate.BottomPanel.Controls.Add(this.buttonClosePane);
			this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 613);
			this.mainTemplate.BottomPanel.Name = "panelBottom";
			this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
			this.mainTemplate.BottomPanel.ShowAboutButton = true;
			this.mainTemplate.BottomPanel.ShowActivateButton = true;
			this.mainTemplate.BottomPanel.ShowBarMenu = true;
			this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
			this.mainTemplate.BottomPanel.ShowHelpButton = true;
			this.mainTemplate.BottomPanel.ShowHomeButton = false;
			this.mainTemplate.BottomPanel.ShowLogoButton = true;
			this.mainTemplate.BottomPanel.ShowNoticeButton = false;
			this.mainTemplate.BottomPanel.ShowOptionsButton = false;
			this.mainTemplate.BottomPanel.ShowSupportButton = true;
			this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(350, 44);
			this.mainTemplate.BottomPanel.TabIndex = 6;
			this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
			this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			// 
			// mainTemplate.HeaderPanel
			// 
			this.mainTemplate.HeaderPanel.Controls.Add(this.panelToolbar);
			this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.HeaderPanel.Margin = new System.Windows.Forms.Padding(4);
			this.mainTemplate.HeaderPanel.Name = "Header";
			this.mainTemplate.HeaderPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.FullCaptionBarColor;
			this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(350, 48);
			this.mainTemplate.HeaderPanel.TabIndex = 7;
			this.mainTemplate.HeaderPanel.Text = null;
			this.mainTemplate.HeaderPanelHeight = 48;
			// 
			// mainTemplate.InnerPanel
			// 
			this.mainTemplate.InnerPanel.Controls.Add(this.panelMain);
			this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 48);
			this.mainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mainTemplate.InnerPanel.Name = "Panel";
			this.mainTemplate.InnerPanel.Padding = new System.Windows.Forms.Padding(2);
			this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.FullCaptionBarColor;
			this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(350, 565);
			this.mainTemplate.InnerPanel.TabIndex = 11;
			this.mainTemplate.InnerPanel.Text = null;
			this.mainTemplate.Location = new System.Drawing.Point(0, 0);
			this.mainTemplate.Margin = new System.Windows.Forms.Padding(4);
			this.mainTemplate.Name = "mainTemplate";
			this.mainTemplate.ShowAboutButton = true;
			this.mainTemplate.ShowActivateButton = true;
			this.mainTemplate.ShowBarMenu = true;
			this.mainTemplate.ShowHeaderPanel = true;
			this.mainTemplate.ShowHelpButton = true;
			this.mainTemplate.ShowLogoButton = true;
			this.mainTemplate.ShowNoticeButton = false;
			this.mainTemplate.ShowOptionsButton = false;
			this.mainTemplate.ShowSupportButton = true;
			this.mainTemplate.Size = new System.Drawing.Size(350, 657);
			this.mainTemplate.TabIndex = 0;
			this.mainTemplate.ThreadInfoProperties = null;
			this.mainTemplate.UseAutoScroll = false;
			this.mainTemplate.SizeChanged += new System.EventHandler(this.onMainTemplate_SizeChanged);
			// 
			// buttonClosePane
			// 
			this.buttonClosePane.Badge = -1;
			this.buttonClosePane.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonClosePane.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.TextOnly;
			this.buttonClosePane.Image = null;
			this.buttonClosePane.Location = new System.Drawing.Point(250, 623);
			this.buttonClosePane.Name = "buttonClosePane";
			this.buttonClosePane.Size = new System.Drawing.Size(84, 24);
			this.buttonClosePane.TabIndex = 4;
			this.buttonClosePane.Text = "Close";
			this.buttonClosePane.WithArrow = false;
			this.buttonClosePane.Click += new System.EventHandler(this.onButtonClosePane_Click);
			// 
			// panelToolbar
			// 
			this.panelToolbar.BackColor = System.Drawing.Color.Transparent;
			this.panelToolbar.Controls.Add(this.buttonSortZA);
			this.panelToolbar.Controls.Add(this.buttonSortAZ);
			this.panelToolbar.Controls.Add(this.separatorMiddle);
			this.panelToolbar.Controls.Add(this.buttonClose);
			this.panelToolbar.Controls.Add(this.buttonRemoveSheet);
			this.panelToolbar.Controls.Add(this.buttonRename);
			this.panelToolbar.Controls.Add(this.separatorLeft);
			this.panelToolbar.Controls.Add(this.buttonSaveMenu);
			this.panelToolbar.Controls.Add(this.buttonSave);
			this.panelToolbar.Controls.Add(this.buttonOpenMenu);
			this.panelToolbar.Controls.Add(this.buttonOpen);
			this.panelToolbar.Controls.Add(this.buttonNewMenu);
			this.panelToolbar.Controls.Add(this.buttonNew);
			this.panelToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelToolbar.Location = new System.Drawing.Point(0, 0);
			this.panelToolbar.Name = "panelToolbar";
			this.panelToolbar.Padding = new System.Windows.Forms.Padding(3, 14, 3, 10);
			this.panelToolbar.PanelType = ObroVik.AddIns.AdxControls.PanelType.CaptionBarColor;
			this.panelToolbar.Size = new System.Drawing.Size(350, 48);
			this.panelToolbar.TabIndex = 0;
			this.panelToolbar.Text = null;
			// 
			// buttonSortZA
			// 
			this.buttonSortZA.AutoSize = true;
			this.buttonSortZA.Badge = -1;
			this.buttonSortZA.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSortZA.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonSortZA.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonSortZA.Image = null;
			this.buttonSortZA.Location = new System.Drawing.Point(257, 14);
			this.buttonSortZA.Name = "buttonSortZA";
			this.buttonSortZA.Size = new System.Drawing.Size(24, 24);
			this.buttonSortZA.TabIndex = 10;
			this.buttonSortZA.Text = null;
			this.buttonSortZA.WithArrow = false;
			this.buttonSortZA.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonSortAZ
			// 
			this.buttonSortAZ.AutoSize = true;
			this.buttonSortAZ.Badge = -1;
			this.buttonSortAZ.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSortAZ.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonSortAZ.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonSortAZ.Image = null;
			this.buttonSortAZ.Location = new System.Drawing.Point(233, 14);
			this.buttonSortAZ.Name = "buttonSortAZ";
			this.buttonSortAZ.Size = new System.Drawing.Size(24, 24);
			this.buttonSortAZ.TabIndex = 9;
			this.buttonSortAZ.Text = null;
			this.buttonSortAZ.WithArrow = false;
			this.buttonSortAZ.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// separatorMiddle
			// 
			this.separatorMiddle.Dock = System.Windows.Forms.DockStyle.Left;
			this.separatorMiddle.Location = new System.Drawing.Point(226, 14);
			this.separatorMiddle.Name = "separatorMiddle";
			this.separatorMiddle.Size = new System.Drawing.Size(7, 24);
			this.separatorMiddle.Style = null;
			this.separatorMiddle.TabIndex = 14;
			this.separatorMiddle.TabStop = false;
			this.separatorMiddle.UseDefaultStyle = true;
			// 
			// buttonClose
			// 
			this.buttonClose.AutoSize = true;
			this.buttonClose.Badge = -1;
			this.buttonClose.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonClose.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonClose.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonClose.Image = null;
			this.buttonClose.Location = new System.Drawing.Point(202, 14);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(24, 24);
			this.buttonClose.TabIndex = 8;
			this.buttonClose.Text = null;
			this.buttonClose.WithArrow = false;
			this.buttonClose.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonRemoveSheet
			// 
			this.buttonRemoveSheet.AutoSize = true;
			this.buttonRemoveSheet.Badge = -1;
			this.buttonRemoveSheet.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonRemoveSheet.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonRemoveSheet.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonRemoveSheet.Image = null;
			this.buttonRemoveSheet.Location = new System.Drawing.Point(178, 14);
			this.buttonRemoveSheet.Name = "buttonRemoveSheet";
			this.buttonRemoveSheet.Size = new System.Drawing.Size(24, 24);
			this.buttonRemoveSheet.TabIndex = 7;
			this.buttonRemoveSheet.Text = null;
			this.buttonRemoveSheet.WithArrow = false;
			this.buttonRemoveSheet.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonRename
			// 
			this.buttonRename.AutoSize = true;
			this.buttonRename.Badge = -1;
			this.buttonRename.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonRename.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonRename.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonRename.Image = null;
			this.buttonRename.Location = new System.Drawing.Point(154, 14);
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Size = new System.Drawing.Size(24, 24);
			this.buttonRename.TabIndex = 6;
			this.buttonRename.Text = null;
			this.buttonRename.WithArrow = false;
			this.buttonRename.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// separatorLeft
			// 
			this.separatorLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.separatorLeft.Location = new System.Drawing.Point(147, 14);
			this.separatorLeft.Name = "separatorLeft";
			this.separatorLeft.Size = new System.Drawing.Size(7, 24);
			this.separatorLeft.Style = null;
			this.separatorLeft.TabIndex = 11;
			this.separatorLeft.TabStop = false;
			this.separatorLeft.UseDefaultStyle = true;
			// 
			// buttonSaveMenu
			// 
			this.buttonSaveMenu.AutoSize = true;
			this.buttonSaveMenu.Badge = -1;
			this.buttonSaveMenu.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSaveMenu.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonSaveMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonSaveMenu.Image = null;
			this.buttonSaveMenu.Location = new System.Drawing.Point(123, 14);
			this.buttonSaveMenu.Name = "buttonSaveMenu";
			this.buttonSaveMenu.Size = new System.Drawing.Size(24, 24);
			this.buttonSaveMenu.TabIndex = 5;
			this.buttonSaveMenu.Text = null;
			this.buttonSaveMenu.WithArrow = true;
			this.buttonSaveMenu.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.AutoSize = true;
			this.buttonSave.Badge = -1;
			this.buttonSave.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSave.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonSave.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonSave.Image = null;
			this.buttonSave.Location = new System.Drawing.Point(99, 14);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(24, 24);
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = null;
			this.buttonSave.WithArrow = false;
			this.buttonSave.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonOpenMenu
			// 
			this.buttonOpenMenu.AutoSize = true;
			this.buttonOpenMenu.Badge = -1;
			this.buttonOpenMenu.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonOpenMenu.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonOpenMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonOpenMenu.Image = null;
			this.buttonOpenMenu.Location = new System.Drawing.Point(75, 14);
			this.buttonOpenMenu.Name = "buttonOpenMenu";
			this.buttonOpenMenu.Size = new System.Drawing.Size(24, 24);
			this.buttonOpenMenu.TabIndex = 3;
			this.buttonOpenMenu.Text = null;
			this.buttonOpenMenu.WithArrow = true;
			this.buttonOpenMenu.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.AutoSize = true;
			this.buttonOpen.Badge = -1;
			this.buttonOpen.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonOpen.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonOpen.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonOpen.Image = null;
			this.buttonOpen.Location = new System.Drawing.Point(51, 14);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(24, 24);
			this.buttonOpen.TabIndex = 2;
			this.buttonOpen.Text = null;
			this.buttonOpen.WithArrow = false;
			this.buttonOpen.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonNewMenu
			// 
			this.buttonNewMenu.AutoSize = true;
			this.buttonNewMenu.Badge = -1;
			this.buttonNewMenu.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonNewMenu.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonNewMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonNewMenu.Image = null;
			this.buttonNewMenu.Location = new System.Drawing.Point(27, 14);
			this.buttonNewMenu.Name = "buttonNewMenu";
			this.buttonNewMenu.Size = new System.Drawing.Size(24, 24);
			this.buttonNewMenu.TabIndex = 1;
			this.buttonNewMenu.Text = null;
			this.buttonNewMenu.WithArrow = true;
			this.buttonNewMenu.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// buttonNew
			// 
			this.buttonNew.AutoSize = true;
			this.buttonNew.Badge = -1;
			this.buttonNew.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonNew.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonNew.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonNew.Image = null;
			this.buttonNew.Location = new System.Drawing.Point(3, 14);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(24, 24);
			this.buttonNew.TabIndex = 0;
			this.buttonNew.Text = null;
			this.buttonNew.WithArrow = false;
			this.buttonNew.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.panelTree);
			this.panelMain.Controls.Add(this.panelSearch);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(2, 2);
			this.panelMain.Name = "panelMain";
			this.panelMain.Padding = new System.Windows.Forms.Padding(1, 0, 1, 14);
			this.panelMain.PanelType = ObroVik.AddIns.AdxControls.PanelType.CaptionBarColor;
			this.panelMain.Size = new System.Drawing.Size(346, 561);
			this.panelMain.TabIndex = 1;
			this.panelMain.TabStop = true;
			this.panelMain.Text = null;
			// 
			// panelTree
			// 
			this.panelTree.Controls.Add(this.tree);
			this.panelTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTree.Location = new System.Drawing.Point(1, 52);
			this.panelTree.Name = "panelTree";
			this.panelTree.PanelType = ObroVik.AddIns.AdxControls.PanelType.CaptionBarColor;
			this.panelTree.Size = new System.Drawing.Size(344, 495);
			this.panelTree.TabIndex = 1;
			this.panelTree.TabStop = true;
			this.panelTree.Text = null;
			// 
			// tree
			// 
			this.tree.AutoHeightMaxValue = 0;
			this.tree.ColumnHeadersVisible = false;
			this.tree.Columns.Add(this.tableColumnContent);
			this.tree.Columns.Add(this.tableColumnSort);
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.OnEscOrEnterKeys;
			this.tree.EnableDragDrop = true;
			this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tree.HighlightedText = null;
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.MultiSelect = true;
			this.tree.Name = "tree";
			this.tree.ShowBorder = false;
			this.tree.ShowRowBorders = false;
			this.tree.Size = new System.Drawing.Size(344, 495);
			this.tree.TabIndex = 1;
			this.tree.UseDefaultStyle = true;
			this.tree.NodeValueChanging += new ObroVik.AddIns.AdxControls.TableValueChangingEventHandler(this.onTree_NodeValueChanging);
			this.tree.FocusedNodeChanged += new ObroVik.AddIns.AdxControls.TableFocusedNodeChangedEventHandler(this.onTree_FocusedNodeChanged);
			this.tree.SelectionChanged += new ObroVik.AddIns.AdxControls.TableSelectionChangedEventHandler(this.onTree_SelectionChanged);
			this.tree.NodeRightClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.onTree_NodeRightClick);
			this.tree.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.onTree_CustomDrawNodeCell);
			this.tree.BeforeEditorShown += new ObroVik.AddIns.AdxControls.TableEditorEventHandler(this.onTree_BeforeEditorShown);
			this.tree.AfterEditorHide += new System.EventHandler(this.onTree_AfterEditorHide);
			this.tree.NodesDragOver += new ObroVik.AddIns.AdxControls.TableNodesDragDropEventHandler(this.onTree_NodesDragOver);
			this.tree.NodesDragDrop += new ObroVik.AddIns.AdxControls.TableNodesDragDropEventHandler(this.onTree_NodesDragDrop);
			this.tree.NodesDragInto += new ObroVik.AddIns.AdxControls.TableNodesDragIntoEventHandler(this.onTree_NodesDragInto);
			this.tree.NodesDragStart += new ObroVik.AddIns.AdxControls.TableNodesDragDropEventHandler(this.onTree_NodesDragStart);
			this.tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onTree_KeyDown);
			this.tree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.onTree_KeyUp);
			this.tree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onTree_MouseDown);
			// 
			// tableColumnContent
			// 
			this.tableColumnContent.AllowHighlightText = true;
			this.tableColumnContent.AllowSort = false;
			this.tableColumnContent.Caption = "Worksheets tree";
			this.tableColumnContent.Checked = false;
			this.tableColumnContent.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnContent.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.TreeIndent;
			this.tableColumnContent.FieldName = "Worksheets tree";
			this.tableColumnContent.Fixed = false;
			this.tableColumnContent.Image = null;
			this.tableColumnContent.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnContent.Items")));
			this.tableColumnContent.MaxPopupItemsCount = 10;
			this.tableColumnContent.MinimumWidth = 5;
			this.tableColumnContent.NullValue = "";
			this.tableColumnContent.ShowHeaderCheckBox = false;
			this.tableColumnContent.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnContent.Visible = true;
			this.tableColumnContent.Width = 242;
			// 
			// tableColumnSort
			// 
			this.tableColumnSort.AllowHighlightText = true;
			this.tableColumnSort.AllowSort = false;
			this.tableColumnSort.Caption = "treeListColumn2";
			this.tableColumnSort.Checked = false;
			this.tableColumnSort.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnSort.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Text;
			this.tableColumnSort.FieldName = "sort";
			this.tableColumnSort.Fixed = false;
			this.tableColumnSort.Image = null;
			this.tableColumnSort.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnSort.Items")));
			this.tableColumnSort.MaxPopupItemsCount = 10;
			this.tableColumnSort.MinimumWidth = 5;
			this.tableColumnSort.NullValue = "";
			this.tableColumnSort.ShowHeaderCheckBox = false;
			this.tableColumnSort.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnSort.Visible = false;
			this.tableColumnSort.Width = 75;
			// 
			// panelSearch
			// 
			this.panelSearch.BackColor = System.Drawing.Color.Transparent;
			this.panelSearch.Controls.Add(this.panelFind);
			this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSearch.Location = new System.Drawing.Point(1, 0);
			this.panelSearch.Name = "panelSearch";
			this.panelSearch.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.panelSearch.PanelType = ObroVik.AddIns.AdxControls.PanelType.CaptionBarColor;
			this.panelSearch.Size = new System.Drawing.Size(344, 52);
			this.panelSearch.TabIndex = 0;
			this.panelSearch.Text = null;
			// 
			// panelFind
			// 
			this.panelFind.Controls.Add(this.comboBoxFind);
			this.panelFind.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFind.Location = new System.Drawing.Point(0, 0);
			this.panelFind.Name = "panelFind";
			this.panelFind.PanelType = ObroVik.AddIns.AdxControls.PanelType.CaptionBarColor;
			this.panelFind.Size = new System.Drawing.Size(344, 50);
			this.panelFind.TabIndex = 0;
			this.panelFind.Text = null;
			// 
			// comboBoxFind
			// 
			this.comboBoxFind.AllowOnlyNumbers = false;
			this.comboBoxFind.AllowPopupWhenTextChanged = true;
			this.comboBoxFind.AutoResetErrorMode = true;
			this.comboBoxFind.Buttons.Add(this.buttonUpSearch);
			this.comboBoxFind.Buttons.Add(this.buttonDownSearch);
			this.comboBoxFind.Buttons.Add(this.buttonCloseSearch);
			this.comboBoxFind.Controls.Add(this.buttonUpSearch);
			this.comboBoxFind.Controls.Add(this.buttonDownSearch);
			this.comboBoxFind.Controls.Add(this.buttonCloseSearch);
			this.comboBoxFind.DescriptionWidthPercent = 65;
			this.comboBoxFind.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.comboBoxFind.IsDropDown = false;
			this.comboBoxFind.IsSymbolsTyping = false;
			this.comboBoxFind.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxFind.Items")));
			this.comboBoxFind.Location = new System.Drawing.Point(0, 0);
			this.comboBoxFind.MaxLength = 32767;
			this.comboBoxFind.MaxPopupItemsCount = 10;
			this.comboBoxFind.Name = "comboBoxFind";
			this.comboBoxFind.PasswordChar = '\0';
			this.comboBoxFind.Placeholder = "Search";
			this.comboBoxFind.SelectedIndex = -1;
			this.comboBoxFind.ShowDescription = false;
			this.comboBoxFind.ShowDropButton = false;
			this.comboBoxFind.Size = new System.Drawing.Size(344, 30);
			this.comboBoxFind.TabIndex = 0;
			this.comboBoxFind.UseDefaultStyle = true;
			this.comboBoxFind.Value = "";
			this.comboBoxFind.TextChanging += new ObroVik.AddIns.AdxControls.TextChangingEventHandler(this.onComboBoxFind_TextChanging);
			this.comboBoxFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onComboBoxFind_KeyPress);
			this.comboBoxFind.Leave += new System.EventHandler(this.onComboBoxFind_Leave);
			// 
			// buttonUpSearch
			//
			this.buttonUpSearch.Badge = -1;
			this.buttonUpSearch.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonUpSearch.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonUpSearch.Image = null;
			this.buttonUpSearch.Location = new System.Drawing.Point(233, 1);
			this.buttonUpSearch.Name = "buttonUpSearch";
			this.buttonUpSearch.Size = new System.Drawing.Size(27, 28);
			this.buttonUpSearch.TabIndex = 0;
			this.buttonUpSearch.Text = "Up";
			this.buttonUpSearch.UseVisualStyleBackColor = true;
			this.buttonUpSearch.WithArrow = false;
			this.buttonUpSearch.Click += new System.EventHandler(this.onButtonSearch_Click);
			//
			// buttonDownSearch
			//
			this.buttonDownSearch.Badge = -1;
			this.buttonDownSearch.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonDownSearch.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonDownSearch.Image = null;
			this.buttonDownSearch.Location = new System.Drawing.Point(260, 1);
			this.buttonDownSearch.Name = "buttonDownSearch";
			this.buttonDownSearch.Size = new System.Drawing.Size(43, 28);
			this.buttonDownSearch.TabIndex = 0;
			this.buttonDownSearch.Text = "Down";
			this.buttonDownSearch.UseVisualStyleBackColor = true;
			this.buttonDownSearch.WithArrow = false;
			this.buttonDownSearch.Click += new System.EventHandler(this.onButtonSearch_Click);
			//
			// buttonCloseSearch
			//
			this.buttonCloseSearch.Badge = -1;
			this.buttonCloseSearch.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonCloseSearch.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.ImageOnly;
			this.buttonCloseSearch.Image = null;
			this.buttonCloseSearch.Location = new System.Drawing.Point(302, 1);
			this.buttonCloseSearch.Name = "buttonCloseSearch";
			this.buttonCloseSearch.Size = new System.Drawing.Size(41, 28);
			this.buttonCloseSearch.TabIndex = 0;
			this.buttonCloseSearch.Text = "Close";
			this.buttonCloseSearch.UseVisualStyleBackColor = true;
			this.buttonCloseSearch.WithArrow = false;
			this.buttonCloseSearch.Click += new System.EventHandler(this.onButtonSearch_Click);
			// 
			// contextMenuNew
			// 
			this.contextMenuNew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextWorkbook,
            this.contextMenuSeparator1,
            this.contextWorksheet,
            this.contextChart,
            this.contextMacros,
            this.contextMacrosSheet,
            this.contextDialogBox});
			this.contextMenuNew.Name = "contextMenuNew";
			this.contextMenuNew.Size = new System.Drawing.Size(201, 187);
			this.contextMenuNew.UseDefaultStyle = true;
			// 
			// contextWorkbook
			// 
			this.contextWorkbook.Name = "contextWorkbook";
			this.contextWorkbook.Padding = new System.Windows.Forms.Padding(0);
			this.contextWorkbook.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.contextWorkbook.Size = new System.Drawing.Size(200, 30);
			this.contextWorkbook.Text = "New Workbook";
			this.contextWorkbook.UseDefaultStyle = true;
			this.contextWorkbook.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMenuSeparator1
			// 
			this.contextMenuSeparator1.Name = "contextMenuSeparator1";
			this.contextMenuSeparator1.Padding = new System.Windows.Forms.Padding(0);
			this.contextMenuSeparator1.Size = new System.Drawing.Size(200, 3);
			this.contextMenuSeparator1.Text = "contextMenuSeparator1";
			this.contextMenuSeparator1.UseDefaultStyle = true;
			// 
			// contextWorksheet
			// 
			this.contextWorksheet.Name = "contextWorksheet";
			this.contextWorksheet.Padding = new System.Windows.Forms.Padding(0);
			this.contextWorksheet.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.W)));
			this.contextWorksheet.Size = new System.Drawing.Size(200, 30);
			this.contextWorksheet.Text = "Worksheet";
			this.contextWorksheet.UseDefaultStyle = true;
			this.contextWorksheet.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextChart
			// 
			this.contextChart.Name = "contextChart";
			this.contextChart.Padding = new System.Windows.Forms.Padding(0);
			this.contextChart.Size = new System.Drawing.Size(200, 30);
			this.contextChart.Text = "Chart";
			this.contextChart.UseDefaultStyle = true;
			this.contextChart.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMacros
			// 
			this.contextMacros.Name = "contextMacros";
			this.contextMacros.Padding = new System.Windows.Forms.Padding(0);
			this.contextMacros.Size = new System.Drawing.Size(200, 30);
			this.contextMacros.Text = "Macros MS Excel 4.0";
			this.contextMacros.UseDefaultStyle = true;
			this.contextMacros.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMacrosSheet
			// 
			this.contextMacrosSheet.Name = "contextMacrosSheet";
			this.contextMacrosSheet.Padding = new System.Windows.Forms.Padding(0);
			this.contextMacrosSheet.Size = new System.Drawing.Size(200, 30);
			this.contextMacrosSheet.Text = "Int. Macros Sheet";
			this.contextMacrosSheet.UseDefaultStyle = true;
			this.contextMacrosSheet.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextDialogBox
			// 
			this.contextDialogBox.Name = "contextDialogBox";
			this.contextDialogBox.Padding = new System.Windows.Forms.Padding(0);
			this.contextDialogBox.Size = new System.Drawing.Size(200, 30);
			this.contextDialogBox.Text = "Dialog Box";
			this.contextDialogBox.UseDefaultStyle = true;
			this.contextDialogBox.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMenuOpen
			// 
			this.contextMenuOpen.Name = "contextMenuNew";
			this.contextMenuOpen.Size = new System.Drawing.Size(61, 4);
			this.contextMenuOpen.UseDefaultStyle = true;
			// 
			// contextMenuSave
			// 
			this.contextMenuSave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextSaveAs});
			this.contextMenuSave.Name = "contextMenuNew";
			this.contextMenuSave.Size = new System.Drawing.Size(122, 34);
			this.contextMenuSave.UseDefaultStyle = true;
			// 
			// contextSaveAs
			// 
			this.contextSaveAs.Name = "contextSaveAs";
			this.contextSaveAs.Padding = new System.Windows.Forms.Padding(0);
			this.contextSaveAs.Size = new System.Drawing.Size(121, 30);
			this.contextSaveAs.Text = "Save as...";
			this.contextSaveAs.UseDefaultStyle = true;
			this.contextSaveAs.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMenuTree
			// 
			this.contextMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextSortAZ,
            this.contextSortZA,
            this.contextPageSetup,
            this.contextPrint,
            this.contextRename,
            this.contextRemoveSheet,
            this.contextClose,
            this.contextMenuSeparator3,
            this.contextCollapse,
            this.contextExpand,
            this.contextMenuSeparator4,
            this.contextUnhide,
            this.contextHide,
            this.contextVeryHidden,
            this.contextMenuSeparator5,
            this.contextExport});
			this.contextMenuTree.Name = "contextMenuNew";
			this.contextMenuTree.Size = new System.Drawing.Size(236, 403);
			this.contextMenuTree.UseDefaultStyle = true;
			// 
			// contextSortAZ
			// 
			this.contextSortAZ.Name = "contextSortAZ";
			this.contextSortAZ.Padding = new System.Windows.Forms.Padding(0);
			this.contextSortAZ.Size = new System.Drawing.Size(235, 30);
			this.contextSortAZ.Text = "Sort A to Z";
			this.contextSortAZ.UseDefaultStyle = true;
			this.contextSortAZ.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextSortZA
			// 
			this.contextSortZA.Name = "contextSortZA";
			this.contextSortZA.Padding = new System.Windows.Forms.Padding(0);
			this.contextSortZA.Size = new System.Drawing.Size(235, 30);
			this.contextSortZA.Text = "Sort Z to A";
			this.contextSortZA.UseDefaultStyle = true;
			this.contextSortZA.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextPageSetup
			// 
			this.contextPageSetup.Name = "contextPageSetup";
			this.contextPageSetup.Padding = new System.Windows.Forms.Padding(0);
			this.contextPageSetup.Size = new System.Drawing.Size(235, 30);
			this.contextPageSetup.Text = "Page setup";
			this.contextPageSetup.UseDefaultStyle = true;
			this.contextPageSetup.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextPrint
			// 
			this.contextPrint.Name = "contextPrint";
			this.contextPrint.Padding = new System.Windows.Forms.Padding(0);
			this.contextPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.contextPrint.Size = new System.Drawing.Size(235, 30);
			this.contextPrint.Text = "Print";
			this.contextPrint.UseDefaultStyle = true;
			this.contextPrint.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextRename
			// 
			this.contextRename.Name = "contextRename";
			this.contextRename.Padding = new System.Windows.Forms.Padding(0);
			this.contextRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.contextRename.Size = new System.Drawing.Size(235, 30);
			this.contextRename.Text = "Rename";
			this.contextRename.UseDefaultStyle = true;
			this.contextRename.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextRemoveSheet
			// 
			this.contextRemoveSheet.Name = "contextRemoveSheet";
			this.contextRemoveSheet.Padding = new System.Windows.Forms.Padding(0);
			this.contextRemoveSheet.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.contextRemoveSheet.Size = new System.Drawing.Size(235, 30);
			this.contextRemoveSheet.Text = "Delete a sheet";
			this.contextRemoveSheet.UseDefaultStyle = true;
			this.contextRemoveSheet.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextClose
			// 
			this.contextClose.Name = "contextClose";
			this.contextClose.Padding = new System.Windows.Forms.Padding(0);
			this.contextClose.Size = new System.Drawing.Size(235, 30);
			this.contextClose.Text = "Close a workbook";
			this.contextClose.UseDefaultStyle = true;
			this.contextClose.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMenuSeparator3
			// 
			this.contextMenuSeparator3.Name = "contextMenuSeparator3";
			this.contextMenuSeparator3.Padding = new System.Windows.Forms.Padding(0);
			this.contextMenuSeparator3.Size = new System.Drawing.Size(235, 3);
			this.contextMenuSeparator3.Text = "contextMenuSeparator3";
			this.contextMenuSeparator3.UseDefaultStyle = true;
			// 
			// contextCollapse
			// 
			this.contextCollapse.Name = "contextCollapse";
			this.contextCollapse.Padding = new System.Windows.Forms.Padding(0);
			this.contextCollapse.Size = new System.Drawing.Size(235, 30);
			this.contextCollapse.Text = "Collapse all workbooks";
			this.contextCollapse.UseDefaultStyle = true;
			this.contextCollapse.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextExpand
			// 
			this.contextExpand.Name = "contextExpand";
			this.contextExpand.Padding = new System.Windows.Forms.Padding(0);
			this.contextExpand.Size = new System.Drawing.Size(235, 30);
			this.contextExpand.Text = "Expand all workbooks";
			this.contextExpand.UseDefaultStyle = true;
			this.contextExpand.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMenuSeparator4
			// 
			this.contextMenuSeparator4.Name = "contextMenuSeparator4";
			this.contextMenuSeparator4.Padding = new System.Windows.Forms.Padding(0);
			this.contextMenuSeparator4.Size = new System.Drawing.Size(235, 3);
			this.contextMenuSeparator4.Text = "contextMenuSeparator4";
			this.contextMenuSeparator4.UseDefaultStyle = true;
			// 
			// contextUnhide
			// 
			this.contextUnhide.Name = "contextUnhide";
			this.contextUnhide.Padding = new System.Windows.Forms.Padding(0);
			this.contextUnhide.Size = new System.Drawing.Size(235, 30);
			this.contextUnhide.Text = "Unhide a sheet";
			this.contextUnhide.UseDefaultStyle = true;
			this.contextUnhide.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextHide
			// 
			this.contextHide.Name = "contextHide";
			this.contextHide.Padding = new System.Windows.Forms.Padding(0);
			this.contextHide.Size = new System.Drawing.Size(235, 30);
			this.contextHide.Text = "Hide a sheet";
			this.contextHide.UseDefaultStyle = true;
			this.contextHide.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextVeryHidden
			// 
			this.contextVeryHidden.Name = "contextVeryHidden";
			this.contextVeryHidden.Padding = new System.Windows.Forms.Padding(0);
			this.contextVeryHidden.Size = new System.Drawing.Size(235, 30);
			this.contextVeryHidden.Text = "Make a sheet \"very hidden\"";
			this.contextVeryHidden.UseDefaultStyle = true;
			this.contextVeryHidden.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// contextMenuSeparator5
			// 
			this.contextMenuSeparator5.Name = "contextMenuSeparator5";
			this.contextMenuSeparator5.Padding = new System.Windows.Forms.Padding(0);
			this.contextMenuSeparator5.Size = new System.Drawing.Size(235, 3);
			this.contextMenuSeparator5.Text = "contextMenuSeparator5";
			this.contextMenuSeparator5.UseDefaultStyle = true;
			// 
			// contextExport
			// 
			this.contextExport.Name = "contextExport";
			this.contextExport.Padding = new System.Windows.Forms.Padding(0);
			this.contextExport.Size = new System.Drawing.Size(235, 30);
			this.contextExport.Text = "Export workbook and sheet list";
			this.contextExport.UseDefaultStyle = true;
			this.contextExport.Click += new System.EventHandler(this.onToolbarButton_Click);
			// 
			// WBManagerMainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.BackColor = System.Drawing.Color.White;
			this.AutoScrollMinSize = new System.Drawing.Size(0, 365);
			this.Controls.Add(this.mainTemplate);
			this.Name = "WBManagerMainForm";
			this.Size = new System.Drawing.Size(350, 657);
			this.Load += new System.EventHandler(this.onLoad);
			this.mainTemplate.BottomPanel.ResumeLayout(false);
			this.mainTemplate.BottomPanel.PerformLayout();
			this.mainTemplate.HeaderPanel.ResumeLayout(false);
			this.mainTemplate.InnerPanel.ResumeLayout(false);
			this.panelToolbar.ResumeLayout(false);
			this.panelToolbar.PerformLayout();
			this.panelMain.ResumeLayout(false);
			this.panelTree.ResumeLayout(false);
			this.panelSearch.ResumeLayout(false);
			this.panelFind.ResumeLayout(false);
			this.comboBoxFind.ResumeLayout(false);
			this.comboBoxFind.PerformLayout();
			this.contextMenuNew.ResumeLayout(false);
			this.contextMenuSave.ResumeLayout(false);
			this.contextMenuTree.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private ObroVik.AddIns.AdxControls.Button buttonClosePane;
		private ObroVik.AddIns.AdxControls.Panel panelToolbar;
		private ObroVik.AddIns.AdxControls.Button buttonSortZA;
		private ObroVik.AddIns.AdxControls.Button buttonSortAZ;
		private ObroVik.AddIns.AdxControls.LineSeparator separatorMiddle;
		private ObroVik.AddIns.AdxControls.Button buttonClose;
		private ObroVik.AddIns.AdxControls.Button buttonRemoveSheet;
		private ObroVik.AddIns.AdxControls.Button buttonRename;
		private ObroVik.AddIns.AdxControls.LineSeparator separatorLeft;
		private ObroVik.AddIns.AdxControls.Button buttonSaveMenu;
		private ObroVik.AddIns.AdxControls.Button buttonSave;
		private ObroVik.AddIns.AdxControls.Button buttonOpenMenu;
		private ObroVik.AddIns.AdxControls.Button buttonOpen;
		private ObroVik.AddIns.AdxControls.Button buttonNewMenu;
		private ObroVik.AddIns.AdxControls.Button buttonNew;
		private ObroVik.AddIns.AdxControls.Panel panelMain;
		private ObroVik.AddIns.AdxControls.Panel panelTree;
		/// <summary>
		/// Internal rather than private, so other code in the assembly can reach the tree. Its
		/// first column, 242 wide, shows the indented tree, while the second column, with field
		/// "sort", stays hidden.
		/// </summary>
		internal ObroVik.AddIns.AdxControls.Table tree;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnContent;
		private ObroVik.AddIns.AdxControls.TableColumn tableColumnSort;
		private ObroVik.AddIns.AdxControls.Panel panelSearch;
		private ObroVik.AddIns.AdxControls.Panel panelFind;
		/// <summary>
		/// Holds the Up, Down and Close search buttons both in Buttons and as child controls, and
		/// all three share onButtonSearch_Click.
		/// </summary>
		private ObroVik.AddIns.AdxControls.ComboBox comboBoxFind;
		private ObroVik.AddIns.AdxControls.Button buttonUpSearch;
		private ObroVik.AddIns.AdxControls.Button buttonDownSearch;
		private ObroVik.AddIns.AdxControls.Button buttonCloseSearch;
		private ObroVik.AddIns.AdxControls.ContextMenu contextMenuNew;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextWorkbook;
		private ObroVik.AddIns.AdxControls.ContextMenuSeparator contextMenuSeparator1;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextWorksheet;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextChart;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextMacros;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextMacrosSheet;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextDialogBox;
		private ObroVik.AddIns.AdxControls.ContextMenu contextMenuOpen;
		private ObroVik.AddIns.AdxControls.ContextMenu contextMenuSave;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextSaveAs;
		/// <summary>
		/// Its items carry the F2, Delete and Ctrl+P shortcuts, and like the toolbar buttons each
		/// item raises onToolbarButton_Click.
		/// </summary>
		private ObroVik.AddIns.AdxControls.ContextMenu contextMenuTree;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextSortAZ;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextSortZA;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextPageSetup;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextPrint;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextRename;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextRemoveSheet;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextClose;
		private ObroVik.AddIns.AdxControls.ContextMenuSeparator contextMenuSeparator3;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextCollapse;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextExpand;
		private ObroVik.AddIns.AdxControls.ContextMenuSeparator contextMenuSeparator4;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextUnhide;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextHide;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextVeryHidden;
		private ObroVik.AddIns.AdxControls.ContextMenuSeparator contextMenuSeparator5;
		private ObroVik.AddIns.AdxControls.ContextMenuItem contextExport;
	}
}
