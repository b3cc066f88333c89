/*
 * Builds a unit group's gain and offset, the pair that Normalise and Denormalise map values
 * through.
 */
namespace LORRIRIA.Reports.Graph
{
    public partial class GraphDatasetNormaliser
    {
        public partial class GainOffset
        {
            public GainOffset(double gain, double offset)
            {
                _Gain = gain;
                _Offset = offset;
            }
        }
    }
}
