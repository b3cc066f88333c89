namespace LORRIRIA.Reports
{
    /// <summary>
    /// The kinds of report.
    /// </summary>
    public enum ReportType
    {
        Graph,
        Grid,
        /// <summary>The header of a collection of reports.</summary>
        CollectionHeader
    }
}
