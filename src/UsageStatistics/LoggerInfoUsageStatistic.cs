using System.Collections.Generic;
using System.Xml.Serialization;
using LORRIRIA.ErrorReporting;
using VelleNix;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// How one logger model was used: connections, starts of each kind, stops, resets, downloads
    /// with their reading counts, real-time points and the values of each channel.
    /// </summary>
    public class LoggerInfoUsageStatistic
    {
        [XmlAttribute]
        public int Model { get; set; }
        [XmlAttribute]
        public int ConnectionCount { get; set; }
        [XmlAttribute]
        public int StopCount { get; set; }
        [XmlAttribute]
        public int ResetCount { get; set; }
        [XmlAttribute]
        public int DownloadCount { get; set; }
        [XmlAttribute]
        public long TotalRealtimePoints { get; set; }

        /// <summary>The starts, counted by the number of their start type.</summary>
        public int[] StartCounts { get; set; } = new int[4];

        /// <summary>The readings of each download.</summary>
        public ChannelInfoUsageStatistic ReadingCount { get; set; } = new ChannelInfoUsageStatistic();

        public List<ChannelInfoUsageStatistic> ChannelStats { get; set; } = new List<ChannelInfoUsageStatistic>();

        public void UpdateInfoStart(Device sender, UsageStatistics.UsageStatistics.StartType type)
        {
            StartCounts[(int)type]++;
        }
    }
}
