namespace LORRIRIA
{
    public partial class RealtimeDataset
    {
        /// <summary>The channel of the dataset that is logged.</summary>
        public int Channel { get; set; }

        /// <summary>The state of the channel's alarms.</summary>
        public AlarmInfo AlarmInfo { get; } = new AlarmInfo();
    }

    /// <summary>The state of a logged channel's alarms.</summary>
    public class AlarmInfo
    {
        public AlarmStatus State { get; set; }
    }

    public enum AlarmStatus
    {
        /// <summary>The channel has no alarms.</summary>
        NoStatus,
        Normal,
        Alarm
    }

    /// <summary>The datasets being logged in real time.</summary>
    public static class RealtimeAlarming
    {
        public static System.Collections.Generic.List<RealtimeDataset> RealtimeDatasets { get; } = new System.Collections.Generic.List<RealtimeDataset>();
    }
}
