using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AdxProColThread;
using DevExpress.XtraBars;

namespace ObroVik.AddIns.Templates
{
	/// <summary>What the about and trial forms show: the product, its links and the licence component's answer.</summary>
	public class RegistratorInfo
	{
		public RegistratorInfo(string productName, string supportMail, string homePage, string buyNowUrl, string version, string helpFile, ProColThreadClass appObject, Image image)
		{
			ProductName = productName; SupportMail = supportMail; HomePage = homePage; BuyNowUrl = buyNowUrl;
			Version = version; HelpFile = helpFile; AppObject = appObject; Image = image;
		}
		public RegistratorInfo(string productName, string productFullName, string supportMail, string homePage, string buyNowUrl, string version, string helpFile, ProColThreadClass appObject, Image image, bool office2013, bool showBuyNow)
			: this(productName, supportMail, homePage, buyNowUrl, version, helpFile, appObject, image) { }

		public string ProductName { get; private set; }
		public string SupportMail { get; private set; }
		public string HomePage { get; private set; }
		public string BuyNowUrl { get; private set; }
		public string Version { get; private set; }
		public string HelpFile { get; private set; }
		public ProColThreadClass AppObject { get; private set; }
		public Image Image { get; private set; }
		/// <summary>
		/// With no licence object, the product counts as not activated, not registered, and with 0
		/// trial days.
		/// </summary>
		public bool Activated { get { return AppObject != null && AppObject.Property4; } }
		public bool Registered { get { return AppObject != null && AppObject.Property3; } }
		public int TrialDays { get { return AppObject != null ? AppObject.Property7 : 0; } }
	}

	/// <summary>The common look of the about and trial forms: the product's picture and name, a text, buttons below.</summary>
	public class RegistratorForm : Form
	{
		protected readonly RegistratorInfo Info;
		protected readonly Label LabelText;
		protected readonly FlowLayoutPanel Buttons;

		protected RegistratorForm(RegistratorInfo info)
		{
			Info = info;
			Text = info.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(420, 200);
			var picture = new PictureBox { Image = info.Image, Location = new Point(12, 12), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom };
			var name = new Label { Text = info.ProductName, Location = new Point(88, 12), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
			LabelText = new Label { Location = new Point(88, 40), Size = new Size(320, 100) };
			// Buttons flow right to left, so the first one added sits rightmost.
			Buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
			Controls.AddRange(new Control[] { picture, name, LabelText, Buttons });
		}

		protected Button AddButton(string text, DialogResult result, Action click)
		{
			var button = new Button { Text = text, DialogResult = result, AutoSize = true };
			// Buttons with DialogResult None run their action and leave the form open; the others
			// close it after the click.
			if (click != null) button.Click += (s, e) => click();
			Buttons.Controls.Add(button);
			return button;
		}

		protected static void Open(string link)
		{
			// A null or empty link does nothing, and a failure to start it is swallowed.
			if (string.IsNullOrEmpty(link)) return;
			try { Process.Start(link); }
			catch (Exception) { }
		}
	}

	/// <summary>The about form: version, licence state, links to the home page, support and help.</summary>
	public class aboutForm : RegistratorForm
	{
		public BarButtonItem btnHelp = new BarButtonItem();

		public aboutForm(RegistratorInfo info) : base(info)
		{
			// Activated is checked before Registered, so an activated product shows only that.
			LabelText.Text = "Version " + info.Version + Environment.NewLine
				+ (info.Activated ? "Activated version" : info.Registered ? "Registered version" : "Not registered (trial days left: " + info.TrialDays + ")");
			AcceptButton = AddButton("OK", DialogResult.OK, null);
			AddButton("Support", DialogResult.None, () => Open(info.SupportMail));
			AddButton("Home page", DialogResult.None, () => Open(info.HomePage));
			// Visibility is read here, in the constructor, so changing btnHelp afterwards does not
			// add or remove the button.
			if (btnHelp.Visibility == BarItemVisibility.Always) AddButton("Help", DialogResult.None, () => Open(info.HelpFile));
		}

		public aboutForm(RegistratorInfo info, Control centerIn) : this(info)
		{
			if (centerIn == null) return;
			StartPosition = FormStartPosition.Manual;
			Rectangle r = centerIn.RectangleToScreen(centerIn.ClientRectangle);
			// Centres on the control's client area in screen coordinates. For example, left 100
			// and width 800 with a form 440 wide gives x = 100 + 180 = 280.
			Location = new Point(r.Left + (r.Width - Width) / 2, r.Top + (r.Height - Height) / 2);
		}

		public aboutForm(RegistratorInfo info, bool office2013) : this(info) { }
	}

	/// <summary>The trial form: shown when the licence refuses; offers to buy, to get support, or to close.</summary>
	public class trialForm : RegistratorForm
	{
		public BarButtonItem ButtonSupport = new BarButtonItem();

		public trialForm(RegistratorInfo info) : base(info)
		{
			// Any count above 0 shows the days left; 0 or less shows the expired text.
			LabelText.Text = info.TrialDays > 0
				? string.Format(Localization.ui.barBtnRegTitleFormat, info.TrialDays)
				: Localization.messages.TrialExpired + Environment.NewLine + Localization.ui.barBtnRegHint;
			// As the CancelButton, Close also answers the Esc key.
			CancelButton = AddButton("Close", DialogResult.Cancel, null);
			AddButton("Buy now", DialogResult.None, () => Open(info.BuyNowUrl));
			// As with Help in the about form, visibility is read only here.
			if (ButtonSupport.Visibility == BarItemVisibility.Always) AddButton("Support", DialogResult.None, () => Open(info.SupportMail));
		}
	}

	/// <summary>The special offer window of part 002, started for the suite.</summary>
	public static class specialOffer
	{
		public static void Execute()
		{
			// The exe is looked for beside this assembly. If it is missing nothing happens, and a
			// failure to start it is swallowed.
			string exe = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(specialOffer).Assembly.Location), "MsgSpecialOfferNET.exe");
			if (System.IO.File.Exists(exe))
				try { Process.Start(exe); }
				catch (Exception) { }
		}
	}
}
