/*
 * Restores a synchronous trigger from saved data by passing it straight to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    [Serializable]
    public abstract partial class SyncWorkFlowTrigger
    {
        protected SyncWorkFlowTrigger(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
