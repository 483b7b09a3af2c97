using Microsoft.Win32;

namespace ObroVik.AddIns.Common
{
	public static class RegistryHelper
	{
		/// <summary>A value under the current user's key (e.g. "Environment"); the default when the key or the value is not there.</summary>
		public static object GetRegistryValue(string keyName, string valueName, object defaultValue)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
				return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
		}
	}
}
