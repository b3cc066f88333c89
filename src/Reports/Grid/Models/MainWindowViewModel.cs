/*
 * Holds the window's collection of report view models and raises a change notification when it is
 * replaced.
 */
using MTControls;
using MTControls.Helpers;
using LORRIRIA;
using LORRIRIA.Files;
using System.Windows;

namespace LORRIRIA.Reports.Grid.Models {
    public class MainWindowViewModel : MTCommon.NotifyPropertyChangedBase {

        private AddManyObservableCollection<ReportViewModel> _ReportVMs;
        public AddManyObservableCollection<ReportViewModel> ReportVMs {
            get { return _ReportVMs; }
            set {
                // Assigning the same instance raises nothing; only a new collection reference
                // notifies.
                if (value == _ReportVMs) { return; }
                _ReportVMs = value;
                OnPropertyChanged("ReportVMs");
            }
        }

    }
}
