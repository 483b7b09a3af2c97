/*
 * Holds a start date and an end date as strings, both set by the constructor.
 */
namespace ObroVik.AddIns.xlDateTimeCalculator
{
	internal class DifTimeParams
	{
		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public DifTimeParams(string startdate, string enddate)
		{
			StartDate = startdate;
			EndDate = enddate;
		}
	}
}
