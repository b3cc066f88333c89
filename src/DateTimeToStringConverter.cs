/*
 * Formats a DateTime with Helpers.GetDateTimeFormat and maps missing or sentinel values to an
 * empty string. ConvertBack returns its input unchanged.
 */
namespace LORRIRIA
{
    using System;
    using System.Windows.Data;
    using System.Globalization;
    using LORRIRIA.Dal;
    using System.Windows;

    public sealed class DateTimeToStringConverter : IValueConverter
    {
        private static readonly DateTimeToStringConverter instance = new DateTimeToStringConverter();

        public static DateTimeToStringConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unlike the time and short-date converters, a null or non-DateTime input becomes an
            // empty string instead of passing through.
            if (!(value is DateTime))
            {
                return "";
            }
            else
            {
                DateTime dt = (DateTime)value;

                // DateTime.MinValue and MaxValue are treated as unset and shown blank.
                if (dt == DateTime.MinValue || dt == DateTime.MaxValue)
                {
                    return "";
                }
                else
                {
                    return dt.ToString(Helpers.GetDateTimeFormat());
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hands the target's value back as is, without parsing it into a DateTime.
            return value;
        }
    }
}
