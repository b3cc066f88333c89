using System;
using System.Globalization;
using System.Windows.Data;

namespace LORRIRIA
{
    /// <summary>
    /// Converts a device to a value indicating whether cloud behavior is enabled on it.
    /// </summary>
    public sealed partial class DeviceToCloudPresenceConverter : IMultiValueConverter
    {
        private static readonly DeviceToCloudPresenceConverter instance = new DeviceToCloudPresenceConverter();

        // Fetch the cached instance
        public static DeviceToCloudPresenceConverter Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Attempts to determine if cloud behavior is currently enabled on the provided device.
        /// </summary>
        /// <param name="values">Device and cloud behavior.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Needs at least one bound value; any first value that is not a Device gives null
            // instead of a boolean.
            if (!(values[0] is VelleNix.Device))
                return null;

            return (values[0] as VelleNix.Device).IsCloudEnabled();
        }
    }
}
