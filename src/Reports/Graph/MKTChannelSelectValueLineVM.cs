using System;
using System.Linq;
using VelleNix.Units;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// View model for selecting a channel in the Mean Kinetic Temperature line
    /// </summary>
    public sealed partial class MKTChannelSelectValueLineVM : SingleChannelSelectValueLineVM
    {
        protected override bool FilterItem(ViewStateBase channel)
        {
            //Only allow temperature channels
            if (channel is DatasetViewState)
            {
                // A channel is accepted when its base unit can be converted to any temperature
                // unit. Channels that are not datasets are always rejected.
                return (channel as DatasetViewState).ViewBaseUnit.AllConversions.Any(a => a.Type == UnitType.Temperature);
            }
            return false;
        }
    }
}
