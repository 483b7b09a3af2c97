/*
 * Holds a start date, an end date and a unit as strings, all set by the constructor.
 */
namespace ObroVik.AddIns.xlDateTimeCalculator
{
	internal class DDParams
	{
		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public string Unit { get; set; }
		public DDParams(string startdate, string enddate, string unit)
		{
			StartDate = startdate;
			EndDate = enddate;
			Unit = unit;
		}
	}
}
