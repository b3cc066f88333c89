using VelleNix;
using System.ComponentModel;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// View model for a math channel that takes exactly one source channel.
    /// </summary>
    public partial class SingleChannelMathChannelVM : MathChannelVM<SingleMathChannel>
    {
        private DatasetViewState _selectedChannel;
        public DatasetViewState SelectedChannel
        {
            get { return _selectedChannel; }
            set
            {
                // Reassigning the same channel is a no-op, so the dataset is not removed and
                // re-added.
                if (_selectedChannel == value)
                    return;

                // if our old value isn't null, unregister it as a dataset
                if (_selectedChannel != null)
                    MathChannel.RemoveDataset(_selectedChannel.Dataset, _selectedChannel.ChannelIndex);

                // if our new value isn't null and the channel needs to be registered as a dataset
                if (value != null && !MathChannel.HasDataset(value.Dataset, value.ChannelIndex))
                    MathChannel.AddDataset(value.Dataset, value.ChannelIndex);

                _selectedChannel = value;
                OnPropertyChanged("SelectedChannel");
            }
        }

        private readonly ICollectionView _channelsView;
        public ICollectionView ChannelsView { get { return _channelsView; } }
    }
}
