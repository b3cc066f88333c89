/*
 * Restores a multi-channel calculated line from serialized data by turning its stored channel ids
 * back into channel objects.
 */
using System.Linq;

namespace LORRIRIA.Reports.Graph
{
    public abstract partial class MultiChannelCalculatedValueLine
    {
        protected MultiChannelCalculatedValueLine(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The streaming context must carry an ISerializerDestination, which resolves each
            // stored id; the channels keep the order of their stored ids.
            _tempChannels = ((long[])info.GetValue(Helper_Classes.s_serialiser_strings.AggregateChannels, typeof(long[]))).Select(id => (context.Context as Helper_Classes.ISerializerDestination).FetchDSVS(id)).ToArray();
        }
    }
}
