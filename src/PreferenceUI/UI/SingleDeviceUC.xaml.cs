using System.Windows.Controls;

namespace LORRIRIA.PreferenceUI.UI
{
    /// <summary>
    /// Interaction logic for SingleDeviceUC.xaml
    /// </summary>
    public partial class SingleDeviceUC : UserControl
    {
        /// <summary>
        /// The view for a plain DeviceProviderVM, showing its hardware name and name.
        /// </summary>
        public SingleDeviceUC()
        {
            this.InitializeComponent();
        }
    }
}
