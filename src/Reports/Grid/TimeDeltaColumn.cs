/*
 * Text column holding a shared TimeDeltaSyncObject as a dependency property, null by default;
 * Refresh raises a TimeSync change through the column so cells can update after that object
 * changes in place.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports.Grid
{
    public class TimeDeltaColumn : DataGridTextColumn
    {
        public static readonly DependencyProperty TimeSyncProperty =
            DependencyProperty.Register("TimeSync", typeof(TimeDeltaSyncObject), typeof(TimeDeltaColumn), new PropertyMetadata(null));

        public TimeDeltaSyncObject TimeSync
        {
            get { return (TimeDeltaSyncObject)GetValue(TimeSyncProperty); }
            set { SetValue(TimeSyncProperty, value); }
        }

        public void Refresh()
        {
            NotifyPropertyChanged("TimeSync");
        }
    }
}
