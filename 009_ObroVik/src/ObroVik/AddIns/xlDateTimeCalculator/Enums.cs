namespace ObroVik.AddIns.xlDateTimeCalculator
{
    /// <summary>What a formula argument turned out to be when parsed.</summary>
    public enum ParamType { None, Int, Function, Range, DateValue, TimeValue }

    /// <summary>Which field of the form a value belongs to.</summary>
    public enum ValueDataType { Range, SpecificDate, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Date1, Date2, DateOfBirth }
}
