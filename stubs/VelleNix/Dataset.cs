// Stand-in for VelleNix.Dataset (the VelleNix device SDK, not available): the readings of a
// logger, each with its time and a value and status per channel. A real-time dataset grows as
// readings come in and tells its listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelleNix
{
    public sealed class DataPointsAddedEventArgs : EventArgs
    {
    }

    public delegate void DataPointsAddedEventHandler(Dataset sender, DataPointsAddedEventArgs e);

    [Serializable]
    public class Dataset
    {
        private readonly List<Device.ReadingValue> _readings;

        public Dataset(Device device, Device.ReadingRateInfo readingRate, List<Device.ReadingValue> readings, bool isRealtime)
        {
            Device = device;
            ReadingRate = readingRate;
            _readings = readings;
            IsRealtime = isRealtime;
            DownloadTime = DateTime.Now;
        }

        [field: NonSerialized]
        public event DataPointsAddedEventHandler DataPointsAdded;

        public Device Device { get; }

        /// <summary>The logger that took the readings, which its serial number names.</summary>
        public Device SerialNumber
        {
            get { return Device; }
        }

        /// <summary>The logger's channels.</summary>
        public IList<Channels.Channel> Channels
        {
            get { return Device.Channels; }
        }

        public Device.ReadingRateInfo ReadingRate { get; }

        public bool IsRealtime { get; }

        public DateTime DownloadTime { get; }

        public IList<Device.ReadingValue> Readings
        {
            get { return _readings; }
        }

        /// <summary>The time of each reading.</summary>
        public IList<DateTime> Time
        {
            get { return _readings.Select(r => r.Time).ToList(); }
        }

        public DateTime StartTime
        {
            get { return _readings.Count > 0 ? _readings[0].Time : DownloadTime; }
        }

        public DateTime EndTime
        {
            get { return _readings.Count > 0 ? _readings[_readings.Count - 1].Time : DownloadTime; }
        }

        /// <summary>Appends readings that came in and tells the listeners.</summary>
        internal void AddReadings(IList<Device.ReadingValue> readings)
        {
            _readings.AddRange(readings);
            DataPointsAdded?.Invoke(this, new DataPointsAddedEventArgs());
        }
    }
}
