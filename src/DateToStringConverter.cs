/*
 * Formats a DateTime with Helpers.GetDateTimeFormat and shows DateTime.MinValue as an empty
 * string. Bindings must be one-way.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using LORRIRIA.Dal;
using System.Windows;

namespace LORRIRIA
{
    public sealed class DateToStringConverter : IValueConverter
    {
        private static readonly DateToStringConverter instance = new DateToStringConverter();

        public static DateToStringConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast means the bound value must be a DateTime: null or another type
            // throws here instead of passing through.
            DateTime dt = (DateTime)value;

            // Only MinValue is blanked, and MaxValue is formatted normally, unlike
            // DateTimeToStringConverter.
            if (dt == DateTime.MinValue)
            {
                return "";
            }
            else
            {
                return dt.ToString(Helpers.GetDateTimeFormat());
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
