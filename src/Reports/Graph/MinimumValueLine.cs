/*
 * Provides a graph value line whose value is the smallest reading across the visible channels with
 * data. Its name and description come from StatisticsRes and its default label from
 * LineManagementRes. GetCalculatedValueInternal merges the readings of every given channel into
 * one sequence and takes the minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MTCommon;
using LORRIRIA.Properties;
using System.ComponentModel;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Represents a minimum value of all channels present in the graph
    /// </summary>
    [Serializable]
    public sealed partial class MinimumValueLine : MultiChannelCalculatedValueLine
    {
        public override string Name
        {
            get { return StatisticsRes.MinimumName; }
        }

        public override string Description
        {
            get { return StatisticsRes.MinimumDesc; }
        }

        protected override string DefaultDisplayLabel
        {
            get
            {
                return LineManagementRes.MinimumDefaultLabel;
            }
        }

        protected override double GetCalculatedValueInternal(IEnumerable<DataGraphProvider> visibleChannelsWithData)
        {
            // Enumerable.Min on doubles throws InvalidOperationException when the merged sequence
            // is empty, so at least one value is required across all channels.
            return visibleChannelsWithData.SelectMany(a => a.View.Values.Select(e => e.Value)).Min();
        }
    }
}
