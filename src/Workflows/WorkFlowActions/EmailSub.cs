using System.Collections.Generic;
using LORRIRIA.Workflows.WorkFlowTriggers;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// A token an e-mail's text may hold, and what it is replaced by when the e-mail is sent.
    /// </summary>
    public abstract class EmailSub
    {
        protected EmailSub(string name, string description)
        {
            Name = name;
            Description = description;
        }

        /// <summary>The token, e.g. [Device.Serial].</summary>
        public string Name { get; }

        public string Description { get; }

        public abstract string GetSub(IList<TriggerExecutionResult> results);
    }
}
