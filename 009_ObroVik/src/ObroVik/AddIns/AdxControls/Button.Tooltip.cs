namespace ObroVik.AddIns.AdxControls
{
	public partial class Button
	{
		/// <summary>A tooltip with a title line over its text.</summary>
		public void SetTooltip(string title, string text) { Utils.SetTooltip(this, title, text, null, 0); }
	}
}
