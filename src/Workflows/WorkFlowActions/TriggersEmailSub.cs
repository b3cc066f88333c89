using System;
using System.Collections.Generic;
using System.Linq;
using VelleNix;
using LORRIRIA.Workflows.WorkFlowTriggers;
using WPFLocalizeExtension.Engine;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    public class TriggersEmailSub : EmailSub
    {
        /// <summary>
        /// The selector used to access properties of the trigger. Returns a string to use as the substitution
        /// </summary>
        private Func<WorkFlowTrigger, string> _selector;

        public TriggersEmailSub(string name, string description, Func<WorkFlowTrigger, string> selector) : base(name, description)
        {
            _selector = selector;
        }

        public override string GetSub(IList<TriggerExecutionResult> results)
        {
            // Uses the list separator of the localization culture plus a space. With a comma
            // separator, two triggers give "A, B". With no triggers, the result is an empty
            // string.
            string listSeparator = $"{LocalizeDictionary.Instance.Culture.TextInfo.ListSeparator} ";
            return string.Join(listSeparator, results.Select(val => _selector(val.Trigger)));
        }
    }
}
