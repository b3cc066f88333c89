/*
 * Adds a change-notifying IsEnabled flag, true by default, to a selected dataset view state item.
 */
using MTControls.ViewModels;
using VelleNix;


namespace LORRIRIA.Reports.DSViewStates
{
    public class SelectedEnableItemVM : SelectedItemVM<DatasetViewState>
    {
        private bool _IsEnabled = true;
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                // Assigning the current value raises no PropertyChanged event.
                if (value == _IsEnabled)
                    return;

                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
    }
}
