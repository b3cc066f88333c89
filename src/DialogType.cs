namespace LORRIRIA
{
    /// <summary>What the real-time dialog is opened for.</summary>
    public enum DialogType
    {
        /// <summary>Setting up and starting real-time logging, with the alarm rules.</summary>
        RealtimeStart,
        /// <summary>The alarm rules alone.</summary>
        AlarmRules
    }
}
