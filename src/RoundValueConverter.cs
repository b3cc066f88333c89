/*
 * One-way converter that rounds a bound value to the nearest multiple of the converter parameter
 * and returns the result as a double.
 */
namespace LORRIRIA
{
    using System;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows;

    sealed class RoundValueConverter : IValueConverter
    {
        private static readonly RoundValueConverter instance = new RoundValueConverter();

        public static RoundValueConverter Instance => instance;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            double rawValue = 0;
            // If either the value or the parameter fails to parse, the original value is returned
            // unchanged.
            if (!Double.TryParse(value.ToString(), out rawValue))
			{
				return value;
			}
			double multiple = 0;
			if (!Double.TryParse(parameter.ToString(), out multiple))
			{
				return value;
			}
			
			
                // For example, 47 with parameter 5 gives Math.Round(9.4) * 5 = 45; a parameter of
                // 0 yields NaN.
                return Math.Round(rawValue / multiple) * multiple;
           
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
