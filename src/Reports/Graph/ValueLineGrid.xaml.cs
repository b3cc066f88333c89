/*
 * Accepts a row only when the item is a ValueLine whose IsVisible is true; null and other item
 * types are rejected.
 */
using System.Windows;
using System.Windows.Data;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Interaction logic for ValueLineGrid.xaml
    /// </summary>
    public partial class ValueLineGrid
    {
        private void ValueLinesSource_Filter(object sender, FilterEventArgs e)
        {
            ValueLine line = e.Item as ValueLine;
            e.Accepted = line != null ? line.IsVisible : false;
        }
    }
}
