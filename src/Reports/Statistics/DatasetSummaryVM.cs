using System;
using VelleNix;

namespace LORRIRIA.Reports.Statistics
{
    /// <summary>
    /// A dataset of a statistics report as its printout lists it: the logger, when it started and
    /// how many readings it holds.
    /// </summary>
    public class DatasetSummaryVM
    {
        public DatasetSummaryVM(Dataset dataset)
        {
            Name = dataset.Device.Name;
            SerialNumber = dataset.Device.SerialNumber;
            StartTime = dataset.StartTime;
            Readings = dataset.Readings.Count;
        }

        public string Name { get; }

        public string SerialNumber { get; }

        public DateTime StartTime { get; }

        public int Readings { get; }
    }
}
