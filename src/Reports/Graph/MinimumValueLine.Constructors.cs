/*
 * Creates a minimum value line, either new and empty or restored from stored serialization data by
 * the base class.
 */
namespace LORRIRIA.Reports.Graph
{
    public sealed partial class MinimumValueLine
    {
        public MinimumValueLine()
        {
        }

        private MinimumValueLine(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
