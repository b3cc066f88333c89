/*
 * Keeps the graph report's chart, axes and menus in step with events from its unit view, chart,
 * time markers, value lines and annotations, and restores saved state after deserialization. A
 * unit change on the view can switch an axis to the new unit or give providers their own vertical
 * axis, then removes empty or hidden axes. Time marker collections and value lines share
 * RearrangeContextItems, which lists up to six item commands at the top of each submenu, above an
 * optional null separator and the two fixed add and manage entries. InitializeCommands assigns the
 * two submenu lists that this method edits, so it has to run before those collection handlers
 * fire.
 */
using MTCommon.Extensions;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Input;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Graph Report.
    /// </summary>
    public partial class MTGraph : MTReport
    {
        #region Event handlers

        /// <summary>
        /// Acts only when the Unit property changes to a non-null unit. For each axis it finds the
        /// providers whose unit differs from the axis unit, retargets the axis or splits providers
        /// onto new axes, and then tidies up the axes once anything has changed.
        /// </summary>
        private void UnitView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //  create a generic update of the provider's information if its the single unit change event
            if (e.PropertyName.Equals("Unit") && Children.UnitView.Unit != null)
            {
                // Set when an axis is retargeted or a provider goes through AddVerticalAxis; it
                // gates the cleanup pass below.
                bool graphChanged = false;

                // Loops over a snapshot so the body can change axes without breaking the foreach,
                // since a List<T> enumerator throws once its list is modified.
                var axesCopy = new List<AxisInfo>(axes);
                foreach (AxisInfo info in axesCopy)
                {
                    // The query below is lazy and captures this local rather than
                    // info.DisplayUnit, so it keeps selecting the same providers even after the
                    // axis unit is reassigned further down.
                    var dispUnit = info.DisplayUnit;

                    //  collection of providers on the axis whose unit differs from the axis unit
                    System.Collections.Generic.IEnumerable<DataGraphProvider> axisProviders = info.Providers.Where(r => r.View.Unit != dispUnit);

                    //  count of axis providers
                    int axisProvidersCount = axisProviders.Count();

                    // No provider on this axis has a different unit, so the axis needs no change.
                    if (axisProvidersCount == 0)
                        continue;

                    //  does the axis contain only such providers?
                    if (axisProvidersCount == info.Providers.Count &&
                        //  only change view unit for the axis if there are no other options
                        axisProviders.DistinctBy(a => a.View.Unit).Count() < 2)
                    {
                        // Example: an axis in m holds two providers that both now use ft; 2
                        // differing equals 2 total and there is 1 distinct unit, so the axis
                        // switches to ft. With one provider in ft and one in in, there are 2
                        // distinct units and the axis keeps its unit.
                        graphChanged = true;

                        //  get the single provider object
                        DataGraphProvider soleProvider = axisProviders.First();

                        // Because the filter holds the old unit, the providers selected above stay
                        // selected after this assignment.
                        info.DisplayUnit = soleProvider.View.Unit;

                        soleProvider.UpdateGainOffset();
                        //  update the ticks provider to use the chart minor ticks resolution as the minstep
                        //  required for fractions of units in ticks
                        if (Normaliser.ContainsUnit(info.DisplayUnit))
                        {
                            // The Normaliser entry for the unit's base sets the tick step, gain
                            // and offset, so tick labels can show fractions of the unit.
                            info.TicksProvider.MinStep = Normaliser[info.DisplayUnit.Base].Resolution;
                            info.TicksProvider.Gain = Normaliser[info.DisplayUnit.Base].Gain;
                            info.TicksProvider.Offset = Normaliser[info.DisplayUnit.Base].Offset;
                        }

                        // Each provider that differed recomputes its gain and offset against the
                        // new axis unit and redraws.
                        foreach (DataGraphProvider axisProvider in axisProviders)
                        {
                            axisProvider.UpdateGainOffset();
                            axisProvider.Refresh();
                        }
                    }

                    //  create a copy of axis with all of the affected providers
                    foreach (DataGraphProvider axProv in
                        Providers.Where(a => a.DataSeries == info.Providers.First().DataSeries).ToArray())
                    {
                        // Goes through every provider that shares a data series with the axis's
                        // first provider, taken as an array first. First cannot fail here because
                        // the axis has at least one provider that differs.
                        ChartPlotter plotter = axProv.Plotter;

                        AddVerticalAxis(axProv);

                        graphChanged = true;

                        // If AddVerticalAxis moved the provider to another plotter, that plotter
                        // is given the old visible rectangle so the displayed range stays the
                        // same.
                        if (axProv.Plotter != plotter)
                        {
                            axProv.Plotter.Visible = plotter.Visible;
                        }
                    }
                    info.Plotter.UpdateLayout();
                }//  end foreach for plotters of info

                //  Remove any empty axes
                if (graphChanged)
                {
                    // Snapshot again, because RemoveVerticalAxis can remove entries from axes. An
                    // axis with no providers is removed with false and one whose providers are all
                    // hidden with true. Any other axis has its tick settings refreshed from the
                    // Normaliser.
                    foreach (AxisInfo info in axes.ToArray())
                    {
                        //  don't worry about checking visibility, there are none
                        if (info.Providers.Count == 0)
                        {
                            RemoveVerticalAxis(info, false);
                        }
                        else if (!info.Providers.Any(a => a.Visible))
                        {
                            RemoveVerticalAxis(info, true);
                        }
                        else if (Normaliser.ContainsUnit(info.DisplayUnit))
                        {
                            info.TicksProvider.MinStep = Normaliser[info.DisplayUnit.Base].Resolution;
                            info.TicksProvider.Gain = Normaliser[info.DisplayUnit.Base].Gain;
                            info.TicksProvider.Offset = Normaliser[info.DisplayUnit.Base].Offset;
                        }

                        // While the main viewport is fitted to view, each axis plotter is refitted
                        // too, so its range covers its data.
                        if (Chart.Viewport.IsFittedToView)
                        {
                            info.Plotter.Viewport.FitToView();
                        }
                    }
                }

                //  show/hide any axes based on info.providers
                UpdateSelectedGraph();
            }
        }

        /// <summary>
        /// Runs once, because it unsubscribes itself. It performs any pending zoom, sets the
        /// context menu's style selector and clears the cursor selection. It then turns on vertical
        /// ticks for the first visible axis and starts listening for size changes.
        /// </summary>
        private void _chart_Loaded(object sender, RoutedEventArgs e)
        {
            if (doZoom)
            {
                // Cleared before zooming so the full zoom and autoscale happen only once.
                doZoom = false;
                ZoomAll();
                AutoscaleAllAxes();
            }

            _chart.ContextMenu.ItemContainerStyleSelector = new CommandStyleSelector();

            _cursor.DeSelect();
            AxisInfo first =
              axes.FirstOrDefault(a => a.Plotter.Visibility == Visibility.Visible);
            if (first != null)
                first.Plotter.AxisGrid.DrawVerticalTicks = true;

            // SizeChanged is subscribed only after loading, so resize handling runs only on a
            // chart that has finished loading.
            _chart.SizeChanged += _chart_SizeChanged;
            _chart.Loaded -= _chart_Loaded;
            _chartLoaded = true;
        }

        /// <summary>
        /// On resize it forces the horizontal axis, and the first axis whose grid draws vertical
        /// ticks (the one enabled on load), to recalculate.
        /// </summary>
        private void _chart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _chart.MainHorizontalAxis.ForceUpdate();

            AxisInfo first =
              axes.FirstOrDefault(a => a.Plotter.AxisGrid.DrawVerticalTicks);
            if (first != null)
                first.Axis.ForceUpdate();
        }

        private void TimeMarkerCollections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Time marker collections need no add or remove callbacks, so only the submenu entries
            // are updated.
            RearrangeContextItems(_timeMarkerCollectionCommands, TimeMarkerCollections, e.NewItems, e.OldItems, null, null, ToggleTimeMarkerCollectionCommand_Executed);
        }

        /// <summary>
        /// Processes the add time marker.
        /// </summary>
        /// <param name="marker">The marker.</param>
        protected override void ProcessAddTimeMarker(TimeMarker marker)
        {
            // The line is kept in _timeLines so ProcessRemoveTimeMarker can later find it by its
            // marker.
            TimeMarkerLine line = new TimeMarkerLine(marker);
            _timeLines.Add(line);
            line.OnReportAttached(this);
        }

        /// <summary>
        /// Processes the remove time marker.
        /// </summary>
        /// <param name="marker">The marker.</param>
        protected override void ProcessRemoveTimeMarker(TimeMarker marker)
        {
            // Markers with no matching line are ignored; a found line is detached from the report
            // before it leaves the list.
            TimeMarkerLine tLine = _timeLines.FirstOrDefault(s => s.Marker == marker);
            if (tLine != null)
            {
                tLine.OnReportDetached(this);
                _timeLines.Remove(tLine);
            }
        }

        /// <summary>
        /// The commands list holds item commands first, newest at the top, then an optional null
        /// separator, then the two fixed entries added by InitializeCommands. New items are
        /// inserted, removed items are dropped, and gaps are refilled from the collection up to
        /// six. Finally the separator is added or removed so that it shows only while items are
        /// listed.
        /// </summary>
        private void RearrangeContextItems<T>(ObservableCollection<CommandViewModel> commands,
                                              IEnumerable<T> collection,
                                              System.Collections.IList newItems,
                                              System.Collections.IList oldItems,
                                              Action<T> ProcessAddItem,
                                              Action<T> ProcessRemoveItem,
                                              Action<object> ExecutedHandler)
        {
            // A null entry is the separator. separatorCount counts all non-item entries: the two
            // fixed ones plus the separator if present. max allows six items on top of them.
            bool hasSeparator = commands.Any(a => a == null);
            int separatorCount = hasSeparator ? 3 : 2;
            int max = separatorCount + 6;

            if (newItems != null)
            {
                foreach (T item in newItems)
                {
                    if (ProcessAddItem != null)
                    {
                        ProcessAddItem(item);
                    }

                    // The new command is tagged with its item so it can be found when that item is
                    // removed.
                    commands.Insert(0, new CommandViewModel(new RelayCommand(ExecutedHandler), string.Empty, item));

                    // Example with the separator present: six items, null, add and manage give 9,
                    // which equals max; inserting one more makes 10, and index 6 is then the
                    // oldest of the seven items, so that one is dropped.
                    if (commands.Count > max)
                    {
                        //  Remove the last instead
                        commands.RemoveAt(6);
                    }
                }
            }

            if (oldItems != null)
            {
                foreach (T item in oldItems)
                {
                    if (ProcessRemoveItem != null)
                    {
                        ProcessRemoveItem(item);
                    }

                    // The separator is skipped, and the tag is compared with the item as object
                    // references.
                    CommandViewModel cvm = commands.FirstOrDefault(s => s != null && s.Tag == (object)item);
                    if (cvm != null)
                        commands.Remove(cvm);
                }
            }

            //  Check to make sure we are not missing entries
            if (commands.Count < max && commands.Count - separatorCount < collection.Count())
            {
                //  Add the missing last
                int before = commands.Count - separatorCount;
                // Example: the collection has 8 items, the separator is present and 5 items are
                // shown, so the count is 8 < 9. before is 5, and Reverse().Skip(5).Take(1) yields
                // the sixth-last item, inserted at index 5 just above the separator. Reversing
                // matches the newest-first order produced by inserting at index 0.
                foreach (T collect in collection.Reverse().Skip(before).Take(6 - before))
                {
                    commands.Insert(commands.Count - separatorCount, new CommandViewModel(new RelayCommand(ExecutedHandler), string.Empty, collect));
                }
            }

            //  Add or Remove the separator if needed
            if (hasSeparator && commands.Count == 3)
            {
                // Only the separator and the two fixed entries remain, so the separator is no
                // longer needed.
                commands.Remove(null);
            }
            else if (!hasSeparator && commands.Count > 2)
            {
                // Items are now listed, so a separator goes just above the two fixed entries.
                commands.Insert(commands.Count - 2, null);
            }
        }

        private void ValueLines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // An added value line is attached to the report and watched for property changes; the
            // remove action undoes both steps.
            Action<ValueLine> ProcessAddValueLine = (line) => { line.OnReportAttached(this); line.PropertyChanged += line_PropertyChanged; };

            Action<ValueLine> ProcessRemoveValueLine = (line) => { line.OnReportDetached(this); line.PropertyChanged -= line_PropertyChanged; };

            RearrangeContextItems(_valueLineCommands, ValueLines, e.NewItems, e.OldItems, ProcessAddValueLine, ProcessRemoveValueLine, ToggleLineCommand_Executed);
        }

        private void line_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on a watched value line calls UpdateLastUser.
            UpdateLastUser();
        }

        private void Annotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove update the chart; other actions such as Reset or Replace leave
            // annotations as they are.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (GraphAnnotation annotation in e.NewItems)
                        AddAnnotation(annotation);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (GraphAnnotation annotation in e.OldItems)
                        RemoveAnnotation(annotation);
                    break;
            }

            // During initialization annotations are added without calling UpdateLastUser.
            if (!IsInitializing)
                UpdateLastUser();
        }

        #endregion Event handlers

        #region Methods and Functions

        /// <summary>
        /// Builds ten graph commands, each with its execute and can-execute pair, an icon and a
        /// localized header, and adds them to GraphCommands in this order. It then adds two submenu
        /// parents with empty execute actions, both gated by CanAccessLineOptions.
        /// </summary>
        private void InitializeCommands()
        {
            //  initialize sub items
            CommandViewModel addAnnotationToPointCommand = new CommandViewModel(
               new RelayCommand(AddAnnotationToPointCommand_Executed, AddAnnotationToPointCommand_CanExecute),
               string.Empty,
               Resources.Icon_AddAnnotation_Point);
            LocalizationHelpers.BindLocalizedStringToObject(addAnnotationToPointCommand, Resources.GraphStrings.AddAnnotationToPointCommand_Header, GraphAssemblyName);

            CommandViewModel addAnnotationToGraphCommand = new CommandViewModel(
              new RelayCommand(AddAnnotationToGraphCommand_Executed, AddAnnotationToGraphCommand_CanExecute),
              string.Empty,
              Resources.Icon_AddAnnotation_Point);
            LocalizationHelpers.BindLocalizedStringToObject(addAnnotationToGraphCommand, Resources.GraphStrings.AddAnnotationToGraphCommand_Header, GraphAssemblyName);

            CommandViewModel selectModeCommand = new CommandViewModel(
              new RelayCommand(SelectCommand_Executed, SelectCommand_CanExecute),
              string.Empty,
              Resources.Icon_HandSelect);
            LocalizationHelpers.BindLocalizedStringToObject(selectModeCommand, Resources.GraphStrings.SelectCommand_Header, GraphAssemblyName);

            CommandViewModel boxZoomCommand = new CommandViewModel(
               new RelayCommand(BoxZoomCommand_Executed, BoxZoomCommand_CanExecute),
               string.Empty,
               Resources.Icon_BoxSelect);
            LocalizationHelpers.BindLocalizedStringToObject(boxZoomCommand, Resources.GraphStrings.BoxZoomCommand_Header, GraphAssemblyName);

            CommandViewModel horZoomCommand = new CommandViewModel(
              new RelayCommand(HorZoomCommand_Executed, HorZoomCommand_CanExecute),
              string.Empty,
              Resources.Icon_HorizontalSelect);
            LocalizationHelpers.BindLocalizedStringToObject(horZoomCommand, Resources.GraphStrings.HorZoomCommand_Header, GraphAssemblyName);

            CommandViewModel vertZoomCommand = new CommandViewModel(
               new RelayCommand(VertZoomCommand_Executed, VertZoomCommand_CanExecute),
               string.Empty,
               Resources.Icon_VertSelect);
            LocalizationHelpers.BindLocalizedStringToObject(vertZoomCommand, Resources.GraphStrings.VertZoomCommand_Header, GraphAssemblyName);

            CommandViewModel zoomAllCommand = new CommandViewModel(
              new RelayCommand(ZoomAllCommand_Executed, ZoomAllCommand_CanExecute),
              string.Empty,
              Resources.Icon_Zoom);
            LocalizationHelpers.BindLocalizedStringToObject(zoomAllCommand, Resources.GraphStrings.ZoomAllCommand_Header, GraphAssemblyName);

            CommandViewModel setScaleCommand = new CommandViewModel(
              new RelayCommand(SetScaleCommand_Executed, SetScaleCommand_CanExecute),
              string.Empty,
              Resources.Icon_NetUtilities);
            LocalizationHelpers.BindLocalizedStringToObject(setScaleCommand, Resources.GraphStrings.SetScaleCommand_Header, GraphAssemblyName);

            CommandViewModel toggleLockVerticalCommand = new CommandViewModel(
               new RelayCommand(ToggleLockVerticalCommand_Executed, ToggleLockVerticalCommand_CanExecute),
               string.Empty,
               Resources.Icon_Lock);
            LocalizationHelpers.BindLocalizedStringToObject(toggleLockVerticalCommand, Resources.GraphStrings.ToggleLockVerticalCommand_Header, GraphAssemblyName);

            CommandViewModel horizontalAutoscrollCommand = new CommandViewModel(
              new RelayCommand(ToggleHorizontalAutoscrollCommand_Executed, ToggleHorizontalAutoscrollCommand_CanExecute),
              string.Empty,
              Resources.Icon_AutoScroll);
            LocalizationHelpers.BindLocalizedStringToObject(horizontalAutoscrollCommand, Resources.GraphStrings.ToggleHorizontalAutoscrollcommand_Header, GraphAssemblyName);

            //  add all graph commands
            GraphCommands.AddMany(addAnnotationToPointCommand,
                                  addAnnotationToGraphCommand,
                                  selectModeCommand,
                                  boxZoomCommand,
                                  horZoomCommand,
                                  vertZoomCommand,
                                  zoomAllCommand,
                                  setScaleCommand,
                                  toggleLockVerticalCommand,
                                  horizontalAutoscrollCommand);

            //  command to access value line options
            //  store command with child commands of manage and new
            CommandViewModel valueLinesCommand = new CommandViewModel(new RelayCommand(s =>
            {
            },
            CanAccessLineOptions), string.Empty);

            // The add and manage entries become the two fixed trailing entries that
            // RearrangeContextItems counts in separatorCount.
            CommandViewModel addValueLineCommand = new CommandViewModel(
                new RelayCommand(AddValueLineCommand_Executed), string.Empty);

            CommandViewModel manageValueLinesCommand = new CommandViewModel(
                new RelayCommand(ManageLinesCommand_Executed), string.Empty);

            LocalizationHelpers.BindLocalizedStringToObject(valueLinesCommand, Resources.GraphStrings.LineOptions_Header, GraphAssemblyName);
            LocalizationHelpers.BindLocalizedStringToObject(addValueLineCommand, Resources.GraphStrings.AddValueLine_Header, GraphAssemblyName);
            LocalizationHelpers.BindLocalizedStringToObject(manageValueLinesCommand, Resources.GraphStrings.ManageLines_Header, GraphAssemblyName);

            //  add child commands
            _valueLineCommands = valueLinesCommand.ChildCommands;
            // The order matters: add comes before manage, and item commands are later inserted
            // above both.
            _valueLineCommands.Add(addValueLineCommand);
            _valueLineCommands.Add(manageValueLinesCommand);

            //  add to commands
            GraphCommands.Add(valueLinesCommand);

            //  Command to access time marker collection options
            //  store command with child commands of manage and new
            CommandViewModel timeMarkersCommand = new CommandViewModel(new RelayCommand(s =>
            {
            },
            CanAccessLineOptions), string.Empty);

            CommandViewModel addTimeMarkerCollection = new CommandViewModel(
                new RelayCommand(AddTimeMarkerCollectionCommand_Executed), string.Empty);

            CommandViewModel manageTimeMarkerCollections = new CommandViewModel(
                new RelayCommand(ManageTimeMarkerCollectionsCommand_Executed), string.Empty);

            LocalizationHelpers.BindLocalizedStringToObject(timeMarkersCommand, Resources.GraphStrings.TimeMarkersOptions_Header, GraphAssemblyName);
            LocalizationHelpers.BindLocalizedStringToObject(addTimeMarkerCollection, Resources.GraphStrings.AddTimeMarkerCollectionCommand_Header, GraphAssemblyName);
            LocalizationHelpers.BindLocalizedStringToObject(manageTimeMarkerCollections, Resources.GraphStrings.ManageTimeMarkerCollections_Header, GraphAssemblyName);

            //  add child commands
            _timeMarkerCollectionCommands = timeMarkersCommand.ChildCommands;
            // Same layout as the value line submenu, so the same rearranging logic applies to time
            // marker collections.
            _timeMarkerCollectionCommands.Add(addTimeMarkerCollection);
            _timeMarkerCollectionCommands.Add(manageTimeMarkerCollections);

            //  add to commands
            GraphCommands.Add(timeMarkersCommand);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the MouseNavigation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void MouseNavigation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //  pass values of mousefunction
            if (e.PropertyName == "MouseFunction")
            {
                // The report copies the chart's mouse mode, and every LineGraph on the chart gets
                // the navigation cursor, so hovering a line shows the cursor of the current mode.
                MouseFunction = Chart.MouseNavigation.MouseFunction;

                foreach (LineGraph line in Chart.Children.OfType<LineGraph>())
                {
                    line.Cursor = Chart.MouseNavigation.Cursor;
                }
            }
        }

        /// <summary>
        /// Handles the Changed event of the _normaliser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GraphRangeChangedEventArgs"/> instance containing the event data.</param>
        private void _normaliser_Changed(object sender, GraphRangeChangedEventArgs e)
        {
            // Refreshes only when the changed unit is the selected graph's unit and at least one
            // axis displays that unit.
            if (SelectedGraph != null && SelectedGraph.View.Unit == e.Unit &&
                axes.Any(a => a.DisplayUnit == SelectedGraph.View.Unit))
            //  verify there is a selected graph
            //  verify there are any axes to update
            {
                UpdateSelectedGraph();
            }
        }

