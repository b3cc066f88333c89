// Stand-in for Actipro's ActiproSoftware.Windows.Data.DayOfWeekFormatPatternConverter: turns a
// DayOfWeek into its day name in the given culture ("dddd" full, "ddd" abbreviated, "dd"
// shortest) and a day name back into a DayOfWeek.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ActiproSoftware.Windows.Data
{
    public class DayOfWeekFormatPatternConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DayOfWeek))
            {
                return value;
            }

            var day = (DayOfWeek)value;
            DateTimeFormatInfo format = (culture ?? CultureInfo.CurrentCulture).DateTimeFormat;
            string pattern = parameter as string;
            if (parameter == null || pattern == "dddd")
            {
                return format.GetDayName(day);
            }
            if (pattern == "ddd")
            {
                return format.GetAbbreviatedDayName(day);
            }
            if (pattern == "dd")
            {
                return format.GetShortestDayName(day);
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            if (text == null)
            {
                return DependencyProperty.UnsetValue;
            }

            text = text.Trim();
            CultureInfo info = culture ?? CultureInfo.CurrentCulture;
            DateTimeFormatInfo format = info.DateTimeFormat;
            for (int i = 0; i < 7; i++)
            {
                var day = (DayOfWeek)i;
                if (SameName(info, text, format.GetDayName(day))
                    || SameName(info, text, format.GetAbbreviatedDayName(day))
                    || SameName(info, text, format.GetShortestDayName(day)))
                {
                    return day;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        private static bool SameName(CultureInfo culture, string a, string b)
        {
            return culture.CompareInfo.Compare(a, b, CompareOptions.IgnoreCase) == 0;
        }
    }
}
