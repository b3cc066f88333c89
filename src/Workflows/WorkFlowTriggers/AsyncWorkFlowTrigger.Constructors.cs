/*
 * Constructors of the asynchronous trigger base: new, copy, or restore from saved data. Each one
 * only hands on to the base class's matching constructor.
 */
using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    [Serializable]
    public abstract partial class AsyncWorkFlowTrigger
    {
        protected AsyncWorkFlowTrigger()
        {
        }

        protected AsyncWorkFlowTrigger(AsyncWorkFlowTrigger trigger) : base(trigger)
        {
        }

        protected AsyncWorkFlowTrigger(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
