using System;
using System.Collections.Generic;
using VelleNix;
using LORRIRIA.Workflows.WorkFlowTriggers;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    public class WildEmailSub : EmailSub
    {
        /// <summary>
        /// The selector that returns a string to use as the substitution
        /// </summary>
        private Func<string> _selector;

        public WildEmailSub(string name, string description, Func<string> selector) : base(name, description)
        {
            _selector = selector;
        }

        /// <summary>
        /// The trigger results are ignored, and the selector runs on every call. Time and date are
        /// therefore read at the moment of substitution.
        /// </summary>
        public override string GetSub(IList<TriggerExecutionResult> results)
        {
            return _selector();
        }
    }
}
