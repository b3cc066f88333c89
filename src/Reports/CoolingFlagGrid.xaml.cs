/*
 * Code-behind for a user control whose content and bindings are defined in XAML; the constructor
 * only loads it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Interaction logic for CoolingFlagGrid.xaml
    /// </summary>
    public partial class CoolingFlagGrid : UserControl
    {
        public CoolingFlagGrid()
        {
            InitializeComponent();
        }
    }
}
