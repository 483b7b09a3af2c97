using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using AdxProColThread;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.Common
{
	public enum IxnenexAddinBuyNowUrlCode
	{
		None, NotSet, Undefined, Default, Blank, Excel, Tone, xl_suite_ultimate_win, CollectionForExcelPro, aucCommentsManager,
		ProductCollectionUserSettingsCustomFunctions
	}

	/// <summary>What a tool tells the licence check about itself: the licence component's type, its texts and image.</summary>
	public partial class AdxThreadInfoProperties
	{
		/// <summary>Licence kinds of the running installation (the stand-in knows none).</summary>
		public static bool IsBusiness, IsBusinessTerminal, IsTerminalUsers;
		public static bool IsRibbonWasClicked;

		public bool IsCollection { get; set; } = true;
		public string HelpFilename { get; set; }
		public string HelpFilenameAddin { get; set; }
		public string ProductNameShort { get; set; }

		public Type ThreadType { get; private set; }
		public ResourceManager Strings { get; private set; }
		public ResourceManager SuiteStrings { get; private set; }
		public Assembly Assembly { get; private set; }
		public Image Image { get; private set; }
		public IxnenexAddinBuyNowUrlCode BuyNowUrlCode { get; private set; }

		public void Init(Type threadType, ResourceManager strings, ResourceManager suiteStrings, Assembly assembly, Image image, IxnenexAddinBuyNowUrlCode buyNowUrlCode = IxnenexAddinBuyNowUrlCode.None)
		{
			ThreadType = threadType; Strings = strings; SuiteStrings = suiteStrings; Assembly = assembly; Image = image; BuyNowUrlCode = buyNowUrlCode;
		}

		/// <summary>A text of the tool's resources, else of the suite's; empty when neither has it.</summary>
		public string GetString(string name)
		{
			foreach (ResourceManager rm in new[] { Strings, SuiteStrings })
				if (rm != null)
					try { string s = rm.GetString(name); if (!string.IsNullOrEmpty(s)) return s; }
					catch (MissingManifestResourceException) { }
			return string.Empty;
		}

		public string ProductName { get { string s = GetString("ProductName"); return s.Length > 0 ? s : "Ultimate Suite for Microsoft Excel"; } }
	}

	/// <summary>The user's roaming settings the licence component may read.</summary>
	public class RoamingProfile { }

	/// <summary>The licence component opened for a tool: activated, registered, trial days left.</summary>
	public partial class AdxThreadInfo : IDisposable
	{
		private ProColThreadClass appObject;
		public AdxThreadInfoProperties Properties { get; private set; }

		/// <summary>Set when the loader was found moved and the user was told so.</summary>
		public static bool OpenedThreadErrorIxnenexloaderMovedHtmlLink;

		public AdxThreadInfo() : this(new AdxThreadInfoProperties()) { }
		public AdxThreadInfo(AdxThreadInfoProperties properties, RoamingProfile profile) : this(properties) { }

		public AdxThreadInfo(AdxThreadInfoProperties properties)
		{
			Properties = properties;
			try
			{
				appObject = (ProColThreadClass)Activator.CreateInstance(properties.ThreadType ?? typeof(ProColThreadClass));
				appObject.Method1(properties.ProductName, properties.GetString("ProductCode"));
			}
			catch (Exception)
			{
				appObject = null;
			}
			IsAppObject = appObject != null;
		}

		public ProColThreadClass AppObject { get { return appObject; } }
		/// <summary>Whether the licence component could be created, as the last check found.</summary>
		public static bool IsAppObject { get; private set; }
		public bool ActivatedVersion { get { return appObject != null && appObject.Property4; } }
		public bool RegisteredVersion { get { return appObject != null && appObject.Property3; } }
		public int TrialDays { get { return appObject != null ? appObject.Property7 : 0; } }
		/// <summary>The tool may run: activated, registered, or trial days left.</summary>
		public bool Allowed { get { return ActivatedVersion || RegisteredVersion || TrialDays > 0; } }

		public string InfRec { get { return appObject != null ? appObject.Property5 : string.Empty; } }
		public string DataPtr { get { return appObject != null ? appObject.Property6 : string.Empty; } }

		/// <summary>A page of the vendor's site with the place it is opened from.</summary>
		public string GetUrl2025(string place)
		{
			string url = Properties.GetString("ProductBuyNowUrl");
			if (url.Length == 0) url = Templates.Localization.strings.SupportPageUrl;
			return url + (url.Contains("?") ? "&" : "?") + "utm_content=" + Uri.EscapeDataString(place);
		}

		public DialogResult ShowAboutForm(bool firstStart)
		{
			using (var form = new aboutForm(GetRegistratorInfo())) return form.ShowDialog();
		}

		public DialogResult ShowAboutFormFreeVersion(bool firstStart) { return ShowAboutForm(firstStart); }

		/// <summary>The about form centred in a control (null: on the screen), with its help button when showHelp.</summary>
		public DialogResult ShowAboutForm(bool firstStart, bool showHelp, Control centerInControl)
		{
			using (var form = new aboutForm(GetRegistratorInfo(Properties.ProductName), centerInControl))
			{
				form.btnHelp.Visibility = showHelp ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
				return form.ShowDialog();
			}
		}

		/// <summary>A mail to support naming the product, its version and licence state, the host and the system.</summary>
		public string GenerateSupportMail(string productFullName)
		{
			string product = productFullName ?? Properties.ProductName;
			string version = (Properties.Assembly ?? Assembly.GetExecutingAssembly()).GetName().Version + (ActivatedVersion ? "" : "T");
			ObroVik.AddIns.XL.ExcelApplication app = ObroVik.AddIns.XL.adxExcelUtils.Application;
			string host = app != null ? "Excel " + app.excelApp.Version : string.Empty;
			return string.Format("mailto:{0}?subject={1}&body={2}", Templates.Localization.strings.SupportMailAddress,
				Uri.EscapeDataString(product + " version " + version),
				Uri.EscapeDataString(product + " (" + version + ")\n" + host + "\n" + Environment.OSVersion.VersionString));
		}

		public DialogResult ShowTrialForm()
		{
			using (var form = new trialForm(GetRegistratorInfo())) return form.ShowDialog();
		}

		public RegistratorInfo GetRegistratorInfo()
		{
			return new RegistratorInfo(Properties.ProductName, "mailto:" + Templates.Localization.strings.SupportMailAddress, Templates.Localization.strings.SupportPageUrl,
				Properties.GetString("ProductBuyNowUrl"), Properties.Assembly != null ? Properties.Assembly.GetName().Version.ToString() : string.Empty,
				null, appObject, Properties.Image);
		}

		public void Dispose()
		{
			if (appObject != null) appObject.Method3();
			appObject = null;
		}
	}

	/// <summary>How the check shows its answer.</summary>
	public sealed partial class DisplayModeParameters
	{
		public static DisplayModeParameters Instance = new DisplayModeParameters((Microsoft.Win32.RegistryKey)null);
		/// <summary>The registry key of the tool's options, where the shown dialogs are remembered.</summary>
		public readonly Microsoft.Win32.RegistryKey OptionsKey;
		public DisplayModeParameters(Microsoft.Win32.RegistryKey optionsKey) { OptionsKey = optionsKey; }
	}

	/// <summary>
	/// The licence check the tools call before they run: asks the licence component; when it refuses
	/// the trial form shows (unless the mode is silent) and the tool does not run.
	/// </summary>
	public partial class AdxThreadInfoCheck
	{
		public enum DialogueMode
		{
			Normal, None, Silent, NoDialogue, DontShowAnyDialog, OnlyTooltip, Messages, ShowForm, OneTimeAutoShow, TryAndCancelIfError,
			MessageBoxAndWebPage, WindowModal, Restore, WebClient, AfterAllRunnings, AfterEveryRun, Application, AskQuestion, AutoMode,
			Automatic, Closing, Div, EndOrError, Full, IfNotMatch, Information, Loaded, Modal, ModalFloatingForm, Nag, NotLoaded,
			OnlyIfNeeded, OpenForm, Popup, Server, Show, ShowAlways, ShowDialog, ShowDialogOnFinished, ShowDialogSilentAtFilteringMode,
			ShowIfDataModelDebuggingModeIsEnabled, ShowIfNeeded, ShowInactive, ShowMsgBoxAtFilteringMode, ShowMsgBoxModal, ShowWarningForm,
			StartUpDialogNoData, SupportAvailable, ToInitialRegistration, UseTaskDialogMode0Only, WarningMode, WithMessage
		}

		private readonly bool isCollection;

		public AdxThreadInfoCheck(bool isCollection = true, bool endInProcessingThread = false) { this.isCollection = isCollection; }

		/// <summary>The check before a tool runs; a use is counted when it passes.</summary>
		public bool Execute(AdxThreadInfoProperties properties, global::AddIns.Templates.Statistic.Statistic statistic)
		{
			bool allowed = Execute(properties, DialogueMode.Normal, DisplayModeParameters.Instance, true);
			if (allowed && statistic != null) global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.Suite, global::AddIns.Templates.Statistic.IncreaseType.Run);
			return allowed;
		}

		public bool Execute(AdxThreadInfoProperties info, DialogueMode mode, DisplayModeParameters ds, bool checkAppClosed = false)
		{
			using (AdxThreadInfo thread = new AdxThreadInfo(info))
				return Execute(thread, mode, true);
		}

		public bool Execute(AdxThreadInfo info) { return Execute(info, DialogueMode.Normal, true); }

		public bool Execute(AdxThreadInfoProperties properties) { return Execute(properties, DialogueMode.Normal, DisplayModeParameters.Instance); }

		bool Execute(AdxThreadInfo info, DialogueMode mode, bool showDialogs)
		{
			if (info.Allowed) return true;
			if (showDialogs && !IsSilent(mode)) info.ShowTrialForm();
			return false;
		}

		static bool IsSilent(DialogueMode mode)
		{
			return mode == DialogueMode.Silent || mode == DialogueMode.None || mode == DialogueMode.NoDialogue
				|| mode == DialogueMode.DontShowAnyDialog || mode == DialogueMode.OnlyTooltip || mode == DialogueMode.Restore;
		}
	}
}
