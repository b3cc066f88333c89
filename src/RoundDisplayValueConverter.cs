/*
 * One-way multi-value converter that rounds values[0] to the nearest multiple of values[1] and
 * formats the result with the format string in values[2].
 */
namespace LORRIRIA
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public sealed class RoundDisplayValueConverter : IMultiValueConverter
    {
        private static readonly RoundDisplayValueConverter instance = new RoundDisplayValueConverter();

        public static RoundDisplayValueConverter Instance => instance;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (double.TryParse(values[0].ToString(), out double value) && double.TryParse(values[1].ToString(), out double step))
            {
                // For example, 7.3 with step 0.5 gives Math.Round(14.6) = 15, so 7.5; midpoints
                // round to even. If either number fails to parse, values[0] is returned unchanged.
                return string.Format(values[2].ToString(), Math.Round(value / step) * step);
            }
            return values[0];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
