using System.Collections.Generic;
using System.Linq;
using MTCommon;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// The view model of a math channel's settings, with the report's channels it can take.
    /// </summary>
    public abstract class MathChannelVM<T> : NotifyPropertyChangedBase where T : ViewStateMathChannel
    {
        protected MathChannelVM(T mathChannel, IEnumerable<DatasetViewState> channels)
        {
            MathChannel = mathChannel;
            ReportChannels = channels.ToList();
        }

        public T MathChannel { get; }

        public IList<DatasetViewState> ReportChannels { get; }
    }
}
