// Stand-in for MTControls.BrushToOpaqueBrushConverter (the maker's control library, not
// available): a colour brush at the opacity given as the parameter.
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace MTControls
{
    public class BrushToOpaqueBrushConverter : IValueConverter
    {
        public static BrushToOpaqueBrushConverter Instance { get; } = new BrushToOpaqueBrushConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as SolidColorBrush;
            if (brush == null)
                return value;
            double opacity = parameter == null ? 1 : System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            return new SolidColorBrush(brush.Color) { Opacity = opacity };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
