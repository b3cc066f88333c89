/*
 * Hosts a single MTReport in a docking document window and lets dataset previews be dragged onto
 * it. DragOver accepts the drag only when the first dragged preview is not in the recycle
 * directory, and it moves the drag adorner. Drop fetches each dataset and adds it to the report.
 * For graph reports, it also zooms to all data and autoscales each axis whose unit type the report
 * did not show before. The DataContext is then reset so the view rebinds. Both Drop and DragLeave
 * remove the adorner.
 */
using ActiproSoftware.Windows.Controls.Docking;
using VelleNix.Units;
using VelleNix.Utilities;
using LORRIRIA.DirectoryClasses;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Graph;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LORRIRIA.Reports.Grid
{
    public partial class ReportWindow : DocumentWindow
    {
        /// <summary>
        /// Holds the displayed report; the default is null.
        /// </summary>
        public static readonly DependencyProperty ReportItemProperty = DependencyProperty.Register(StringLookup.A(1974607879), typeof(MTReport), typeof(ReportWindow), new UIPropertyMetadata(null));
        public MTReport ReportItem
        {
            get { return (MTReport)GetValue(ReportItemProperty); }
            set { SetValue(ReportItemProperty, value); }
        }

        /// <summary>
        /// The report's window; the report is set first, so that the window's content shows it.
        /// </summary>
        public ReportWindow(MTReport report)
        {
            ReportItem = report;
            InitializeComponent();
        }

        private void UIReportContent_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DatasetPreviewViewModel)))
            {
                try
                {
                    var addItems = e.Data.GetData(typeof(DatasetPreviewViewModel)) as IList;
                    // Gathers unit types new to the report so their axes can be autoscaled after
                    // all datasets are added. A type can appear more than once.
                    List<UnitType> altUnits = new List<UnitType>();

                    foreach (DatasetPreviewViewModel preview in addItems)
                    {
                        // Each preview is fetched again by its dataset ID, and the fetched dataset
                        // is the one added.
                        var dataset = DataStores.Dataset.Fetch(preview.Dataset.DatasetID);

                        //search if add unit already exists
                        var unitsToAdd = dataset.Device.Channels.Select(x => x.SensorUnit).Where(u => !ReportItem.Children.Any(a => a.ViewBaseUnit.Type == u.Type));

                        if (unitsToAdd.Any())
                        {
                            altUnits.AddRange(unitsToAdd.Select(a => a.Type));
                        }

                        ReportItem.AddDataset(dataset.PrepareForDisplay());
                    }

                    // Only graph reports get the zoom and autoscale steps; other report types just
                    // get the added datasets.
                    var graph = ReportItem as MTGraph;

                    if (graph != null)
                    {
                        graph.ZoomAll();

                        foreach (UnitType uType in altUnits)
                        {
                            graph.AutoscaleAxisOfType(uType);
                        }
                    }

                    // Clearing the DataContext first forces bindings to refresh, because assigning
                    // the same object again raises no change.
                    DataContext = null;
                    DataContext = ReportItem;
                    e.Effects = DragDropEffects.Move;
                    e.Handled = true;
                }
                finally
                {
                    // The finally block removes the adorner even when fetching or adding a dataset
                    // throws.
                    DragAdornerManager.DestroyAdorner();
                }
            }
        }

        private void UIReportContent_DragLeave(object sender, DragEventArgs e)
        {
            DragAdornerManager.DestroyAdorner();
        }

        private void UIReportContent_DragOver(object sender, DragEventArgs e)
        {
            IList addItems;

            if (e.Data.GetDataPresent(typeof(DatasetPreviewViewModel)))
            {
                addItems = e.Data.GetData(typeof(DatasetPreviewViewModel)) as IList;
                // Only the first dragged item is checked. An empty list yields null, and the drop
                // is refused.
                DatasetPreviewViewModel dataset = addItems.Cast<DatasetPreviewViewModel>().FirstOrDefault();

                if (dataset != null && !(dataset.Dataset.Directory is LORRIRIA.Database.DSRecycleDirectory))
                {
                    e.Effects = DragDropEffects.Move;
                    DragAdornerManager.Update(e.GetPosition(DragAdornerManager.ViewLayer), addItems, ReportItem);
                    e.Handled = true;
                }
                else
                {
                    // The drop is refused for items from the recycle directory, and the adorner is
                    // not updated.
                    e.Effects = DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }
    }
}
