namespace LORRIRIA.Reports
{
    /// <summary>A part of a report that is told when it joins and leaves the report.</summary>
    public interface IReportElement<TReport> where TReport : MTReport
    {
        void OnReportAttached(TReport report);

        void OnReportDetached(TReport report);
    }
}
