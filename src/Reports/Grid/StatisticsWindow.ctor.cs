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
            foreach (Statistic statistic in report.Statistics)
                AddStatisticColumn(statistic);
            colAdd.DisplayIndex = StatGrid.Columns.Count - 1;
        }

        /// <summary>
        /// A statistic's column, after the two fixed ones in the report's order, headed by its
        /// name, with the threshold where it has one.
        /// </summary>
        private void AddStatisticColumn(Statistic statistic)
        {
            var column = new DataGridTextColumn { Binding = new Binding(ResultPath(statistic)) };
            BindingOperations.SetBinding(column, DataGridColumn.HeaderProperty, new Binding(statistic is SingleDoubleStatistic ? "FormattedName" : "Name") { Source = statistic });
            StatGrid.Columns.Add(column);
        }

        private static string ResultPath(Statistic statistic)
        {
            return "Stats[" + statistic.UniqueName + "].Result";
        }

        /// <summary>
        /// Adds and removes the columns of the statistics added and removed; the others keep their
        /// places. The add column stays last.
        /// </summary>
        private void Statistics_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Statistic statistic in e.OldItems)
                    StatGrid.Columns.Remove(StatGrid.Columns.OfType<DataGridTextColumn>().First(c => ((Binding)c.Binding).Path.Path == ResultPath(statistic)));
            }
            if (e.NewItems != null)
            {
                foreach (Statistic statistic in e.NewItems)
                    AddStatisticColumn(statistic);
            }
            colAdd.DisplayIndex = StatGrid.Columns.Count - 1;
        }
    }
}
