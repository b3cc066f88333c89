using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using LORRIRIA.Reports.Statistics;
using LORRIRIA.Reports.Statistics.StatTypes;

namespace LORRIRIA.Reports.Grid
{
    public partial class StatisticsWindow
    {
        /// <summary>
        /// Shows the report's channels, then a row a channel with its name and a column a
        /// statistic; the add column stays last.
        /// </summary>
        public StatisticsWindow(MTStatisticsView report)
        {
            InitializeComponent();
            DataContext = report;
            DatasetGrid.AutoGenerateColumns = false;
            DatasetGrid.Columns.Add(new DataGridTextColumn { Header = Properties.Resources.ChannelName, Binding = new Binding("ChannelHeaderText") });
            DatasetGrid.Columns.Add(new DataGridTextColumn { Header = Properties.Resources.Description, Binding = new Binding("Description") });
            DatasetGrid.ItemsSource = report.Children;
            StatGrid.AutoGenerateColumns = false;
            colAdd.Header = Properties.Resources.AddStatistic;
            StatGrid.Columns.Add(new DataGridTextColumn { Header = Properties.Resources.ChannelName, Binding = new Binding("Name") });
            StatGrid.ItemsSource = report.Rows;
            report.Statistics.CollectionChanged += Statistics_CollectionChanged;
            BuildStatisticColumns();
        }

        /// <summary>
        /// A column for each statistic after the two fixed ones, in the report's order.
        /// </summary>
        private void BuildStatisticColumns()
        {
            var report = (MTStatisticsView)DataContext;
            while (StatGrid.Columns.Count > 2)
                StatGrid.Columns.RemoveAt(2);
            foreach (Statistic statistic in report.Statistics)
            {
                var column = new DataGridTextColumn { Binding = new Binding("Stats[" + statistic.UniqueName + "].Result") };
                BindingOperations.SetBinding(column, DataGridColumn.HeaderProperty, new Binding(statistic is SingleDoubleStatistic ? "FormattedName" : "Name") { Source = statistic });
                StatGrid.Columns.Add(column);
            }
            colAdd.DisplayIndex = StatGrid.Columns.Count - 1;
        }

        private void Statistics_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildStatisticColumns();
        }
    }
}
