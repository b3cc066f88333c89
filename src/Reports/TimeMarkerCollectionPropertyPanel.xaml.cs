using System.Windows.Controls;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Interaction logic for TimeMarkerCollectionPropertyPanel.xaml
    /// </summary>
    public partial class TimeMarkerCollectionPropertyPanel : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML, which holds the panel.
        /// </summary>
        public TimeMarkerCollectionPropertyPanel()
        {
            InitializeComponent();
        }
    }
}
