namespace LORRIRIA.Reports
{
    /// <summary>
    /// Where a report was last saved.
    /// </summary>
    public enum SaveDestination
    {
        Database,
        File
    }
}
