using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using messages = ObroVik.AddIns.XLDupRemover.Localization.messages;

namespace ObroVik.AddIns.XLDupRemover
{
	/// <summary>
	/// The texts are read when the class is first used, so the culture set by AddinManager's
	/// constructor must be in place by then.
	/// </summary>
	[ComVisible(false)]
	internal static class Consts
	{
		/// <summary>What the final message names for each action and copy target.</summary>
		public static readonly Dictionary<ProcessAction, string> ACTION_RESULT_NAMES = new Dictionary<ProcessAction, string> {
			{ ProcessAction.daSelect, messages.msgFinalResultCompletedAction_Select }, { ProcessAction.daColor, messages.msgFinalResultCompletedAction_Color },
			{ ProcessAction.daCopy, messages.msgFinalResultCompletedAction_Copy }, { ProcessAction.daDelete, messages.msgFinalResultCompletedAction_Delete },
			{ ProcessAction.daMove, messages.msgFinalResultCompletedAction_Move }, { ProcessAction.daAddStatusColumn, messages.msgFinalResultCompletedAction_Status } };
		/// <summary>
		/// Holds the three copy targets the last step offers, as the table above holds the six
		/// actions it offers.
		/// </summary>
		public static readonly Dictionary<CopyOption, string> COPYOPTIONS_RESULT_NAMES = new Dictionary<CopyOption, string> {
			{ CopyOption.coNewWorksheet, messages.msgFinalResultCopyDestination_NewWorksheet }, { CopyOption.coNewWorkbook, messages.msgFinalResultCopyDestination_NewWorkbook },
			{ CopyOption.coExistingWorksheet, messages.msgFinalResultCopyDestination_ExistingWorksheet } };
		/// <summary>The text the status column gets for each kind of row found.</summary>
		public static readonly Dictionary<FindDataTypeSSR, string> StatusColumnMarkersSSR = new Dictionary<FindDataTypeSSR, string> {
			{ FindDataTypeSSR.fdsDuplicates, messages.StatusColumnMarkersSSR_Duplicates }, { FindDataTypeSSR.fdsDuplicatesAnd1stOne, messages.StatusColumnMarkersSSR_DuplicatesAnd1stOne },
			{ FindDataTypeSSR.fdsUniques, messages.StatusColumnMarkersSSR_Uniques }, { FindDataTypeSSR.fdsUniquesAnd1stOne, messages.StatusColumnMarkersSSR_UniquesAnd1stOne },
			{ FindDataTypeSSR.fds1stOneOfDuplicates, messages.StatusColumnMarkersSSR_1stOneOfDuplicates } };
		/// <summary>
		/// The two-table compare has only two kinds of result, so there are only two markers.
		/// </summary>
		public static readonly Dictionary<FindDataTypeCTR, string> StatusColumnMarkersCTR = new Dictionary<FindDataTypeCTR, string> {
			{ FindDataTypeCTR.fdCTRDuplicates, messages.StatusColumnMarkersCTR_Duplicates }, { FindDataTypeCTR.fdCTRUniques, messages.StatusColumnMarkersCTR_Uniques } };

		/// <summary>The licence properties the wizard's check reads: the suite's key, this tool's texts.</summary>
		public static AdxThreadInfoProperties GetThreadInfoProperties()
		{
			// A new object is made on each call; the suite's thread class, both resource managers,
			// this assembly and the suite image go into its Init.
			AdxThreadInfoProperties properties = new AdxThreadInfoProperties();
			properties.Init(typeof(AdxProColThread.ProColPersonalThread25Class), Localization.strings.ResourceManager, _TalraRen.Localization.strings.ResourceManager, Assembly.GetExecutingAssembly(), _TalraRen.AddinImages.xl_suite, default(IxnenexAddinBuyNowUrlCode));
			return properties;
		}

		public static string msgNotSupportedVersion
		{
			// The message names this tool and the version of its assembly.
			get { return adxOfficeUtils.GetNotSupportedVersionCollectionMessage(Localization.strings.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString()); }
		}
	}
}
