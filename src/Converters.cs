/*
 * Three WPF value converters, each shared through one static instance for bindings: one converts a
 * Celsius double to Fahrenheit through unit objects, one formats a day of week in the localization
 * culture, and one shows a CultureInfo as its title-cased native name.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ActiproSoftware.Windows.Data;
using VelleNix.Units;
using WPFLocalizeExtension.Engine;

namespace LORRIRIA
{
    internal sealed partial class CtoFConverter : IValueConverter
    {
        private static readonly CtoFConverter instance = new CtoFConverter();
        public static CtoFConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed double, so null or any other type throws
            // InvalidCastException.
            return TemperatureC.Instance.Convert((double)value, TemperatureF.Instance);
        }
    }

    public sealed partial class CultureAwareDayOfWeekFormatPatternConverter : IValueConverter
    {
        private static readonly CultureAwareDayOfWeekFormatPatternConverter instance = new CultureAwareDayOfWeekFormatPatternConverter();
        public static CultureAwareDayOfWeekFormatPatternConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DayOfWeekFormatPatternConverter dayNameConverter = new DayOfWeekFormatPatternConverter();
            // The binding's culture argument is ignored, so day names follow the language chosen
            // in LocalizeDictionary.
            CultureInfo uiCulture = LocalizeDictionary.Instance.Culture;
            return dayNameConverter.Convert(value, targetType, parameter, uiCulture);
        }
    }

    public sealed partial class CultureNameConverter : IValueConverter
    {
        private static readonly CultureNameConverter instance = new CultureNameConverter();
        public static CultureNameConverter Instance
        {
            get
            {
                return instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CultureInfo language = value as CultureInfo;
            // Null and non-CultureInfo values both give null instead of throwing.
            if (language == null)
            {
                return null;
            }

            // ToTitleCase applies the culture's own casing rules, so a lower-case native name such
            // as "français" becomes "Français".
            return language.TextInfo.ToTitleCase(language.NativeName);
        }
    }
}
