using System;
using VelleNix;
using VelleNix.Units;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// Reads a dataset's channel in another unit.
    /// </summary>
    public static class DatasetConversionHelper
    {
        /// <summary>
        /// The channel's reading at index, taken to the channel's resolution in its display unit,
        /// then converted to the unit.
        /// </summary>
        public static double ConvertSingleReading(int index, Dataset dataset, int channelIndex, Unit unit, double resolution)
        {
            double value = dataset.Readings[index].ChannelValues[channelIndex].Value;
            if (resolution > 0)
                value = Math.Round(value / resolution) * resolution;
            return dataset.Device.Channels[channelIndex].DisplayUnit.Convert(value, unit);
        }
    }
}
