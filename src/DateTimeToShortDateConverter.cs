/*
 * Formats a DateTime with the short-date format from Helpers.GetShortDateFormat, through a single
 * shared instance reached by Instance. ConvertBack throws, so bindings must be one-way.
 */
namespace LORRIRIA
{
    using System;
    using System.Windows.Data;
    using System.Globalization;
    using LORRIRIA.Dal;
    using System.Windows;

    public sealed class DateTimeToShortDateConverter : IValueConverter
    {
        private static readonly DateTimeToShortDateConverter instance = new DateTimeToShortDateConverter();

        public static DateTimeToShortDateConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a DateTime, null included, is returned as is, so the target
            // shows the raw value.
            if (!(value is DateTime))
                return value;

            return ((DateTime)value).ToString(Helpers.GetShortDateFormat());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
