using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlSwop
{
	/// <summary>Flip's constants: it reads the thread info of Swap (see Swop.Consts).</summary>
	internal static class Consts
	{
		internal static AdxThreadInfoProperties GetThreadInfoProperties() { return Swop.Consts.GetThreadInfoProperties(); }
	}
}
