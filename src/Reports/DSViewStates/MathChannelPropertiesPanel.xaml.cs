/*
 * Code-behind for the properties panel, supplying a collection-view filter for temperature items.
 */
using VelleNix.Units;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// Interaction logic for MathChannelPropertiesPanel.xaml
    /// </summary>
    public partial class MathChannelPropertiesPanel : UserControl
    {
        private void TemperatureChannels_Filter(object sender, FilterEventArgs e)
        {
            // An item that is not a SelectedEnableItemVM yields null, which never equals
            // Temperature, so it is rejected.
            e.Accepted = (e.Item as SelectedEnableItemVM)?.Item.Unit.Type == UnitType.Temperature;
        }
    }
}
