/*
 * Hands a single-channel calculated line and the channels to choose from to the base view model.
 */
namespace LORRIRIA.Reports.Graph
{
    public partial class SingleChannelSelectValueLineVM
    {
        public SingleChannelSelectValueLineVM(SingleChannelCalculatedValueLine item, System.Collections.ObjectModel.ObservableCollection<DataGraphProvider> channels)
            : base(item, channels)
        {
        }
    }
}
