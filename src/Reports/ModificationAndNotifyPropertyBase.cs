/*
 * Serializable base tracking a Modified flag that only derived classes can set; PropertyChanged
 * for Modified is raised only when the value actually changes.
 */
using LORRIRIA.Reports;
using MTCommon;

namespace LORRIRIA.Reports
{
    [System.Serializable]
    public abstract class ModificationAndNotifyPropertyBase : NotifyPropertyChangedBase, IReportModifications
    {
        private bool _modified;

        public bool Modified
        {
            get { return _modified; }
            protected set
            {
                if (_modified != value)
                {
                    _modified = value;
                    OnPropertyChanged("Modified");
                }
            }
        }
    }
}
