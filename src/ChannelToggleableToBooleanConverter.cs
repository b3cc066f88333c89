using VelleNix;
using VelleNix.Channels;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace LORRIRIA
{
    /// <summary>
    /// Converter for channel enabling.
    /// </summary>
    public sealed class ChannelToggleableToBooleanConverter : IMultiValueConverter
    {
        /// <summary>
        /// One shared instance is enough because the converter keeps no state between calls.
        /// </summary>
        private static readonly ChannelToggleableToBooleanConverter instance = new ChannelToggleableToBooleanConverter();

        /// <summary>
        /// Singleton instance;
        /// </summary>
        public static ChannelToggleableToBooleanConverter Instance { get { return instance; } }

        /// <summary>
        /// If the channel can be toggled. Temperature channels can only be toggled when the device has no thermocouple channel.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // WPF passes the bound values in binding order: device first, then channel; with fewer
            // than two the switch stays off.
            if (values.Length < 2)
                return false;

            // "as" yields null for unset bindings or wrong types, such as
            // DependencyProperty.UnsetValue, instead of throwing.
            var device = (values[0] as Device);
            var channel = (values[1] as Channel);

            if (device == null || channel == null)
                return false;

            // A temperature channel with CanBeDisabled true is still locked if any channel on the
            // same device has a thermocouple; non-temperature channels only need CanBeDisabled.
            return channel.CanBeDisabled && (channel.SensorUnit.Type != VelleNix.Units.UnitType.Temperature || !device.Channels.Any(a => a.HasThermocouple));
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must be one-way, since writing back would throw.
            throw new NotSupportedException();
        }
    }
}
