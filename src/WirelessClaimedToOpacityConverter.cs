/*
 * Maps a bool to an opacity for WPF bindings through one shared instance: true gives full opacity
 * 1.0 and false gives 0.4, while converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LORRIRIA
{
    public sealed class WirelessClaimedToOpacityConverter : IValueConverter
    {
        private static readonly WirelessClaimedToOpacityConverter instance = new WirelessClaimedToOpacityConverter();

        public static WirelessClaimedToOpacityConverter Instance
        {
            get { return instance; }
        }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var opacity = 1.0;
            // A null or non-bool value makes this cast throw instead of falling back to a default.
            if (!(bool)value)
                opacity = .4;

            return opacity;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
