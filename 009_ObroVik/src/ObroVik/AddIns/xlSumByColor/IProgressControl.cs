/*
 * Describes a progress indicator with minimum, maximum, position and step size, plus a PerformStep
 * call.
 */
namespace ObroVik.AddIns.xlSumByColor
{
    internal interface IProgressControl
    {
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Position { get; set; }
        int Step { get; set; }
        void PerformStep();
    }
}