#pragma warning disable 1591
        /// <summary>
        /// Runs after deserialization. It updates ticks for each provider, re-adds the saved value
        /// lines and restores the main viewport and each axis viewport. It then calls FinalizeInit,
        /// clears Modified, re-locks if the report was locked, and clears _isInitializing last.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            foreach (DataGraphProvider prov in Providers)
            {
                UpdateTicks(prov);
            }

            foreach (ValueLine line in _tempLines)
            {
                ValueLines.Add(line);
            }

            _chart.Viewport.Visible = _tempViewportWindow;

            if (_tempPlotterViews != null)
            {
                // A working copy of axes whose head is removed after each applied rectangle, so
                // successive saved rectangles go to successive axes.
                List<AxisInfo> TempAxes = new List<AxisInfo>();

                TempAxes.AddMany(axes);

                foreach (Rect r in _tempPlotterViews)
                {
                    AxisInfo info = CollectionHelpers.ListFirstOrDefault(TempAxes);

                    if (info != null)
                    {
                        // The rectangle's left edge holds DateTime ticks.
                        Rect val = r;

                        // convert time zone adjust pre-v9 data
                        if (this.DeserializationVersion < 9 && this._graphTimeZoneOffset.HasValue)
                        {
                            // For data saved before version 9 with a stored offset, the left edge
                            // is read as local time under the old offset and converted to UTC.
                            // Width, Y and height are kept, so only the start of the range moves.
                            TimeSpan oldOffset = this._graphTimeZoneOffset.Value;
                            DateTime dt = new DateTime((long)val.Left);
                            dt = dt.ToActualLocalTime(oldOffset);
                            dt = dt.ToUniversalTime();
                            val = new Rect(dt.Ticks, val.Y, val.Width, val.Height);
                        }

                        info.Plotter.Visible = val;
                        TempAxes.RemoveAt(0);
                    }
                }
            }
            else
            {
                // No per-plotter views were saved, so every axis plotter is given the main
                // viewport's rectangle.
                foreach (DependentPlotter plotter in axes.Select(a => a.Plotter))
                    plotter.Viewport.Visible = _tempViewportWindow;
            }

            FinalizeInit();
            this.Modified = false; // yes, as it was just loaded up
            // Locking comes after Modified is cleared and FinalizeInit has run, so the restored
            // state is complete before the lock is applied.
            if (_tempWasLocked)
                Lock();

            _isInitializing = false;
        }
#pragma warning restore 1591

        private void AddAnnotation(GraphAnnotation annotation)
        {
            // Subscribes to the annotation's changes, wraps it in a view model bound to this
            // report and an Annotation control with a localized tooltip, adds the control to the
            // chart and keeps the view model in annotationVMs.
            annotation.PropertyChanged += annotation_PropertyChanged;
            GraphAnnotationViewModel AVM = new GraphAnnotationViewModel(this, annotation);
            Annotation anno = new Annotation(AVM);
            LocalizationHelpers.BindLocalizedStringToObject(anno, Resources.GraphStrings.ToolTip_Annotation, "MTControls");
            Chart.Children.Add(anno);
            annotationVMs.Add(AVM);
        }
        #endregion
    }
}
