/*
 * Lays out a grid report's data grid and handles its buttons. The columns are rebuilt from the
 * report's channels whenever the channel collection changes, with channel k bound to Values[k] of
 * a reading row, which matches the order in which MTGrid fills the values. A shared
 * TimeDeltaSyncObject feeds the time delta column: it takes its range from the first and last rows
 * and its epoch from the chosen row, and it is refreshed when the selection changes while the
 * column shows. The dialog handlers edit time markers, cooling flags, CSV channels and the
 * signature, then rebind the lists whose contents may have been replaced.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Security;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// Shows a grid report: its rows with a column a channel, its date range, unit, time deltas,
    /// cooling flags and time markers.
    /// </summary>
    public partial class MTGridView : UserControl
    {
        private readonly MTGrid _report;
        /// <summary>
        /// Shared by the delta column and its converter, so updating it here changes what every
        /// delta cell shows.
        /// </summary>
        private readonly TimeDeltaSyncObject _timeDeltas = new TimeDeltaSyncObject();
        private readonly TimeDeltaColumn _timeDeltaColumn;

        public MTGridView(MTGrid report)
        {
            InitializeComponent();
            _report = report;
            _timeDeltaColumn = new TimeDeltaColumn
            {
                Header = Properties.Resources.TimeDelta,
                TimeSync = _timeDeltas,
                Visibility = Visibility.Collapsed,
                Binding = new Binding("Time") { Converter = new TimeDeltaConverter(_timeDeltas) }
            };
            DataContext = report;
            report.Children.CollectionChanged += Children_CollectionChanged;
            BuildColumns();
        }

        /// <summary>
        /// The time, the time since the epoch, the marker, then a column for each channel.
        /// </summary>
        private void BuildColumns()
        {
            grid.Columns.Clear();
            // The timestamp uses the channels' date format, or the program's default format when
            // they have none.
            grid.Columns.Add(new DataGridTextColumn { Header = Properties.Resources.Timestamp, Binding = new Binding("Time") { StringFormat = "{0:" + (_report.Children.DateFormat ?? Helpers.GetDateTimeFormat()) + "}" } });
            grid.Columns.Add(_timeDeltaColumn);
            grid.Columns.Add(new DataGridTextColumn { Header = Properties.Resources.TimeMarker, Binding = new Binding("FullLabel") });
            int column = 0;
            foreach (ViewStateBase view in _report.Children)
                grid.Columns.Add(new DataGridTextColumn { Header = view.ChannelHeaderText, Binding = new Binding("Values[" + column++ + "]") });
            UpdateTimeDeltas();
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildColumns();
        }

        /// <summary>
        /// The time deltas count from the selected row, or the first row.
        /// </summary>
        private void UpdateTimeDeltas()
        {
            // The epoch is the selected row, or the first row when nothing is selected; with no
            // rows at all nothing is updated.
            MTGridRow epoch = grid.SelectedItem as MTGridRow ?? _report.List.FirstOrDefault();
            if (epoch == null)
                return;
            _timeDeltas.StartTime = _report.List.First().Time;
            _timeDeltas.EndTime = _report.List.Last().Time;
            _timeDeltas.Epoch = epoch.Time;
            // The smallest ReadingRate.Seconds among the datasets, or 1 when there are no
            // datasets.
            _timeDeltas.MinTimeDeltaSeconds = _report.Children.Datasets.Select(d => d.ReadingRate.Seconds).DefaultIfEmpty(1).Min();
            _timeDeltaColumn.Refresh();
        }

        private void cbTimeDeltas_Click(object sender, RoutedEventArgs e)
        {
            _timeDeltaColumn.Visibility = cbTimeDeltas.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }

        private void grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deltas are recomputed only while their column shows; the refresh of the grid makes
            // every delta cell convert again against the new epoch.
            if (_timeDeltaColumn.Visibility != Visibility.Visible)
                return;
            UpdateTimeDeltas();
            grid.Items.Refresh();
        }

        private void TimeMarkers_Click(object sender, RoutedEventArgs e)
        {
            new ItemManagementDialog { DataContext = new TimeMarkerCollectionManagementVM(_report), Owner = Window.GetWindow(this) }.ShowDialog();
            // Clearing ItemsSource first forces the list to read the marker collections again
            // after the dialog.
            lstTimeMarkers.ItemsSource = null;
            lstTimeMarkers.ItemsSource = _report.TimeMarkerCollections;
        }

        private void CoolingFlags_Click(object sender, RoutedEventArgs e)
        {
            // The dialog edits a deep copy, so cancelling leaves the report's flags as they were.
            var flags = new CoolingFlagsViewModel(_report.CoolingFlags.DeepCopy());
            if (new CoolingFlagsDialog { FlagsVM = flags, Owner = Window.GetWindow(this) }.ShowDialog() != true)
                return;
            _report.CoolingFlags = flags.FlagCollection;
            // Passing true announces each dataset view's changed flags, so listeners can update.
            _report.RecalculateCoolingFlags(true);
            lstCoolingFlags.ItemsSource = null;
            // Rebinding makes the list show the recalculated flags of each channel.
            lstCoolingFlags.ItemsSource = _report.Children;
        }

        private void AddCsv_Click(object sender, RoutedEventArgs e)
        {
            var csv = new CsvViewState();
            // Only a CSV view holding at least one time is added; adding it rebuilds the columns
            // through the collection handler.
            if (csv.Time.Count > 0)
                _report.Children.Add(csv);
        }

        /// <summary>
        /// Signs the report with the logged-in user's signature.
        /// </summary>
        private void Sign_Click(object sender, RoutedEventArgs e)
        {
            // Signing needs a logged-in user; without one a message shows and nothing is signed.
            if (Secure.CurrentUser == null)
            {
                MessageBox.Show(Properties.Resources.LogInToSign);
                return;
            }
            var dialog = new ElectronicSignatureDialog { Owner = Window.GetWindow(this) };
            if (dialog.ShowDialog() != true)
                return;
            // Signing also locks the report and records the signer and the signing time as its
            // last change.
            _report.Sign(dialog.Signature);
            // The audit entry is written only after the signature has been applied.
            Secure.WriteToAuditTrail(string.Format(CultureInfo.CurrentCulture, Properties.AuditTrailRes.SignedReportFormat, _report.Title));
        }

        /// <summary>
        /// Shows a row's time as the time since the epoch.
        /// </summary>
        private sealed class TimeDeltaConverter : IValueConverter
        {
            private readonly TimeDeltaSyncObject _sync;

            public TimeDeltaConverter(TimeDeltaSyncObject sync)
            {
                _sync = sync;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Shows empty text when the value is no DateTime or the sync object has no time
                // format yet.
                return value is DateTime && _sync.TimeFormatString != null ? _sync.GetTimeSpanString((DateTime)value) : string.Empty;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The conversion runs one way only.
                throw new NotSupportedException();
            }
        }
    }
}
