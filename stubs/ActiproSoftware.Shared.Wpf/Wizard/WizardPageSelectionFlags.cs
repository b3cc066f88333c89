// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Wizard.WizardPageSelectionFlags: which
// way a wizard page change goes.
using System;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    [Flags]
    public enum WizardPageSelectionFlags
    {
        None = 0,
        Forward = 1,
        Back = 2
    }
}
