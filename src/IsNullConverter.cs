/*
 * Turns a bound value into a bool that is true only when the value is null, for one-way bindings,
 * through one shared instance.
 */
using System;
using System.Windows.Data;

namespace LORRIRIA
{
    public sealed class IsNullConverter : IValueConverter
    {
        static readonly IsNullConverter instance = new IsNullConverter();

        public static IsNullConverter Instance
        {
            get { return instance; }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An empty string or a value type's default is not null, so either gives false.
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
