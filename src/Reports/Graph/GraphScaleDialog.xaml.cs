/*
 * Copies the graph's visible time range and vertical scales into editable view models, then writes
 * them back when the user saves. The dialog only creates the view model and makes it the
 * DataContext, so the XAML reaches SaveCommand, HorizontalScale and VerticalScale through
 * bindings. Saving checks every range before changing anything, so one bad range leaves the graph
 * as it was. The command expects its parameter to be the dialog window, which it uses to own
 * message boxes and to set DialogResult.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MTCommon;
using MTCommon.Extensions;
using LORRIRIA.Properties;
using MTControls;
using MTControls.Helpers;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Interaction logic for GraphScaleDialog.xaml.
    /// </summary>
    public partial class GraphScaleDialog : IconlessWindow
    {
        /// <summary>
        /// The graph whose scales are edited.
        /// </summary>
        private MTGraph graph;
        private GraphScaleManagementVM vm;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GraphScaleDialog class.
        /// </summary>
        public GraphScaleDialog(MTGraph report)
        {
            this.InitializeComponent();

            this.graph = report;
            this.DataContext = vm = new GraphScaleManagementVM(report);
        }
        #endregion

    }

    /// <summary>
    /// View model of the graph scale dialog.
    /// </summary>
    public sealed class GraphScaleManagementVM : NotifyPropertyChangedBase
    {
        private readonly MTGraph _graph;
        private readonly HorizontalScaleInfoVM _horizontalScaleVM;
        private readonly VerticalGraphScaleManagementVM _verticalVM;
        private readonly RelayCommand _saveCommand;

        public GraphScaleManagementVM(MTGraph graph)
        {
            _graph = graph;

            _verticalVM = new VerticalGraphScaleManagementVM(graph, !_graph.IsVerticalLocked);

            // The visible X bounds are tick counts held as doubles. Clamping them to DateTime's
            // tick range stops the DateTime constructor from throwing when the viewport reaches
            // past it; for example, a negative XMin becomes DateTime.MinValue.
            _horizontalScaleVM = new HorizontalScaleInfoVM(new HorizontalScaleInfo(
                new DateTime((long)graph.Chart.Visible.XMin.Clamp(DateTime.MinValue.Ticks, DateTime.MaxValue.Ticks)).ToLocalTime(),
                new DateTime((long)graph.Chart.Visible.XMax.Clamp(DateTime.MinValue.Ticks, DateTime.MaxValue.Ticks)).ToLocalTime()),
                !_graph.IsHorizontalAutoscrolling);

            _saveCommand = new RelayCommand(ValidateAndClose);
        }

        public RelayCommand SaveCommand { get { return _saveCommand; } }
        public HorizontalScaleInfoVM HorizontalScale { get { return _horizontalScaleVM; } }
        public VerticalGraphScaleManagementVM VerticalScale { get { return _verticalVM; } }

        /// <summary>
        /// Validates the entered ranges, applies them to the graph and closes the window.
        /// </summary>
        /// <param name="parameter">Window to close.</param>
        private void ValidateAndClose(object parameter)
        {
            var window = parameter as Window;

            // An equal start and end is rejected too, so the time range must have positive length.
            if (_horizontalScaleVM.End <= _horizontalScaleVM.Start)
            {
                MessageBox.Show(window, LORRIRIA.Properties.Resources.InvalidTimeRangeMessage, Resources.InvalidTimeRange);
                return;
            }

            // All vertical checks finish before the first change is made below, so an invalid item
            // aborts without a partial update.
            foreach (VerticalScaleInfoVM item in _verticalVM.Items)
            {
                if (item.Max <= item.Min)
                {
                    MessageBox.Show(window, String.Format(LORRIRIA.Properties.Resources.InvalidValueRangeMessageFormat, item.UnitType.GetDescription()),
                         Resources.InvalidValueRange);
                    return;
                }
            }

            _graph.ChangeHorizontalScale(_horizontalScaleVM.Start, _horizontalScaleVM.End);

            foreach (VerticalScaleInfoVM item in _verticalVM.Items)
            {
                _graph.ChangeVerticalScale(item.Axis, item.SelectedItem, item.Min, item.Max);
            }

            // If the parameter is not a Window, the new scales are still applied, but no dialog
            // result is set.
            if (window != null)
                window.DialogResult = true;
        }
    }
}
