// Stand-in for MTControls.ColorPickerDialog (the maker's control library, not available): a
// dialog to pick a colour from a palette, starting at a given colour.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MTControls
{
    public class ColorPickerDialog : Window
    {
        public ColorPickerDialog(Color color)
        {
            SelectedColor = color;
            Title = "Colour";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            var palette = new WrapPanel { Width = 240, Margin = new Thickness(8) };
            foreach (Color known in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static).Select(p => (Color)p.GetValue(null)).Where(c => c.A == 255).Distinct())
            {
                var swatch = new Button { Width = 20, Height = 20, Margin = new Thickness(1), Background = new SolidColorBrush(known), BorderThickness = new Thickness(known == color ? 2 : 0) };
                Color picked = known;
                swatch.Click += (s, e) =>
                {
                    SelectedColor = picked;
                    DialogResult = true;
                };
                palette.Children.Add(swatch);
            }
            Content = palette;
        }

        public Color SelectedColor { get; private set; }
    }
}
