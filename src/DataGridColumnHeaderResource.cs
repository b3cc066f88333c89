/*
 * Defines a string attached property, HeaderResource, that any DependencyObject can carry, with a
 * null default and the usual static Get and Set accessors.
 */
using System.Windows;

namespace LORRIRIA
{
    public static class DataGridColumnHeaderResource
    {
        /// <summary>
        /// Registered without a change callback, so setting it only stores the string.
        /// </summary>
        public static readonly DependencyProperty HeaderResourceProperty =
          DependencyProperty.RegisterAttached("HeaderResource", typeof(string), typeof(DataGridColumnHeaderResource), new FrameworkPropertyMetadata(null));

        public static string GetHeaderResource(DependencyObject obj)
        {
           return (string)obj.GetValue(HeaderResourceProperty);
        }

        public static void SetHeaderResource(DependencyObject obj, string value)
        {
            obj.SetValue(HeaderResourceProperty, value);
        }

    }
}
