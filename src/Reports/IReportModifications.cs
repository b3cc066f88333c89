namespace LORRIRIA.Reports
{
    /// <summary>
    /// A part of a report that knows whether it was changed since it was saved.
    /// </summary>
    public interface IReportModifications
    {
        bool Modified { get; }
    }
}
