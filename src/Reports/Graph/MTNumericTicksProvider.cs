using Microsoft.Research.DynamicDataDisplay.Charts;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Ticks of a vertical axis whose plot is normalised: the ticks fall on round values of the
    /// axis's unit (never finer than its resolution), placed on the plot's normalised scale.
    /// </summary>
    public class MTNumericTicksProvider : ITicksProvider<double>
    {
        public MTNumericTicksProvider()
        {
            Gain = 1;
        }

        /// <summary>The finest step between ticks, in the axis's unit.</summary>
        public double MinStep { get; set; }

        public double Gain { get; set; }

        public double Offset { get; set; }

        public double[] GetTicks(double min, double max, int ticksCount)
        {
            if (Gain == 0)
                return new double[0];
            // The visible range back in the unit; the round ticks found there, normalised again.
            var scale = new GraphDatasetNormaliser.GainOffset(Gain, Offset);
            double[] ticks = NumericTicksProvider.RoundTicks(scale.Denormalise(min), scale.Denormalise(max), ticksCount, MinStep);
            for (int i = 0; i < ticks.Length; i++)
                ticks[i] = scale.Normalise(ticks[i]);
            return ticks;
        }
    }
}
