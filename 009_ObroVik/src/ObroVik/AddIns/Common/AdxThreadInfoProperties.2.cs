namespace ObroVik.AddIns.Common
{
	public partial class AdxThreadInfoProperties
	{
		/// <summary>The tool's short name as its windows show it.</summary>
		public string ProductNameShort { get; set; }
	}
}
