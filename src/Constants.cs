namespace LORRIRIA
{
    /// <summary>
    /// Names and numbers the alarm rules share: the properties whose changes they announce, time
    /// conversions and the formats of a logger's name.
    /// </summary>
    public static class Constants
    {
        public const string RULE_NAME = "Name";
        public const string RULE_ENABLED = "Enabled";
        public const string CHANNEL_UNITS = "ChannelUnits";

        public const int SECONDS_IN_MINUTE = 60;
        public const int MINUTES_IN_HOUR = 60;

        /// <summary>Two parts of a logger's name, e.g. its serial number and ID.</summary>
        public const string SERIAL_RECORDER_FORMAT = "{0} - {1}";

        /// <summary>A logger's serial number, model name and ID.</summary>
        public const string RECORDER_NAME_ID_FORMAT = "{0} - {1} - {2}";
    }
}
