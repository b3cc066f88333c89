using System;
using System.Globalization;
using ActiproSoftware.Windows.Data;
using VelleNix.Units;
using WPFLocalizeExtension.Engine;

namespace LORRIRIA
{
    internal sealed partial class CtoFConverter
    {
        /// <summary>
        /// Turns a Fahrenheit value back into Celsius.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return TemperatureF.Instance.Convert((double)value, TemperatureC.Instance);
        }
    }

    public sealed partial class CultureAwareDayOfWeekFormatPatternConverter
    {
        /// <summary>
        /// Reads a day name of the user's interface language back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new DayOfWeekFormatPatternConverter().ConvertBack(value, targetType, parameter, LocalizeDictionary.Instance.Culture);
        }
    }

    public sealed partial class CultureNameConverter
    {
        /// <summary>
        /// One-way only: a language's name is not turned back into its culture.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
