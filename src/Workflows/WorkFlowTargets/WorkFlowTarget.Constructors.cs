using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    public abstract partial class WorkFlowTarget
    {
        protected WorkFlowTarget()
        {
        }

        protected WorkFlowTarget(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>The name of the <see cref="Name"/> property, for its change notices.</summary>
        protected const string NamePropertyString = "Name";
    }
}
