// Stand-in for the readings of the VelleNix device SDK (not available): one channel's value of a
// reading and its state.
using System;

namespace VelleNix
{
    /// <summary>The state of a channel's reading.</summary>
    public enum ReadingStatus
    {
        Normal,
        SensorError
    }

    /// <summary>One channel's value of a reading, in the channel's display unit.</summary>
    [Serializable]
    public sealed class ReadingData
    {
        public ReadingData(double value, ReadingStatus status)
        {
            Value = value;
            Status = status;
        }

        public double Value { get; }

        public ReadingStatus Status { get; }
    }
}
