// Stand-in for MTCommon.Extensions.LongDateConverter (the maker's shared library, not available):
// shows a date with its time in the culture's long patterns.
using System;
using System.Globalization;
using System.Windows.Data;

namespace MTCommon.Extensions
{
    public sealed class LongDateConverter : IValueConverter
    {
        public static LongDateConverter Instance { get; } = new LongDateConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime ? ((DateTime)value).ToString("F", culture) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
