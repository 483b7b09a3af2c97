namespace ObroVik.AddIns.Common
{
	public static partial class adxUtils
	{
		/// <summary>Releases a host object of a known type (the tools name the type they hold); null is left alone.</summary>
		public static void ReleaseComObject<T>(T o) where T : class
		{
			ReleaseComObject((object)o);
		}
	}
}
