namespace ObroVik.AddIns.XLConsolidate.Classes
{
	/// <summary>A progress indicator the run can move (ProgressBarInetrfaceAdapter wraps a progress bar in it).</summary>
	internal interface IProgressControl
	{
		int Minimum { get; set; }
		int Maximum { get; set; }
		int Position { get; set; }
		int Step { get; set; }
		void PerformStep();
	}
}
