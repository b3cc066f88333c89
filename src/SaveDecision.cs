namespace LORRIRIA
{
    /// <summary>
    /// Where the user chose to save a report.
    /// </summary>
    public enum SaveDecision
    {
        SaveToDB,
        SaveToFile
    }
}
