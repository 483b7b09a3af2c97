namespace ObroVik.AddIns.AdxControls
{
	public partial class ComboBox
	{
		/// <summary>
		/// A plain stored flag that defaults to false.
		/// </summary>
		public bool IgnoreCaseBehaviour { get; set; }
	}
}
