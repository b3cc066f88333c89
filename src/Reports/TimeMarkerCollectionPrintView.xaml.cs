/*
 * Print view for a time marker collection; its code-behind only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Interaction logic for TimeMarkerCollectionPrintView.xaml
    /// </summary>
    public partial class TimeMarkerCollectionPrintView : UserControl
    {
        public TimeMarkerCollectionPrintView()
        {
            InitializeComponent();
        }
    }
}
