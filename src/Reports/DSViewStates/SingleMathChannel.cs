/*
 * Base for math channels fed by one dataset channel, the first registered dataset and index, which
 * subclasses read in DoCalculation. New data points resume calculation at the current value count.
 * ClearAndRecalculate empties values, times and statuses, then recalculates from index 0.
 */
using System;
using System.Linq;


namespace LORRIRIA.Reports.DSViewStates
{
    public abstract partial class SingleMathChannel : ViewStateMathChannel
    {
        public override int MaxAllowedChannels { get { return 1; } }

        public VelleNix.Dataset Dataset
        {
            get { return _Datasets.FirstOrDefault(); }
        }

        public int ChannelIndex
        {
            // Yields 0 when no index is registered, just as Dataset yields null and GetSetLength
            // 0.
            get { return channelIndices.FirstOrDefault(); }
        }

        protected override int GetSetLength()
        {
            if (Dataset == null)
                return 0;

            return Dataset.Readings.Count;
        }

        protected override void OnDataPointAdded(VelleNix.Dataset sender, VelleNix.DataPointsAddedEventArgs e)
        {
            DoCalculation(_values.Count);
        }

        protected override void ClearAndRecalculate()
        {
            _values.Clear();
            times.Clear();
            status.Clear();

            DoCalculation(0);
        }

        protected abstract void DoCalculation(int startIndex);

    }
}
