/*
 * Setting SelectedChannel pushes the chosen provider into the single-channel line's Channel, and a
 * null choice clears it, before change notification is raised.
 */
using MTControls.ViewModels;

namespace LORRIRIA.Reports.Graph
{
    public partial class SingleChannelSelectValueLineVM : ChannelSelectValueLineVM
    {
        private SelectedItemVM2<DataGraphProvider> _selectedChannel;

        public SelectedItemVM2<DataGraphProvider> SelectedChannel
        {
            get { return _selectedChannel; }
            set
            {
                if (_selectedChannel == value)
                    return;
                _selectedChannel = value;
                (Item as SingleChannelCalculatedValueLine).Channel = _selectedChannel?.Item;
                OnPropertyChanged("SelectedChannel");
            }
        }
    }
}
