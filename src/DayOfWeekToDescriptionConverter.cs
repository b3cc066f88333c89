/*
 * Converts a bound day to the text returned by the GetDayOfWeekDescription extension on DayOfWeek.
 * It falls back to the value's plain text when that text does not parse as a DayOfWeek. Bindings
 * must be one-way.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using LORRIRIA.Dal;
using LORRIRIA.Properties;
using System.Windows.Markup;

namespace LORRIRIA
{
    public sealed class DayOfWeekToDescriptionConverter : IValueConverter
    {
        #region DayOfWeekDescriptionConverter

        private static readonly DayOfWeekToDescriptionConverter instance = new DayOfWeekToDescriptionConverter();

        public static DayOfWeekToDescriptionConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DayOfWeek day;

            // Parses the value's text, so a DayOfWeek, a name such as "Monday" or a numeric string
            // such as "1" all succeed. The value must not be null, because ToString is called on
            // it.
            if (!Enum.TryParse(value.ToString(), out day))
            {
                return value.ToString();
            }
            else
            {
                return day.GetDayOfWeekDescription();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
