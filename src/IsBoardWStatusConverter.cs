/*
 * Turns a bound value into a bool that is true when the value is a
 * MiWiBoardWWirelessStatusConfigParameter, for one-way bindings; one shared instance is exposed
 * through Instance.
 */
using System;
using System.Windows.Data;
using VelleNix.Configuration;

namespace LORRIRIA
{
    #region IsBoardWWirelessStatusConverter
    public sealed class IsBoardWStatusConverter : IValueConverter
    {
        static readonly IsBoardWStatusConverter instance = new IsBoardWStatusConverter();

        public static IsBoardWStatusConverter Instance
        {
            get { return instance; }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
			// The is test gives false for null and true for derived types as well.
			return value is MiWiBoardWWirelessStatusConfigParameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way use is supported.
            throw new NotSupportedException();
        }
        #endregion
    }
    #endregion
}
