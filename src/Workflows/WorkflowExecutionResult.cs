using System;
using System.Collections.Generic;
using System.Linq;
using VelleNix;
using LORRIRIA.Workflows.WorkFlowTriggers;

namespace LORRIRIA.Workflows
{
    /// <summary>
    /// An object returned from the trigger that contains workflow to execute.
    /// </summary>
    public class WorkFlowExecutionResult
    {
        public WorkFlowExecutionResult(WorkFlow workFlow, IList<TriggerExecutionResult> triggers, DateTime triggerTime)
        {
            WorkFlow = workFlow;
            Triggers = triggers;
            TriggerTime = triggerTime;
        }

        #region Public Properties

        /// <summary>
        /// The workflow to execute
        /// </summary>
        public WorkFlow WorkFlow { get; private set; }

        /// <summary>
        /// The list of triggers that executed this Workflow
        /// </summary>
        public IList<TriggerExecutionResult> Triggers { get; private set; }

        /// <summary>
        /// The time that this workflow was triggered
        /// </summary>
        public DateTime TriggerTime { get; private set; }

        /// <summary>
        /// All distinct devices that caused this workflow to execute
        /// </summary>
        public IEnumerable<VelleNix.Device> DistinctDevices => Triggers.SelectMany(a => a.Devices).Distinct();

        #endregion Public Properties
    }
}
