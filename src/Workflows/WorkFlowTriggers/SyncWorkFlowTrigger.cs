/*
 * Evaluates a trigger on demand: the per-device Test runs over the target's current devices, and
 * the matches are wrapped in a TriggerExecutionResult.
 */
using VelleNix;
using System.Linq;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    public abstract partial class SyncWorkFlowTrigger : WorkFlowTrigger
    {
        #region Abstract Methods
        protected abstract bool Test(Device d);
        #endregion

        public TriggerExecutionResult Test()
        {
            // ToArray evaluates the query once, so later registry changes do not alter the result.
            var targets = Target.GetTargets().Where(val => this.Test(val)).ToArray();

            return new TriggerExecutionResult(this, targets);
        }
    }
}
