/*
 * Formats a DateTime with the format string from Helpers.GetTimeFormat, through one shared
 * instance exposed by Instance. Bindings must be one-way.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using LORRIRIA.Dal;
using System.Windows;


namespace LORRIRIA
{
    public sealed class DateTimeToLongTimeConverter : IValueConverter
    {
        private static readonly DateTimeToLongTimeConverter instance = new DateTimeToLongTimeConverter();

        public static DateTimeToLongTimeConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-DateTime values pass through unchanged instead of failing the binding.
            if (!(value is DateTime))
                return value;

            return ((DateTime)value).ToString(Helpers.GetTimeFormat());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
