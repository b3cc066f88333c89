/*
 * Shows a read-only summary of a time marker collection and hides itself when the DataContext is
 * not a collection or has no markers. On each DataContext change it takes the date format from the
 * report of the enclosing ItemsControl. It then fills the grid with one row per marker, in time
 * order.
 */
namespace LORRIRIA.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class TimeMarkerGrid : UserControl
    {
        public TimeMarkerGrid()
        {
            InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TimeMarkerCollection markers = this.DataContext as TimeMarkerCollection;
            if ((markers == null) || (markers.Markers.Count <= 0))
            {
                this.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Visibility = Visibility.Visible;

                // If no ancestor ItemsControl or report is found, the control stays visible and
                // the grid keeps its previous rows.
                ItemsControl itemsControl = Helpers.FindParent<ItemsControl>(this);
                if (itemsControl == null)
                {
                    return;
                }
                MTReport report = itemsControl.DataContext as MTReport;
                if (report == null)
                {
                    return;
                }
                List<TimeMarkerSummary> summaries = new List<TimeMarkerSummary>();
                string format = report.Children.DateFormat;
                TimeMarker prevMarker = null;
                foreach (TimeMarker marker in markers.Markers.OrderBy(a => a.Time.ToUniversalTime()))
                {
                    string label = marker.Label;
                    DateTime time = marker.Time.ToUniversalTime();
                    // Elapsed is measured in UTC from the previous marker and is zero for the
                    // first, so markers at 10:00, 10:15 and 11:00 give 0, 15 and 45 minutes.
                    TimeSpan elapsed = (prevMarker != null) ? (time - prevMarker.Time.ToUniversalTime()) : TimeSpan.Zero;
                    summaries.Add(new TimeMarkerSummary(label, time.ToLocalTime(), format, elapsed));

                    prevMarker = marker;
                }
                this.grid.ItemsSource = summaries;
            }
        }
    }
}
