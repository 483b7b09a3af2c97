using Microsoft.Win32;

namespace ObroVik.AddIns.xlFillBlankCells
{
	/// <summary>Fill Blank Cells' settings key under the user's options (AddinManager.OptionsKey).</summary>
	internal class adxRegistry
	{
		internal readonly RegistryKey Key;
		internal adxRegistry() { Key = Registry.CurrentUser.CreateSubKey(AddinManager.OptionsKey); }
	}
}
