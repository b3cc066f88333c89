using System;
using System.Xml.Serialization;

namespace LORRIRIA.ErrorReporting
{
    /// <summary>
    /// A running summary of values: how many, the least, the greatest and their sum.
    /// </summary>
    public class ChannelInfoUsageStatistic
    {
        [XmlAttribute]
        public long Count { get; set; }
        [XmlAttribute]
        public double Min { get; set; }
        [XmlAttribute]
        public double Max { get; set; }
        [XmlAttribute]
        public double Sum { get; set; }

        public void UpdateValues(double value)
        {
            Min = Count == 0 ? value : Math.Min(Min, value);
            Max = Count == 0 ? value : Math.Max(Max, value);
            Sum += value;
            Count++;
        }
    }
}
