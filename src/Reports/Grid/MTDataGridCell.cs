using System.Windows.Controls;
using System.Windows.Media;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// A cell of the grid report: a marker row's cells take the marker's colour.
    /// </summary>
    public class MTDataGridCell : DataGridCell
    {
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            var marker = DataContext as MTGridMarkerRow;
            if (marker != null)
                Foreground = new SolidColorBrush(marker.Color);
        }
    }
}
