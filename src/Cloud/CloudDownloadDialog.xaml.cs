using MTControls;
using System.Windows;

namespace LORRIRIA.Cloud
{
    /// <summary>
    /// Interaction logic for CloudDownloadDialog.xaml
    /// </summary>
    public partial class CloudDownloadDialog : IconlessWindow
    {
        
    }
}
