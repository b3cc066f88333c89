namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// Where a humidity channel's dry and wet bulb temperatures come from.
    /// </summary>
    public enum TemperatureSource
    {
        /// <summary>Two channels chosen in turn.</summary>
        Channels,
        /// <summary>The first two channels of an LCS device.</summary>
        LCSDevice
    }
}
