namespace ObroVik.AddIns.Common
{
	public sealed partial class DisplayModeParameters
	{
		/// <summary>The tool's options key by its path under the current user's registry.</summary>
		public DisplayModeParameters(string optionsKeyPath) : this(Microsoft.Win32.Registry.CurrentUser.CreateSubKey(optionsKeyPath)) { }
	}
}
