/*
 * Builds a collection view over the report's channels and preselects the entry whose dataset and
 * channel index match the math channel's input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace LORRIRIA.Reports.DSViewStates
{
    public partial class SingleChannelMathChannelVM
    {
        /// <summary>
        /// Lists the report's channels, the math channel's own input selected.
        /// </summary>
        public SingleChannelMathChannelVM(SingleMathChannel mathChannel, IEnumerable<DatasetViewState> channels)
            : base(mathChannel, channels)
        {
            _channelsView = new CollectionViewSource { Source = ReportChannels }.View;
            // With no match, the selection starts as null.
            _selectedChannel = ReportChannels.FirstOrDefault(c => c.Dataset == mathChannel.Dataset && c.ChannelIndex == mathChannel.ChannelIndex);
        }
    }
}
