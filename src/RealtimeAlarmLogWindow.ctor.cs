/*
 * Mirrors the list box's selection into the view model, applying each change's removed and added
 * alarms to its SelectedTriggers.
 */
using System.Windows.Controls;

namespace LORRIRIA
{
    public partial class RealtimeAlarmLogWindow
    {
        public RealtimeAlarmLogWindow()
        {
            InitializeComponent();
        }

        /// <summary>The alarms selected in the list are the ones the commands act on.</summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = ((RealTimeLogAlarmRuleViewModel)DataContext).SelectedTriggers;
            // Removals go first, so an alarm both removed and added in one change stays selected.
            foreach (AlarmTriggeredViewModel alarm in e.RemovedItems)
                selected.Remove(alarm);
            foreach (AlarmTriggeredViewModel alarm in e.AddedItems)
                selected.Add(alarm);
        }
    }
}
