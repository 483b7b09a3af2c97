/*
 * Adds a split-workbook feature to an Excel add-in and keeps its settings and workbook wrappers.
 * AddinManager registers with a main module, hooks that module's lifecycle events, and places one
 * large button in a ribbon box with a matching Id; clicking it runs the wizard, and
 * runWizardThreadImpl later disposes the wizard and may open the resulting path. AppOptions is a
 * single shared instance that loads and saves wizard settings under a registry key, and
 * ComboBoxSetting and ComboBoxData persist one combo box's items, text and selected index.
 * WorkbookInfo and SheetInfo wrap Excel COM workbook and sheet objects, resolve their names lazily
 * and release the COM references they replace. Load must run before Save, because Save writes to
 * the key and ComboSaveToSettings that Load sets.
 */
namespace ObroVik.AddIns.SplitWorkbook {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Threading;
	using ObroVik.NativeMethods;

	using ObroVik.MSO;
	using ObroVik.AddIns.Common;
	using ObroVik.AddIns.AdxControls;
	using ObroVik.AddIns.Styles;
	using ObroVik.AddIns.XL;
	using ObroVik.AddIns.Templates;
    using LocalizationSplitWorkbook = ObroVik.AddIns.SplitWorkbook.Localization;

	internal partial class AddinManager : ObroVik.AddIns.Common.IModule
	{
		/// <summary>
		/// Created on the first read of Logger and shared by all instances.
		/// </summary>
		private static Logger logger;
        internal ObroVik.MSO.ADXAddinModule Module;
        private ADXRibbonButton theButton;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonTab ribbonTab;
        /// <summary>
        /// Assigned in the constructor, so Getinstance returns the most recently constructed
        /// manager, or null before any exists.
        /// </summary>
        private static AddinManager instance;
        /// <summary>
        /// GetRibbonBox reads the box flags and returns early only once both are true.
        /// </summary>
        private bool ribbonCreated = false;
        private bool ribbonCreatedBox1 = false;
        private bool ribbonCreatedBox2 = false;
        private ADXExcelAppEvents events;
        /// <summary>
        /// The wizard currently in use; runWizardThreadImpl disposes it and sets it back to null.
        /// </summary>
        private SwwWizard wizard = null;

        /// <summary>
        /// Fixed at true, so the !IsCollection branches in the initialize and finalize handlers do
        /// not run. The value is also passed to the Logger.
        /// </summary>
        internal static bool IsCollection => true;

        internal static bool IsBusinessVersion => false;

        internal static bool IsAutoBackupEnabled => false;

        /// <summary>
        /// Built from the localized product name and the executing assembly's version.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (AddinManager.logger == null)
                    AddinManager.logger = new Logger(LocalizationSplitWorkbook.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                return AddinManager.logger;
            }
        }

        /// <summary>
        /// Null when Module is null or when the host application is not an Excel _Application.
        /// </summary>
        internal Microsoft.Office.Interop.Excel._Application ExcelApp => this.Module == null ? null : this.Module.HostApplication as Microsoft.Office.Interop.Excel._Application;

        internal static AddinManager Getinstance() => AddinManager.instance;

        /// <summary>
        /// Recomputed on every read from the short product name and the user settings registry
        /// name.
        /// </summary>
        public static string OptionsKey => ObroVik.AddIns.Common.adxRegSettings.GetOptionsRegistryKey(LocalizationSplitWorkbook.strings.ProductNameShort, _TalraRen.Localization.strings.UserSettingsRegistryName);

