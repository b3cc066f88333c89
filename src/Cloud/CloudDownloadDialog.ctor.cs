using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LORRIRIA.Cloud
{
    public partial class CloudDownloadDialog
    {
        /// <summary>
        /// Offers the loggers for download, each chosen to begin with.
        /// </summary>
        public CloudDownloadDialog(IEnumerable<CloudDeviceVM> devices)
        {
            InitializeComponent();
            lstDevices.ItemsSource = devices.ToList();
        }

        /// <summary>The loggers chosen.</summary>
        public IEnumerable<CloudDeviceVM> ChosenDevices
        {
            get { return ((IEnumerable<CloudDeviceVM>)lstDevices.ItemsSource).Where(d => d.IsSelected); }
        }

        private void Download_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
