/*
 * Builds a summary table of the cooling-flag readings whenever the control's DataContext changes,
 * or hides the control. A table appears only for a DatasetViewState with at least one recorded
 * cooling flag and a temperature unit that is not an EngineeringUnit. The flag definitions come
 * from the MTReport found as the DataContext of the nearest ItemsControl ancestor. Each recorded
 * entry is matched to a report flag, and its temperature, time and cooling rate since the previous
 * row are packed into an immutable CoolingFlagSummary row.
 */
using ActiproSoftware.Windows.Controls.DataGrid;
using VelleNix.Units;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Interaction logic for CoolingFlagSummary.xaml
    /// </summary>
    public partial class CoolingFlagsSummaryDisplay : UserControl
    {
        public CoolingFlagsSummaryDisplay()
        {
            InitializeComponent();
        }

        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DatasetViewState dvs = this.DataContext as DatasetViewState;
            if (dvs != null && dvs.CoolingFlags != null && dvs.CoolingFlags.Count > 0 && dvs.Unit.Type == UnitType.Temperature && !(dvs.Unit is EngineeringUnit))
            {
                // The special device type passes only when the view's base unit is voltage.
                if (dvs.Dataset.Device.Features.DeviceType != VelleNix.Device.SpecialDeviceType.VelleNix4RTDExtCh2 || dvs.ViewBaseUnit.Type == UnitType.Voltage)
                {
                    ItemsControl parent = Helpers.FindParent<ItemsControl>(this);
                    // These early returns leave Visibility unchanged rather than hiding the
                    // control.
                    if (parent == null) return;
                    MTReport report = parent.DataContext as MTReport;
                    if (report == null) return;
                    System.Collections.Generic.List<CoolingFlagSummary> visibleFlags = new System.Collections.Generic.List<CoolingFlagSummary>();

                    int readingNum;
                    string name;
                    System.DateTime timestamp;
                    double temperature = double.MinValue;
                    System.TimeSpan timedif;
                    double rate;

                    int index = -1;
                    int lastIndex = -1;
                    int flagNum = 0;

                    for (int i = 0; i < dvs.CoolingFlags.Count; i++)
                    {
                        try
                        {
                            // This takes the i-th entry in the collection's enumeration order, and
                            // its Index points into Values and Time.
                            index = dvs.CoolingFlags.Values.Skip(i).First().Index;
                            temperature = dvs.Values[index].Value;
                            
                            // flagNum walks the report's flags in list order and wraps to 0 after
                            // the last. With flags of 60, 40 and 20 and flagNum 0, a reading of 35
                            // is not above 40, so it becomes flag 1. A reading of 50 keeps flag 0
                            // and starts a new sequence.
                            if (flagNum + 1 >= report.CoolingFlags.Flags.Count)
                            {
                                flagNum = 0;
                            }
                            else
                            {
                                // Thresholds are kept in the report collection's unit, so each one
                                // is converted into the dataset's unit before it is compared.
                                double nextFlag = report.CoolingFlags.Unit.Convert(report.CoolingFlags.Flags[flagNum + 1].Threshold, dvs.Unit);
                                if (temperature > nextFlag)
                                {
                                    flagNum = 0;
                                }
                                else
                                {
                                    flagNum++;
                                }
                            }

                            name = report.CoolingFlags.Flags[flagNum].Name;
                            readingNum = index + 1;
                            timestamp = dvs.Time[index];

                            // Rows that start a sequence (flag 0) and the first successful row get
                            // zero elapsed time and zero rate.
                            if (lastIndex > -1 && flagNum > 0)
                            {
                                // Both times are converted to UTC so that local clock offsets do
                                // not change the difference.
                                timedif = timestamp.ToUniversalTime() - dvs.Time[lastIndex].ToUniversalTime();
                                // A positive rate means cooling. For example, 40 at 10:00 followed
                                // by 30 at 10:05 gives 10 / 5 = 2 per minute.
                                rate = (dvs.Values[lastIndex].Value - temperature) / timedif.TotalMinutes;
                            }
                            else
                            {
                                timedif = System.TimeSpan.Zero;
                                rate = 0;
                            }

                            visibleFlags.Add(new CoolingFlagSummary(name, readingNum, timestamp, temperature, timedif, rate));

                            // lastIndex moves only after a row is added, so a skipped entry's
                            // successor measures from the last successful row.
                            lastIndex = index;
                        }
                        catch
                        {
                        }
                    }

                    // The grid element is declared in the XAML.
                    grid.ItemsSource = visibleFlags;
                    this.Visibility = Visibility.Visible;
                    return;
                }
            }

            // Reached when any of the outer conditions fails.
            this.Visibility = Visibility.Hidden;
        }
    } // class CoolingFlagsSummaryDisplay

    /// <summary>
    /// Read-only row for the summary grid. Every value is fixed at construction, and Rate and
    /// Elapsed are zero for a row that starts a sequence.
    /// </summary>
    public sealed class CoolingFlagSummary
    {
        private System.TimeSpan elapsed;
        private string name;
        private double rate;
        private int readingNumber;
        private double temperature;
        private System.DateTime timestamp;

        public CoolingFlagSummary(string flagName, int reading, System.DateTime time, double temp, System.TimeSpan timeSinceLast, double degRate)
        {
            this.name = flagName;
            this.readingNumber = reading;
            this.timestamp = time;
            this.temperature = temp;
            this.elapsed = timeSinceLast;
            this.rate = degRate;
        }

        #region Properties
        public System.TimeSpan Elapsed
        {
            get
            {
                return this.elapsed;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public double Rate
        {
            get
            {
                return this.rate;
            }
        }

        public int ReadingNumber
        {
            get
            {
                return this.readingNumber;
            }
        }

        public double Temperature
        {
            get
            {
                return this.temperature;
            }
        }

        public System.DateTime Timestamp
        {
            get
            {
                return this.timestamp;
            }
        }
        #endregion
    }
}
