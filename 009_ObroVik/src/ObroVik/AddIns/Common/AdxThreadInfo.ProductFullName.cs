using System.Windows.Forms;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.Common
{
	public partial class AdxThreadInfo
	{
		/// <summary>The trial form whose support mail names the tool (productFullName).</summary>
		public DialogResult ShowTrialForm(string productFullName)
		{
			using (var form = new trialForm(GetRegistratorInfo(productFullName))) return form.ShowDialog();
		}

		/// <summary>The about form whose support mail names the tool (productFullName).</summary>
		public DialogResult ShowAboutForm(bool firstStart, string productFullName)
		{
			using (var form = new aboutForm(GetRegistratorInfo(productFullName))) return form.ShowDialog();
		}

		RegistratorInfo GetRegistratorInfo(string productFullName)
		{
			RegistratorInfo info = GetRegistratorInfo();
			return new RegistratorInfo(info.ProductName, GenerateSupportMail(productFullName), info.HomePage, info.BuyNowUrl, info.Version, info.HelpFile, appObject, info.Image);
		}
	}
}
