namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// Where a humidity channel's pressure comes from.
    /// </summary>
    public enum PressureSource
    {
        /// <summary>A fixed value in a unit.</summary>
        Value,
        /// <summary>A pressure channel.</summary>
        Channel
    }
}
