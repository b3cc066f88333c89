// Stand-in for Actipro's ActiproSoftware.Windows.Controls.DataGrid.ThemedDataGrid (not available):
// the WPF data grid in the application's theme.
namespace ActiproSoftware.Windows.Controls.DataGrid
{
    public class ThemedDataGrid : System.Windows.Controls.DataGrid
    {
    }
}
