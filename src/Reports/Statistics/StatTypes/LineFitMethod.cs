namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// How a change over time is fitted to the readings.
    /// </summary>
    public enum LineFitMethod
    {
        /// <summary>From the first reading to the last.</summary>
        Absolute,
        /// <summary>The slope of the least-squares line through all readings.</summary>
        LeastSquares
    }
}