        /// <summary>
        /// The localization cultures are set first so that later reads of localized strings use the
        /// add-in culture. Module must be assigned before the three event subscriptions below,
        /// because they dereference it.
        /// </summary>
        internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule)
        {
            AddinManager.instance = this;
            LocalizationSplitWorkbook.strings.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
            LocalizationSplitWorkbook.messages.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
            LocalizationSplitWorkbook.ui.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
            // Registering here lets EnableButtonsManager reach EnableButtons through the IModule
            // interface.
            EnableButtonsManager.Add((IModule)this);
            this.events = mainModule.GetEvents();
            this.Module = mainModule.Instance;
            this.Module.AddinInitialize += new ADXEvents_EventHandler(this.onModule_AddinInitialize);
            this.Module.AddinStartupComplete += new ADXEvents_EventHandler(this.onModule_AddinStartupComplete);
            this.Module.AddinFinalize += new ADXEvents_EventHandler(this.onModule_AddinFinalize);
        }

        void ObroVik.AddIns.Common.IModule.EnableButtons(bool enable) => this.EnableRibbon(enable);

        /// <summary>
        /// Enabling makes a hidden tab and group visible again and enables the button. Disabling
        /// only disables the button and leaves the tab and group visible. The null checks cover
        /// calls made before the ribbon has been built.
        /// </summary>
        private void EnableRibbon(bool enabled)
        {
            if (enabled)
            {
                if (this.ribbonTab != null && !this.ribbonTab.Visible)
                    this.ribbonTab.Visible = true;
                if (this.ribbonGroup != null && !this.ribbonGroup.Visible)
                    this.ribbonGroup.Visible = true;
            }
            if (this.theButton != null)
                this.theButton.Enabled = enabled;
        }

        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            // Nothing more happens unless the main module reports true from GetUserControl.
            if (!(this.Module as ObroVik.AddIns.Common.IMainModule).GetUserControl())
                return;

            if (!IsCollection)
            {
                adxExcelUtils.Initialize(this.Module.HostApplication as Microsoft.Office.Interop.Excel._Application, (object)this.Module, null);
                Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
            }
        }

        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            // Returns early when the Excel utilities were never initialized.
            if (adxExcelUtils.Application == null)
                return;

            if (!IsCollection)
                AdxHelper.FormsManager.DisposeStatic();
        }

        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates a shared group on the given tab, sets its captions and glyph, and then passes
        /// the group to GetRibbonGroup. The tab caption depends on the system DPI.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            this.ribbonTab = tab;
            this.ribbonGroup = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add((ADXRibbonCustomControl)this.ribbonGroup);
            this.ribbonGroup.Visible = true;
            this.ribbonGroup.Caption = LocalizationSplitWorkbook.ui.dummy;
            this.ribbonGroup.ScreenTip = LocalizationSplitWorkbook.ui.dummy;
            this.ribbonGroup.Shared = true;
            this.ribbonGroup.Id = "TabIxnenex_GroupMerge";
            this.ribbonGroup.ImageTransparentColor = Color.Transparent;
            this.ribbonGroup.Ribbons = ADXRibbons.adxRibbonWorkbook;
            // A DPI of 144 is 150% of 96. At or above it, the tab caption changes to the short
            // name only when DPIUtils asks for short names; otherwise the existing caption stays.
            // Below 144, the full name is always set.
            if (NativeMethods.WinAPI.GetSystemDpi() >= 144)
            {
                if (ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(Module.NativeWindowHandle))
                    tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
            }
            else
            {
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleName;
            }
            this.ribbonGroup.Glyph = (object)AddinImages.split_workbook;
            this.GetRibbonGroup(this.ribbonGroup);
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            if (this.ribbonCreated || group == null || !(group.Id == "TabIxnenexToolbox_GroupManage"))
                return;
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            // Skips the work once both box flags are set.
            if (this.ribbonCreatedBox1 && this.ribbonCreatedBox2)
                return;
            // Only the box with this Id receives the button; any other box, or a null box, is
            // ignored.
            if (box != null && box.Id == "TabIxnenexTools_GroupTransform_Box1")
            {
                this.theButton = new ADXRibbonButton(this.Module.GetContainer());
                box.Controls.Add((ADXRibbonCustomControl)this.theButton);
                this.theButton.Caption = LocalizationSplitWorkbook.ui.RibbonButtonCaption;
                this.theButton.Visible = true;
                this.theButton.Id = "TabIxnenexData_GroupManage_SplitWorkbook";
                this.theButton.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
                this.theButton.ScreenTip = "Split Workbook Wizard";
                this.theButton.SuperTip = LocalizationSplitWorkbook.ui.RibbonButtonSuperTip;
                this.theButton.ImageTransparentColor = Color.Transparent;
                this.theButton.Glyph = (object)AddinImages.split_workbook;
                this.theButton.Ribbons = ADXRibbons.adxRibbonWorkbook;
                // The click handler ignores the control and pressed arguments and simply starts
                // the wizard.
                this.theButton.OnClick += new ADXRibbonOnAction_EventHandler(this.onRubbonButtonSplitWorkbook_Click);
                this.theButton.KeyTip = "SPW";
                this.ribbonCreatedBox2 = true;
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        public void Undo(string operationId)
        {
        }

        private void onRubbonButtonSplitWorkbook_Click(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) => this.runWizard();

        /// <summary>
        /// param must be a string or null; any other type makes the cast throw. The message is
        /// shown before the wizard is disposed, because its icon comes from the wizard. Memory is
        /// then released, and the result of the last action decides whether anything is opened.
        /// </summary>
        private void runWizardThreadImpl(object param)
        {
            string message = (string)param;
            if (!string.IsNullOrEmpty(message))
                Messages.ShowInformation((System.Windows.Forms.IWin32Window)null, this.wizard?.getIcon(), message, LocalizationSplitWorkbook.strings.ProductNameShort, "");
            if (this.wizard != null)
                this.wizard.Dispose();
            this.wizard = (SwwWizard)null;
            adxExcelUtils.ReleaseMemory();
            ActionResult actionResult = ActionProcess.Instance.ActionResult;
            if (actionResult == null)
                return;
            // The path is opened only when all three conditions hold: it is non-empty, AutoOpen is
            // on, and at least one workbook was created. For example, with AutoOpen on but zero
            // workbooks created, nothing opens.
            if (!string.IsNullOrEmpty(actionResult.Path) && AppOptions.Instance.AutoOpen && actionResult.CreatedWorkbooksCount > 0)
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = actionResult.Path,
                    UseShellExecute = true,
                    Verb = "open"
                });
        }

    }

    #region Sprites Classes
	[ComVisible(false)]
	static class AddinDPISprites
	{
        /// <summary>
        /// Built on the first read of MB_warning and reused afterwards.
        /// </summary>
        private static SpriteSet mb_warning;

        internal static SpriteSet MB_warning
        {
            get
            {
                if (AddinDPISprites.mb_warning == null)
                {
                    // The five sprites are 96, 120, 144, 168 and 192 DPI images, matching the 100%
                    // to 200% scale slots.
                    AddinDPISprites.mb_warning = new SpriteSet();
                    AddinDPISprites.mb_warning.Sprite100 = (Image)_TalraRen.AddinImages.mb_warning_96;
                    AddinDPISprites.mb_warning.Sprite125 = (Image)_TalraRen.AddinImages.mb_warning_120;
                    AddinDPISprites.mb_warning.Sprite150 = (Image)_TalraRen.AddinImages.mb_warning_144;
                    AddinDPISprites.mb_warning.Sprite175 = (Image)_TalraRen.AddinImages.mb_warning_168;
                    AddinDPISprites.mb_warning.Sprite200 = (Image)_TalraRen.AddinImages.mb_warning_192;
                }
                return AddinDPISprites.mb_warning;
            }
        }
    }
    #endregion

    [ComVisible(false)]
	class LocalOptions
	{
        /// <summary>
        /// Holds a COM Range. Dispose releases it and sets it to null, so a second Dispose does
        /// nothing.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range savedSelectedRange { get; set; }

        public void Dispose()
        {
            if (this.savedSelectedRange != null)
            {
                Marshal.ReleaseComObject((object)this.savedSelectedRange);
                this.savedSelectedRange = (Microsoft.Office.Interop.Excel.Range)null;
            }
        }
    }

	[ComVisible(false)]
	class AppOptions
	{
        /// <summary>
        /// Created eagerly; the private constructor makes Instance the only way to reach it.
        /// </summary>
        private static AppOptions instance = new AppOptions();
        private string optionsKey;

        internal SplitScenario CurrentSplitScenario { get; set; }

        /// <summary>
        /// Set to 4096 by Load and read-only outside this class.
        /// </summary>
        public int MaxChunkSize { get; private set; }

        internal int ChunkSize { get; set; }

        internal string FilterList { get; set; }

        public bool AutoRename { get; internal set; }

        public bool AutoOpen { get; internal set; }

        internal static AppOptions Instance => AppOptions.instance;

        public ComboBoxSetting ComboSaveToSettings { get; internal set; }

        private AppOptions()
        {
        }

        /// <summary>
        /// Remembers the key for Save, then reads each setting with a default used when the value
        /// is absent.
        /// </summary>
        public void Load(string registryKey)
        {
            this.optionsKey = registryKey;
            this.MaxChunkSize = 4096;
            // The stored integer is cast to SplitScenario with a default of 2. Values other than
            // 0, 1 or 2 fall back to selectSheets; for example, a stored 7 becomes selectSheets.
            this.CurrentSplitScenario = (SplitScenario)ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(this.optionsKey, "SplitScenario", 2);
            if ((int)this.CurrentSplitScenario != 0 && (int)this.CurrentSplitScenario != 1 && (int)this.CurrentSplitScenario != 2)
                this.CurrentSplitScenario = SplitScenario.selectSheets;
            this.ChunkSize = ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(this.optionsKey, "ChunkSize", 1);
            this.FilterList = ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(this.optionsKey, "FilterList", LocalizationSplitWorkbook.ui.FilterListDefaultValue);
            this.AutoRename = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(this.optionsKey, "AutoRename", true);
            this.AutoOpen = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(this.optionsKey, "AutoOpen", false);
            // A new ComboBoxSetting is created on every Load, so Read actually fills it each time.
            // Its default text is the user's Personal folder path followed by a backslash.
            this.ComboSaveToSettings = new ComboBoxSetting("SaveTo", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\");
            this.ComboSaveToSettings.Read(this.optionsKey);
        }

        /// <summary>
        /// Writes the same value names that Load reads, using the key Load stored.
        /// </summary>
        public void Save()
        {
            ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(this.optionsKey, "SplitScenario", (int)this.CurrentSplitScenario);
            ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(this.optionsKey, "ChunkSize", this.ChunkSize);
            ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(this.optionsKey, "FilterList", this.FilterList);
            ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(this.optionsKey, "AutoRename", this.AutoRename);
            ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(this.optionsKey, "AutoOpen", this.AutoOpen);
            this.ComboSaveToSettings.Save(this.optionsKey);
        }
    }

	/// <summary>
	/// Persists one combo box under three registry values: Name_List, Name_Text and Name_Index.
	/// </summary>
	public class ComboBoxSetting
	{
		private string defaultValue;
		private ComboBoxData _value;

		public string Name { get; private set; }

		public string NameToLower { get; private set; }

		public bool IsDirty { get; set; }

		public ComboBoxSetting(string name, string defaultValue)
		{
			this.Name = name;
			this.NameToLower = name.ToLower();
			this.IsDirty = false;
			this.defaultValue = defaultValue;
		}

		public ComboBoxData Value => this._value;

		/// <summary>
		/// Does nothing when a value has already been read. The registry index is one-based, with 0
		/// meaning no selection: a stored 0 becomes -1 and a stored 3 becomes 2.
		/// </summary>
		internal void Read(string optionsKey)
		{
			if (this._value != null)
				return;

			string[] stringsValue = adxRegSettings.RegGetStringsValue(optionsKey, this.Name + "_List", new string[0]);
			string stringValue = adxRegSettings.RegGetStringValue(optionsKey, this.Name + "_Text", this.defaultValue);
			int num = adxRegSettings.RegGetIntValue(optionsKey, this.Name + "_Index", 0);
			--num;
			this._value = new ComboBoxData(this, this.Name, stringsValue, stringValue, num);
		}

		/// <summary>
		/// Requires Read to have run first, since it uses _value. SelectedIndex + 1 is written, so
		/// -1 is stored as 0, which mirrors the decrement in Read.
		/// </summary>
		internal void Save(string optionsKey)
		{
			string[] items = new string[this._value.Items.Length];
			for (int index = 0; index <= this._value.Items.Length - 1; ++index)
				items[index] = this._value.Items[index].ToString();
			adxRegSettings.RegSetStringsValue(optionsKey, this._value.Name + "_List", items);
			adxRegSettings.RegSetIntValue(optionsKey, this._value.Name + "_Index", this._value.SelectedIndex + 1);
			adxRegSettings.RegSetStringValue(optionsKey, this.Name + "_Text", this._value.Text);
		}
	}

	public class ComboBoxData
	{
		/// <summary>
		/// -1 means no item is selected.
		/// </summary>
		private int _selectedIndex = -1;
		private bool _isDirty;
		private string _text;
		private string[] _items;

		public string Name { get; private set; }

		/// <summary>
		/// Setting Text marks the parent setting dirty directly; the local IsDirty flag is left
		/// alone.
		/// </summary>
		public string Text
		{
			get => this._text;
			set
			{
				this._text = value;
				this.Parent.IsDirty = true;
			}
		}

		public int TextSelectionStart { get; set; }

		public int TextSelectionLength { get; set; }

		/// <summary>
		/// Because the constructor assigns Items through this setter, the parent becomes dirty as
		/// soon as a ComboBoxData is built.
		/// </summary>
		public string[] Items
		{
			get => this._items;
			set
			{
				this._items = value;
				this.Parent.IsDirty = true;
			}
		}

		public int SelectedIndex
		{
			get => this._selectedIndex;
			set => this._selectedIndex = value;
		}

		internal ComboBoxSetting Parent { get; private set; }

		/// <summary>
		/// Converts the list to an array and delegates to the array constructor.
		/// </summary>
		public ComboBoxData(ComboBoxSetting parent, string name, List<string> items, string text, int index)
            : this(parent, name, items.ToArray(), text, index)
        {
        }

		/// <summary>
		/// Items keeps the caller's array reference rather than a copy. Text is assigned through
		/// the field, so it does not set the dirty flag.
		/// </summary>
		public ComboBoxData(ComboBoxSetting parent, string name, string[] items, string text, int index)
		{
			this.Parent = parent;
			this.Name = name;
			this.Items = items;
			string[] strArray = new string[items.Length];
			for (int index1 = 0; index1 <= items.Length - 1; ++index1)
			{
				items[index1] = items[index1].ToString();
				strArray[index1] = items[index1].ToString();
			}
			this._text = text;
			this.SelectedIndex = index;
			this.TextSelectionStart = 0;
			this._isDirty = false;
		}

		/// <summary>
		/// Throws ArgumentException when name differs from Name. Items are appended to whatever the
		/// combo box already holds, and then the text is set.
		/// </summary>
		public void SetupComboBox(string name, ComboBox comboBox)
		{
			if (name != this.Name)
                throw new ArgumentException(nameof(name));
            
			if (this.Items != null)
				comboBox.Items.AddRange((object[])this.Items);
			comboBox.Text = this.Text;
        }

		/// <summary>
		/// A value equal to the current one is ignored. A change is passed on to the parent when
		/// the parent's flag differs, so clearing this flag also clears the parent's.
		/// </summary>
		public bool IsDirty
		{
			get => this._isDirty;
			set
			{
				if (this._isDirty == value)
					return;

				this._isDirty = value;
				if (this.Parent == null || this.Parent.IsDirty == this._isDirty)
					return;

				this.Parent.IsDirty = this._isDirty;
			}
		}
	}

	/// <summary>
	/// Helper class to gather workbook's properties
	/// </summary>
	[ComVisible(false)]
	public class WorkbookInfo
	{
		private Microsoft.Office.Interop.Excel._Workbook book;

		/// <summary>
		/// Reached only through GetNew. A null book is accepted; FullName, Name and Extension then
		/// stay null, while Sheets is always created.
		/// </summary>
		private WorkbookInfo(Microsoft.Office.Interop.Excel._Workbook book)
		{
			this.book = book;
			if (this.book != null)
			{
				this.FullName = this.book.FullName;
				this.Name = this.book.Name;
				this.Extension = this.getWorkbookFileExtension(this.book).ToLower();
			}
			this.Sheets = new List<SheetInfo>();
		}

		/// <summary>
		/// Maps the workbook's FileFormat to an extension without a dot. Several formats share one
		/// extension; for example, all three CSV variants give "csv". Any format not listed gives
		/// "xls".
		/// </summary>
		private string getWorkbookFileExtension(Microsoft.Office.Interop.Excel._Workbook workbook)
		{
			Microsoft.Office.Interop.Excel.XlFileFormat fileFormat = workbook.FileFormat;
			string str = string.Empty;
			switch (fileFormat)
			{
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlCSV:
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlCSVMac:
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlCSVMSDOS:
					str = "csv";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook:
					str = "xlsx";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled:
					str = "xlsm";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlSYLK:
					str = "slk";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlCurrentPlatformText:
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlTextMac:
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlTextMSDOS:
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlUnicodeText:
					str = "txt";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlWebArchive:
					str = "mhtml";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml:
					str = "html";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLTemplateMacroEnabled:
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLTemplate:
					str = "xltx";
					break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlTemplate:
                    str = "xlt";
                    break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlTextPrinter:
                    str = "prn";
                    break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlDIF:
                    str = "dif";
                    break;
				case Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel12:
                    str = "xlsb";
					break;

                default:
					str = "xls";
					break;
			}
			return str;
		}

		public string Extension { get; private set; }

		/// <summary>
		/// The previous COM reference is released before the new one is stored. A non-null value
		/// refreshes FullName and Name but not Extension; null keeps the old names.
		/// </summary>
		public Microsoft.Office.Interop.Excel._Workbook Book
		{
			get => this.book;
			internal set
			{
				if (this.book != null)
					Marshal.ReleaseComObject((object)this.book);
				if ((this.book = value) == null)
					return;
				this.FullName = this.book.FullName;
				this.Name = this.book.Name;
			}
		}

		public string FullName { get; protected set; }

		public string Name { get; protected set; }

		internal List<SheetInfo> Sheets { get; private set; }

		public bool IsOpened => this.Book != null;

		/// <summary>
		/// Reads Name through late binding, so any kind of active sheet works, then releases the
		/// reference. Returns an empty string when there is no active sheet.
		/// </summary>
		public string ActiveSheetName
		{
			get
			{
				string str = string.Empty;
				if (this.Book.ActiveSheet is object obj)
				{
					str = (string)obj.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, (System.Reflection.Binder)null, obj, (object[])null);
					Marshal.ReleaseComObject(obj);
				}
				return str;
			}
		}

		/// <summary>
		/// Does nothing without a workbook. Any exception from activation is caught, so callers get
		/// no sign that activation failed.
		/// </summary>
		public void Activate()
		{
			if (this.Book == null)
				return;
			try
			{
				adxWorkbookUtils.ActivateIfNotActive((Microsoft.Office.Interop.Excel.Workbook)this.Book);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Setting Book to null releases the COM workbook through the setter.
		/// </summary>
		public void Dispose() => this.Book = (Microsoft.Office.Interop.Excel._Workbook)null;

		internal static WorkbookInfo GetNew(Microsoft.Office.Interop.Excel._Workbook book) => new WorkbookInfo(book);

		/// <summary>
		/// Looks for an existing sheet by a case-insensitive name comparison and returns it, or
		/// adds a new one. For example, appending "Data" after "DATA" returns the same SheetInfo.
		/// </summary>
		internal SheetInfo AppendSheet(string sheetName)
		{
			SheetInfo sheetInfo = this.Sheets.FirstOrDefault<SheetInfo>((Func<SheetInfo, bool>)(s => string.Compare(s.SheetName, sheetName, true) == 0));
			if (sheetInfo == null)
			{
				sheetInfo = new SheetInfo(this, sheetName);
				this.Sheets.Add(sheetInfo);
			}
			return sheetInfo;
		}
	}

	/// <summary>
	/// Helper class to gather sheets properties
	/// </summary>
	[ComVisible(false)]
	class SheetInfo
	{
		private string sheetName = string.Empty;
		/// <summary>
		/// The COM sheet object, or null until it is looked up or assigned.
		/// </summary>
		private object sheet;

		public readonly WorkbookInfo BookInfo;

		/// <summary>
		/// The getter looks the sheet up by SheetName in the workbook's Sheets collection on first
		/// use and releases the collection afterwards. The setter releases any previous sheet
		/// before storing the new value.
		/// </summary>
		public object Sheet
		{
			get
			{
				if (this.sheet == null && this.BookInfo.Book != null)
				{
					Microsoft.Office.Interop.Excel.Sheets sheets = this.BookInfo.Book.Sheets;
					this.sheet = sheets[(object)this.SheetName];
					adxUtils.ReleaseComObject<Microsoft.Office.Interop.Excel.Sheets>(sheets);
				}
				return this.sheet;
			}
			set
			{
                if (this.sheet != null)
                    Marshal.ReleaseComObject(this.sheet);
                this.sheet = value;
			}
		}

		/// <summary>
		/// When no name is stored and a sheet object exists, Name is read once through late binding
		/// and cached.
		/// </summary>
		public string SheetName
		{
			get
			{
                if (string.IsNullOrEmpty(this.sheetName) && this.sheet != null)
					this.sheetName = this.sheet.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, (System.Reflection.Binder)null, this.sheet, (object[])null) as string;
				return this.sheetName;
			}
		}

		/// <summary>
		/// Activates the workbook first and then the sheet. Returns true when no exception occurs,
		/// even if no sheet was found, and false when the workbook is missing or a call throws.
		/// </summary>
		public bool ActivateSheet()
		{
			var isActive = false;
			if (this.BookInfo != null && this.BookInfo.Book != null)
			{
				try
				{
					this.BookInfo.Activate();
					if (this.Sheet != null)
						this.sheet.GetType().InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.sheet, (object[])null);
					isActive = true;
				}
				catch (Exception er)
				{

				}
			}
            return isActive;
		}

		/// <summary>
		/// Names longer than 31 characters, Excel's sheet-name limit, are cut to 31. Square
		/// brackets, which Excel does not allow in sheet names, become parentheses; for example,
		/// "Q1 [draft]" becomes "Q1 (draft)".
		/// </summary>
		internal SheetInfo(WorkbookInfo bookInfo, string sheetName)
		{
			this.BookInfo = bookInfo;
			if (sheetName != null && sheetName.Length > 31)
				sheetName = sheetName.Substring(0, 31);
			if (!string.IsNullOrEmpty(sheetName))
				sheetName = sheetName.Replace("[", "(").Replace("]", ")");
			this.sheetName = sheetName;
		}

		/// <summary>
		/// Starts with an empty name, so SheetName reads the name from the given sheet object on
		/// first access.
		/// </summary>
		internal SheetInfo(WorkbookInfo bookInfo, object xlSheet)
		  : this(bookInfo, string.Empty)
		{
			this.sheet = xlSheet;
		}

        /// <summary>
        /// Assigning null through the Sheet setter releases the held COM sheet.
        /// </summary>
        public void Dispose() => this.Sheet = null;
    }
}
