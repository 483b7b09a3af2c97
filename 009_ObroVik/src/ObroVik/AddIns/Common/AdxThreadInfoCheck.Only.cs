using AdxProColThread;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.Common
{
	public partial class AdxThreadInfoCheck
	{
		/// <summary>The check of a tool that has run (bOnly: this tool's own check); it asks the licence as the other Execute does.</summary>
		public bool Execute(AdxThreadInfoProperties info, DialogueMode mode, DisplayModeParameters ds, bool bOnly, bool checkAppClosed = false)
		{
			return Execute(info, mode, ds, checkAppClosed);
		}
	}
}
