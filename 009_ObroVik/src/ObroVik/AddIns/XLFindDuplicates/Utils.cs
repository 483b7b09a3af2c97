namespace ObroVik.AddIns.XLFindDuplicates
{
	internal static class Utils
	{
		/// <summary>
		/// Finalizers run first so objects they release can be reclaimed by the forced collection
		/// that follows.
		/// </summary>
		public static void ReleaseMemory()
		{
			System.GC.WaitForPendingFinalizers();
			int max = 3;
			// Caps the generation at what the runtime supports; Collect rejects a generation above
			// MaxGeneration.
			if (System.GC.MaxGeneration < max)
				max = System.GC.MaxGeneration;
			System.GC.Collect(max, System.GCCollectionMode.Forced);
			System.GC.WaitForPendingFinalizers();
		}

		public static T TryParseEnum<T>(string value, T defValue) where T : struct
		{
			T temp = defValue;
			if (System.Enum.TryParse<T>(value, out temp))
				return temp;

			return defValue;
		}

		public static int TryParseInt(string value, int defValue = 0)
		{
			int temp = 0;
			if (int.TryParse(value, out temp))
				return temp;

			return defValue;
		}

		public static bool TryParseBool(string value, bool defValue = false)
		{
			bool temp = false;
			if (bool.TryParse(value, out temp))
				return temp;

			return defValue;
		}

		/// <summary>
		/// Comparing the lengths of the strings, if the lengths are equal it compares them as strings
		/// </summary>
		/// <param name="str1"></param>
		/// <param name="str2"></param>
		/// <param name="ignoreCase"></param>
		/// <returns></returns>
		public static int StringCompare(string str1, string str2, bool ignoreCase = false) {
			// Null and empty count as equal and sort before any non-empty string.
			if (string.IsNullOrEmpty(str1)) {
				if (string.IsNullOrEmpty(str2)) return 0;
				return -1;
			}
			if (string.IsNullOrEmpty(str2)) return 1;
			// Shorter strings always sort first, so "Z" comes before "AA"; only equal lengths fall
			// back to text order.
			int result = str1.Length - str2.Length;
			if (result == 0) {
				result = string.Compare(str1, str2, ignoreCase);
			}
			return result;
		}

		/// <summary>
		/// Change BGR color to RGB
		/// </summary>
		/// <param name="color">BGR color value</param>
		/// <returns>RGB color value</returns>
		public static int ToRGB(int color) {
			// Swaps the low and high bytes and keeps the middle one, so 0x123456 becomes 0x563412.
			int blue = color & 0xFF;
			int red = color & 0xFF0000;
			return (color & 0xFF00) | (blue << 16) | (red >> 16);
		}
	}
}
