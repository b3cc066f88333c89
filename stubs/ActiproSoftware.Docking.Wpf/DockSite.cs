// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Docking.DockSite (not available): the
// host of the open document windows, which tells listeners when one opens or closes.
using System.Collections.ObjectModel;

namespace ActiproSoftware.Windows.Controls.Docking
{
    public class DockSite
    {
        public ObservableCollection<DocumentWindow> DocumentWindows { get; } = new ObservableCollection<DocumentWindow>();
    }
}
