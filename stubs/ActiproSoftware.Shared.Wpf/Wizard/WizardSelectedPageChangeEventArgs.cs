// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Wizard.WizardSelectedPageChangeEventArgs:
// the data passed to a page when the wizard selects it or leaves it; Cancel keeps the wizard
// on the page it is leaving.
using System;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    public class WizardSelectedPageChangeEventArgs : EventArgs
    {
        public WizardSelectedPageChangeEventArgs(WizardPageSelectionFlags selectionFlags)
        {
            SelectionFlags = selectionFlags;
        }

        public bool Handled { get; set; }

        public bool Cancel { get; set; }

        public WizardPageSelectionFlags SelectionFlags { get; private set; }
    }
}
