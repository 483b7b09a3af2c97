using System;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.XLConsolidate
{
	internal partial class AddinManager
	{
		/// <summary>The buttons' start: the launch conditions, the wizard of the type over Excel's window, then the run (behind the licence check).</summary>
		private void runWizard(WizardType wizardType)
		{
			CurrentWizardType = wizardType;
			if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.consolidate_worksheets_all_16_64, CurrentMessageCaption))
				return;
			IntPtr hostHwnd = adxExcelUtils.GetActiveWindowHandle(ExcelApp);
			if (hostHwnd == IntPtr.Zero)
				hostHwnd = WinAPI.GetActiveWindow();
			wizard = wizardType == WizardType.Consolidate ? new ConsolidateWizard(this, wizardType)
				: wizardType == WizardType.Combine ? (CwwWizard)new CombineWizard(this, wizardType) : new CopySeveralWizard(this, wizardType);
			asp(wizard.ShowDialogEx(hostHwnd, true) == DialogResult.OK ? Run(wizard.Options) : null);
		}

		/// <summary>The wizard's job on the sheets its pages chose; nothing runs unless the licence check passes.</summary>
		internal string Run(Options options)
		{
			using (AdxThreadInfo threadInfo = new AdxThreadInfo(GetThreadInfoProperties()))
				if (!threadInfo.RegisteredVersion || !threadInfo.ActivatedVersion)
					if (threadInfo.TrialDays < 1)
						return null;
			var result = ActionProcess.Instance.Run(ExcelApp, options);
			if (result.DestinationRange != null)
				adxRangeUtils.RangeSelect(result.DestinationRange);
			return null;
		}

		internal static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
			return properties;
		}
	}
}
