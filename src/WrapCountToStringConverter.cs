/*
 * Formats a logger's wrap count for WPF bindings. A count of exactly 1 gives the singular text;
 * any other count, such as 0 or 5, gives the plural format in the binding's culture. Converting
 * back is refused.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LORRIRIA
{
    /// <summary>
    /// Converts how often a logger's memory wrapped around to a text, e.g. "3 wraps".
    /// </summary>
    internal sealed class WrapCountToStringConverter : IValueConverter
    {
        public static WrapCountToStringConverter Instance { get; } = new WrapCountToStringConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-int value throws here, because it is unboxed without a check.
            int wraps = (int)value;
            return wraps == 1 ? Properties.Resources.WrapSingle : string.Format(culture, Properties.Resources.WrapsMultiFormat, wraps);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
