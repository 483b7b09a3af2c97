namespace AddIns.Templates.Statistic
{
	/// <summary>What a tool counts as one use (an IncreaseType), by the tool's statistic name.</summary>
	public enum AddinActionsStatistic
	{
		FindAndReplace = IncreaseType.Action
	}
}
