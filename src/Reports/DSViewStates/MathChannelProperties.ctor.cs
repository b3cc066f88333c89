/*
 * Sets up the properties window by the channel's kind. For a single channel, a view model's
 * channel view fills the list, and the list's selection is bound to SelectedChannel. For a
 * humidity channel, the humidity panel shows instead of the list, and the checkbox starts from the
 * pressure source. Any other channel gets only its title.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace LORRIRIA.Reports.DSViewStates
{
    public partial class MathChannelProperties
    {
        /// <summary>
        /// Chooses a math channel's inputs among the report's channels: one channel for a single
        /// channel, dry bulb, wet bulb and pressure for a humidity channel.
        /// </summary>
        public MathChannelProperties(ViewStateMathChannel channel, IEnumerable<DatasetViewState> channels)
        {
            InitializeComponent();
            Title = channel.ChannelHeaderText;
            if (channel is SingleMathChannel single)
            {
                var vm = new SingleChannelMathChannelVM(single, channels);
                DataContext = vm;
                lstChannels.ItemsSource = vm.ChannelsView;
                lstChannels.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(vm.SelectedChannel)));
            }
            else if (channel is HumidityRatioMathChannel humidity)
            {
                DataContext = new HumidityRatioMathChannelVM(humidity, channels);
                chkPressureChannel.IsChecked = humidity.PressureSource == PressureSource.Channel;
                pnlHumidity.Visibility = Visibility.Visible;
                lstChannels.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// IsChecked can be null, and only true selects Channel, so an unchecked or indeterminate
        /// box gives Value.
        /// </summary>
        private void PressureChannel_Click(object sender, RoutedEventArgs e)
        {
            ((HumidityRatioMathChannelVM)DataContext).PressureSource = chkPressureChannel.IsChecked == true ? PressureSource.Channel : PressureSource.Value;
        }
    }
}
