/*
 * Constructors of the single math channel; the serialization one hands reading back to its base.
 */
using System.Runtime.Serialization;

namespace LORRIRIA.Reports.DSViewStates
{
    public abstract partial class SingleMathChannel
    {
        protected SingleMathChannel()
        {
        }

        protected SingleMathChannel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
