using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VelleNix;
using VelleNix.Units;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// A math channel computed reading by reading from several dataset channels: each input is
    /// converted to its unit, an input with no dataset is NaN.
    /// </summary>
    [Serializable]
    public abstract class DSViewStateMultiMathChannel : ViewStateMathChannel
    {
        protected DSViewStateMultiMathChannel()
        {
        }

        protected DSViewStateMultiMathChannel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The unit input index is computed in.</summary>
        protected abstract Unit GetUnit(int index);

        protected abstract bool CanAddChannel(Dataset d, int channel);

        /// <summary>The value of one reading from its inputs.</summary>
        protected abstract double DoCalculation(IList<double> values);

        /// <summary>The readings every input has.</summary>
        protected override int GetSetLength()
        {
            return _Datasets.Where(d => d != null).Select(d => d.Readings.Count).DefaultIfEmpty(0).Min();
        }

        protected override void OnDataPointAdded(Dataset sender, DataPointsAddedEventArgs e)
        {
            Calculate(_values.Count);
        }

        protected override void ClearAndRecalculate()
        {
            _values.Clear();
            times.Clear();
            status.Clear();
            Calculate(0);
        }

        /// <summary>
        /// Works out the values from the reading at startIndex on; a reading takes its time from
        /// the first input and its status from the first input that isn't normal.
        /// </summary>
        private void Calculate(int startIndex)
        {
            int length = GetSetLength();
            if (length <= startIndex)
                return;
            Dataset timeSource = _Datasets.First(d => d != null);
            var inputs = new double[_Datasets.Count];
            for (int reading = startIndex; reading < length; reading++)
            {
                ReadingStatus pointStatus = ReadingStatus.Normal;
                for (int input = 0; input < _Datasets.Count; input++)
                {
                    Dataset d = _Datasets[input];
                    if (d == null)
                    {
                        inputs[input] = double.NaN;
                        continue;
                    }
                    inputs[input] = DatasetConversionHelper.ConvertSingleReading(reading, d, channelIndices[input], GetUnit(input), d.Device.Channels[channelIndices[input]].Resolution);
                    ReadingStatus inputStatus = d.Readings[reading].ChannelValues[channelIndices[input]].Status;
                    if (pointStatus == ReadingStatus.Normal)
                        pointStatus = inputStatus;
                }
                AddPoint(DoCalculation(inputs), pointStatus, timeSource.Readings[reading].Time, reading);
            }
            OnViewPointsChanged(_values.Skip(startIndex).ToArray());
        }
    }
}
