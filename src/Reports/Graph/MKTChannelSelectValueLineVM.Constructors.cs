/*
 * Hands a mean kinetic temperature value line and the channels to choose from to the base view
 * model.
 */
namespace LORRIRIA.Reports.Graph
{
    public sealed partial class MKTChannelSelectValueLineVM
    {
        /// <summary>
        /// Does no work of its own.
        /// </summary>
        public MKTChannelSelectValueLineVM(MeanKineticTemperatureValueLine item, System.Collections.ObjectModel.ObservableCollection<DataGraphProvider> channels)
            : base(item, channels)
        {
        }
    }
}
