using System;
using System.Collections.Generic;
using System.Linq;
using LORRIRIA.Workflows.WorkFlowTriggers;
using VelleNix;
using WPFLocalizeExtension.Engine;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// A token replaced by a value of each device the triggers fired for, in a list.
    /// </summary>
    public class DevicesEmailSub : EmailSub
    {
        private readonly Func<Device, string> _selector;

        public DevicesEmailSub(string name, string description, Func<Device, string> selector) : base(name, description)
        {
            _selector = selector;
        }

        public override string GetSub(IList<TriggerExecutionResult> results)
        {
            string listSeparator = $"{LocalizeDictionary.Instance.Culture.TextInfo.ListSeparator} ";
            return string.Join(listSeparator, results.SelectMany(r => r.Devices).Distinct().Select(_selector));
        }
    }
}
