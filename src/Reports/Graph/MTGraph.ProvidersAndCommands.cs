/*
 * Keeps the graph report's data providers, vertical axes, selection and time labels in step with
 * the views shown on the chart, and backs its toolbar commands. Added views become providers,
 * either re-attached from a deserialization list or newly built with a colour. AddProvider and
 * RemoveProvider then hook or unhook their events and axes, and refresh ticks on the remaining
 * providers. Provider property changes move, add or drop vertical axes, and selection changes flow
 * between SelectedGraph, _cursorGraph and the views' IsSelected flags. Most command CanExecute
 * checks refuse when the report is locked or the trial has expired.
 */
namespace LORRIRIA.Reports.Graph
{
    using VelleNix;
    using VelleNix.Units;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using Microsoft.Research.DynamicDataDisplay;
    using Microsoft.Research.DynamicDataDisplay.Charts;
    using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
    using Microsoft.Research.DynamicDataDisplay.DataSources;
    using Microsoft.Research.DynamicDataDisplay.Navigation;
    using LORRIRIA.Reports.DSViewStates;
    using LORRIRIA.Reports.Grid.Models;
    using LORRIRIA.Security;
    using System.Windows.Controls;
    using System.Printing;

    public partial class MTGraph : MTReport
    {
        /// <summary>
        /// An axis matches when its base unit equals the given base unit and its display unit
        /// either equals the given one or is of the same unit type. In that second case the axis
        /// base unit must share that type as well. A base-unit mismatch rejects the axis before the
        /// display unit is looked at.
        /// </summary>
        private bool MatchesUnits(AxisInfo info, Unit baseUnit, Unit displayUnit)
        {
            if (info.BaseUnit != baseUnit)
            {
                return false;
            }

            if (info.DisplayUnit.Equals(displayUnit))
            {
                return true;
            }
            else
            {
                // This lets a display unit that differs but belongs to the same unit family as
                // both axis units reuse the axis instead of forcing a new one.
                if (info.DisplayUnit.Type == displayUnit.Type && info.BaseUnit.Type == displayUnit.Type)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Switches the time axis labels between a one-line and a multi-line layout as the chart
        /// height changes, with hysteresis so the layout does not flap.
        /// </summary>
        private void RecalculateLabels()
        {
            HorizontalAxis haxis = (HorizontalAxis)_chart.MainHorizontalAxis;

            var timeDateTime = string.Empty;
            // The labels go to one line once the chart is shorter than four times the horizontal
            // axis height. For example, a 30-pixel axis switches them when the chart drops below
            // 120 pixels.
            if (_chart.ActualHeight < haxis.ActualHeight * 4)
            {
                if (!_smallHeight)
                {
                    _smallHeight = true;
                    // The threshold is taken from the axis height measured before the switch and
                    // kept. The chart must then grow past that stored height, not past four times
                    // the new one-line axis height, to switch back.
                    _hysteresisHeight = haxis.ActualHeight * 4;
                    timeDateTime = GetLabelFormat(false);
                    haxis.LabelProvider.CustomFormatter =
                        delegate (LabelTickInfo<double> labelTicksInfo)
                        {
                            // Tick values are UTC ticks, so they are turned back into local
                            // DateTime before formatting.
                            return new DateTime((long)labelTicksInfo.Tick, DateTimeKind.Utc).ToLocalTime().ToString(timeDateTime);
                        };
                    // Returning here skips the check below in the same pass, which would otherwise
                    // compare against the threshold just stored.
                    return;
                }
            }

            // Only a graph already in the one-line state can switch back; a tall chart that never
            // shrank keeps whatever formatter it already had.
            if (_chart.ActualHeight > _hysteresisHeight &&
                _smallHeight)
            {
                _smallHeight = false;
                timeDateTime = GetLabelFormat(true);
                haxis.LabelProvider.CustomFormatter =
                    delegate (LabelTickInfo<double> labelTicksInfo)
                    {
                        return new DateTime((long)labelTicksInfo.Tick, DateTimeKind.Utc).ToLocalTime().ToString(timeDateTime);
                    };
            }
        }

        /// <summary>
        /// Builds the date and time format string for the axis labels from a resource template. The
        /// template is filled with the time-base format, the short date format and a separator. The
        /// separator is a line break for tall charts and a space for short ones.
        /// </summary>
        private string GetLabelFormat(bool useNewlines)
        {
            var timeDateFormat = LORRIRIA.Properties.Resources.FormatTimeDate;
            if (LORRIRIA.Properties.Settings.Default.ShowTimeZone)
            {
                // The time zone part is appended to the template before string.Format runs, so it
                // is filled in the same call.
                timeDateFormat += LORRIRIA.Properties.Resources.FormatTimeZone;
            }

            // The time part of the format depends on the reading rates, in seconds, of all
            // datasets in the report.
            var timeStampFormat = MTReport.GetTimeBaseString(Children.Datasets.Select(a => a.ReadingRate.Seconds));

            return string.Format(timeDateFormat, timeStampFormat, Helpers.GetShortDateFormat(), useNewlines ? Environment.NewLine : " ");
        }

        /// <summary>
        /// Gets the plotter of the axis that matches the given units.
        /// </summary>
        /// <param name="baseUnit">The base unit.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>The matching plotter, or null if no axis matches.</returns>
        internal Plotter2D GetPlotterFromBaseUnit(Unit baseUnit, Unit displayUnit)
        {
            // Axes are tried in list order and the first one accepted by MatchesUnits wins, so two
            // axes able to match resolve to the earlier one.
            var axis = axes.FirstOrDefault(info => MatchesUnits(info, baseUnit, displayUnit));
            if (axis != null)
            {
                return axis.Plotter;
            }

            return null;
        }

        private void chart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Every size change re-runs the label check; the hysteresis in RecalculateLabels keeps
            // repeated calls from toggling the format.
            RecalculateLabels();
        }

        protected override void ViewStateAdded(IList<ViewStateBase> addedViews)
        {
            base.ViewStateAdded(addedViews);

            //draws ranges
            var range = _chart.Children.OfType<VerticalRange>().FirstOrDefault();
            // An existing time-slice range bound to an outdated date-range model is replaced by
            // one bound to the current model. When no range is on the chart, none is added here.
            if (range != null)
            {
                if (Children.DateRangeVM != range.DataContext)
                {
                    _chart.Children.Remove(range);
                    _chart.Children.Add(new VerticalRange(Children.DateRangeVM));
                }
            }

            // A null list still lets the range refresh above run, but no providers are created and
            // the time base is not updated.
            if (addedViews == null) return;
            foreach (var view in addedViews)
            {
                // Providers restored by deserialization are reused for their view instead of
                // building a new one. Each is removed from the temporary list once it is attached,
                // so it is attached only once.
                if (_tempDeserializationProviders.Select(a => a.View).Contains(view))
                {
                    var p = _tempDeserializationProviders.First(pr => pr.View == view);
                    p.ParentGraph = this;
                    AddProvider(p);
                    _tempDeserializationProviders.Remove(p);
                    continue;
                }

                Color color;
                if (view is DatasetViewState)
                {
                    // The colour comes from the first unit preference whose name occurs anywhere
                    // in the view name, in Preferences order. Views with no such preference, and
                    // all non-dataset views, are drawn in black.
                    var unitPreference = Preferences.Units.FirstOrDefault(a => view.Name.Contains(a.Name));
                    if (unitPreference == null)
                    {
                        color = Colors.Black;
                    }
                    else
                    {
                        color = unitPreference.Color.Color;
                    }
                }
                else
                {
                    color = Colors.Black;
                }

                var provider = new DataGraphProvider(this, view) {LineColor = color};
                AddProvider(provider);
            }

            // The time base is refreshed once after all views are handled, since new datasets can
            // change the reading rates behind the label format.
            UpdateTimeBase();
        }

        private void AddProvider(DataGraphProvider p)
        {
            // Event handlers are attached before the membership check, so a provider passed in
            // again is subscribed again.
            p.GraphSelectionChanged += source_GraphSelectionChanged;
            p.PropertyChanged += provider_PropertyChanged;

            if (!Providers.Contains(p))
            {
                Providers.Add(p);

                // Providers without a unit get no vertical axis of their own and are left out of
                // the tick refresh below.
                if (p.View.Unit != VelleNix.Units.None.Instance)
                {
                    AddVerticalAxis(p);

                    // Every provider with a unit is refreshed, not just the new one, because
                    // adding an axis can change the ticks of providers already on the chart.
                    foreach (var provider in Providers.Where(a => a.View.Unit != VelleNix.Units.None.Instance))
                    {
                        UpdateTicks(provider);
                        provider.Refresh();
                    }
                }
            }
        }

        private void RemoveProvider(DataGraphProvider p)
        {
            // Clearing the selection first keeps SelectedGraph from pointing at a provider that is
            // being detached.
            if (p == SelectedGraph)
            {
                SelectedGraph = null;
            }

            p.GraphSelectionChanged -= source_GraphSelectionChanged;
            p.PropertyChanged -= provider_PropertyChanged;
            p.Detach();

            Providers.Remove(p);

            // The axis removal is asked for while the provider is still on its axis's list, which
            // is how the axis is found; a shared axis then keeps its other providers.
            RemoveVerticalAxis(p, false);

            // The provider is also taken off its axis record, matched by plotter, so the record no
            // longer lists it after removal.
            var axisInfo = axes.FirstOrDefault(a => a.Plotter == p.Plotter);
            if (axisInfo != null)
            {
                axisInfo.Providers.Remove(p);
            }

            var viewState = p.View as DatasetViewState;
            if (viewState != null)
            {
                // Cooling flags belong to the dataset view and are dropped together with its
                // provider.
                viewState.CoolingFlags.Clear();
            }


            // Once the graph is disposed the remaining providers are not redrawn, which avoids
            // refreshing during teardown.
            if (!IsDisposed)
            {
                foreach (var provider in Providers.Where(a => a.View.Unit != VelleNix.Units.None.Instance))
                {
                    UpdateTicks(provider);
                    provider.Refresh();
                }
            }

        }

        protected override void ViewStateRemoved(IList<ViewStateBase> removedViews)
        {
            foreach (var view in removedViews)
            {
                // First expects a provider for every removed view and throws
                // InvalidOperationException when one is missing.
                var p = Providers.First(a => a.View == view);
                RemoveProvider(p);
            }

            // After removal the selection falls to the first remaining provider, or to null when
            // none remain.
            if (Providers.Count > 0)
            {
                SelectedGraph = Providers[0];
            }
            else
            {
                SelectedGraph = null;
            }

            // The time base is recalculated before the base class handles the removal, using the
            // datasets that are left.
            UpdateTimeBase();
            base.ViewStateRemoved(removedViews);
        }

        private void provider_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A view change can alter a math channel's unit or datasets, so its axis is looked
                // up again below.
                case "View":
                    if (SelectedGraph == sender)
                    {
                        UpdateSelectedGraph();
                    }

                    var senderProvider = sender as DataGraphProvider;
                    if (senderProvider != null)
                    {
                        var mathView = senderProvider.View as ViewStateMathChannel;
                        if (mathView != null)
                        {
                            // An axis whose display and base units both equal the math view's unit
                            // is reused by pointing the provider at its plotter.
                            var info = axes.FirstOrDefault(a => a.DisplayUnit == senderProvider.View.Unit && a.BaseUnit == senderProvider.View.Unit);
                            if (info != null)
                            {
                                senderProvider.Plotter = info.Plotter;
                            }
                            else
                            {
                                // With no such axis, a math channel that has datasets gets a new
                                // axis. An empty math channel may instead cause an axis with its
                                // display unit to be removed, when no provider on it still shows
                                // data.
                                if (mathView.Datasets.Count > 0)
                                {
                                    AddVerticalAxis(senderProvider);
                                }
                                else
                                {
                                    if (info == null)
                                    {
                                        info = axes.FirstOrDefault(a => a.DisplayUnit == senderProvider.View.Unit);
                                    }

                                    if (info != null)
                                    {
                                        // A provider counts as showing data when it is visible and
                                        // is either not a math channel or a math channel with at
                                        // least one dataset.
                                        if (!info.Providers.Any(a => a.Visible && (!(a.View is ViewStateMathChannel) || ((ViewStateMathChannel) a.View).Datasets.Count > 0)))
                                        {
                                            RemoveVerticalAxis(info, true);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Unlike AddProvider and RemoveProvider, this loop refreshes every provider,
                    // including those without a unit.
                    foreach (var provider in Providers)
                    {
                        UpdateTicks(provider);
                        provider.Refresh();
                    }
                    break;
                case "Modified":
                    // Only a change to a modified state records the last user; a change back to
                    // unmodified is ignored.
                    if ((sender as IReportModifications).Modified)
                    {
                        UpdateLastUser();
                    }
                    break;
                case "Visible":
                    DataGraphProvider changedProvider = sender as DataGraphProvider;
                    if (changedProvider != null)
                    {
                        // A provider that becomes visible gets its axis back, and if it is the
                        // selected graph its axis tick visibility is restored too.
                        if (changedProvider.Visible)
                        {
                            AddVerticalAxis(changedProvider);
                            if (SelectedGraph == changedProvider)
                            {
                                var axisInfo = axes.FirstOrDefault(a => a.Plotter == changedProvider.Plotter);
                                if (axisInfo != null) UpdateVerticalTicksVisible(axisInfo);
                            }
                        }
                        else if (!changedProvider.Visible
                                 && !Providers.Any(a => a.Plotter == changedProvider.Plotter && a != changedProvider))
                        {
                            // A hidden provider's axis is removed only when no other provider
                            // draws on the same plotter.
                            RemoveVerticalAxis(changedProvider, true);
                        }
                    }
                    break;
            }
        }

        protected override void OnViewPropertyChanged(ViewStateBase view, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsSelected")
            {
                if (view.IsSelected)
                {
                    // The cursor follows the provider of the newly selected view; it becomes null
                    // if no provider shows that view.
                    _cursorGraph = Providers.FirstOrDefault(a => a.View == view);
                    UpdateSelectedGraph();
                }
                else
                {
                    if (SelectedGraph == null) return;
                    //Falls back to the first provider whose view is still selected
                    if (view == SelectedGraph.View && !view.IsSelected)
                    {
                        SelectedGraph = Providers.FirstOrDefault(a => a.View.IsSelected);
                    }

                }
            }
            base.OnViewPropertyChanged(view, args);
        }

        private void source_GraphSelectionChanged(object sender, GraphSelectionChangedEventArgs e)
        {
            DataGraphProvider graph = sender as DataGraphProvider;
            // The selected point index follows the event, and is written only when it differs from
            // the current one.
            if (e.Index != SelectedIndex)
            {
                SelectedIndex = e.Index;
            }

            //switch selected time marker cursor
            if (graph != SelectedGraph)
            {
                Console.WriteLine(@"Index Changed from cursor time to selected plot");

                SelectedGraph = graph;

            }

            // Every other child view is deselected and the clicked graph's view is selected last,
            // so the click leaves exactly that view selected. The view kept selected in the loop
            // is the cursor graph's view.
            foreach (var item in Children.Where(val => val != _cursorGraph.View))
            {
                item.IsSelected = false; //unselect all pins on graph except for the current
            }
            graph.View.IsSelected = true;
        }

        /// <summary>
        /// Updates the cursor, the vertical axis and the line thickness for the selected graph.
        /// </summary>
        private void UpdateSelectedGraph()
        {
            SetCursor();
            SetVerticalAxis();

            // Line thickness is copied to the aggregator only when exactly one view is selected.
            // With several selected, the aggregator keeps its current thickness.
            if (Providers.Count(a => a.View.IsSelected) == 1)
            {
                if (SelectedGraph != null)
                {
                    DGVAggregator.LineThickness = SelectedGraph.LineThickness;
                }
            }
        }

        protected override void Lock()
        {
            base.Lock();
            // A locked report also freezes its time-slice ranges so they cannot be dragged; Unlock
            // reverses this after the base unlock.
            ToggleTimeslices(false);
        }

        protected override void Unlock()
        {
            base.Unlock();
            ToggleTimeslices(true);
        }

        private void ToggleTimeslices(bool enabled)
        {
            // Lock and Unlock can run before the chart exists, so a missing chart is skipped.
            if (_chart != null)
            {
                foreach (var range in _chart.Children.OfType<VerticalRange>())
                {
                    range.CanDrag = enabled;
                }
            }
        }

        ///<summary>
        /// Frees up all resources tied up by the graph.
        ///</summary>
        public override void Dispose()
        {
            if (Children?.UnitView != null) Children.UnitView.PropertyChanged -= UnitView_PropertyChanged;

            // Removing from a ToArray snapshot avoids changing the collection while it is being
            // enumerated.
            foreach (ValueLine valLine in ValueLines.ToArray())
            {
                ValueLines.Remove(valLine);
            }

            TimeMarkerCollections.CollectionChanged -= TimeMarkerCollections_CollectionChanged;

            // The aggregator is disposed before the base class, and a missing aggregator is
            // tolerated.
            _aggregator?.Dispose();

            base.Dispose();
        }


        #region -- Commands --

        /// <summary>
        /// The mouse mode and zoom commands share one rule: they are disabled while the report is
        /// locked or the trial has expired.
        /// </summary>
        private bool SelectCommand_CanExecute(object sender)
        {
            return !(IsLocked || Secure.IsTrialExpired);
        }

        private void SelectCommand_Executed(object sender)
        {
            MouseFunction = eMouseFunction.None;
        }

        private bool BoxZoomCommand_CanExecute(object sender)
        {
            return !(IsLocked || Secure.IsTrialExpired);
        }

        private void BoxZoomCommand_Executed(object sender)
        {
            MouseFunction = eMouseFunction.ZoomBox;
        }

        private bool HorZoomCommand_CanExecute(object sender)
        {
            return !(IsLocked || Secure.IsTrialExpired);
        }

        private void HorZoomCommand_Executed(object sender)
        {
            MouseFunction = eMouseFunction.HorZoom;
        }

        private bool VertZoomCommand_CanExecute(object sender)
        {
            return !(IsLocked || Secure.IsTrialExpired);
        }

        private void VertZoomCommand_Executed(object sender)
        {
            MouseFunction = eMouseFunction.VertZoom;
        }

        private bool ZoomAllCommand_CanExecute(object sender)
        {
            return !(IsLocked || Secure.IsTrialExpired);
        }

        private void ZoomAllCommand_Executed(object sender)
        {
            ZoomAll();
        }

        private bool AddAnnotationToPointCommand_CanExecute(object sender)
        {
            if (IsLocked || IsReadOnly || Secure.IsTrialExpired || Children == null)
            {
                return false;
            }

            // Exactly one item must be selected, with a point selected on it, and that point must
            // not already carry an annotation. SelectedIndex of -1 means no point.
            return Children.SelectedItems != null && Children.SelectedItems.Length == 1 &&
                   Children.SelectedItem.SelectedIndex > -1 && !Children.SelectedItem.Annotations.ContainsKey(Children.SelectedItem.SelectedIndex);
        }

        private void AddAnnotationToPointCommand_Executed(object sender)
        {
            var children = Children;
            // An empty report has no selected item to annotate, so the command does nothing.
            if (children.Count < 1)
            {
                return;
            }

            // The key check is repeated here so that running the command without a prior
            // CanExecute still adds no second annotation for the same point.
            if (!children.SelectedItem.Annotations.ContainsKey(children.SelectedItem.SelectedIndex))
            {
                children.SelectedItem.Annotations.Add(children.SelectedItem.SelectedIndex, new VSAnnotation(children.SelectedItem.SelectedIndex));
            }
        }

        private bool AddAnnotationToGraphCommand_CanExecute(object sender)
        {
            return !(IsLocked || IsReadOnly || Secure.IsTrialExpired);
        }

        private void AddAnnotationToGraphCommand_Executed(object sender)
        {
            GraphAnnotation annotation = new GraphAnnotation();

            // get mouse position relative to chart location
            MouseDevice mouse = Mouse.PrimaryDevice;
            Point point = mouse.GetPosition(Chart.CentralGrid);

            // convert mouse position to graph value
            annotation.Position = Chart.Transform.ScreenToViewport(point);
            // The annotation is stored in viewport coordinates rather than screen pixels.
            Annotations.Add(annotation);
        }

        private bool SetScaleCommand_CanExecute(object sender)
        {
            if (IsLocked || IsReadOnly || Secure.IsTrialExpired || Children == null)
            {
                return false;
            }

            // Scaling needs at least one view and is refused only when the vertical axis is locked
            // and horizontal autoscrolling is on together. Either one alone still allows it.
            return Children.Count > 0 && (!IsVerticalLocked || !IsHorizontalAutoscrolling);
        }

        private void SetScaleCommand_Executed(object sender)
        {
            // The scale dialog is modal and owned by the main window, so this call blocks until it
            // is closed.
            Window window = new GraphScaleDialog(this) { Owner = Application.Current.MainWindow };
            window.ShowDialog();
        }

        private bool ToggleLockVerticalCommand_CanExecute(object sender)
        {
            if (IsLocked || IsReadOnly || Secure.IsTrialExpired)
            {
                return false;
            }
            return true;
        }

        private void ToggleLockVerticalCommand_Executed(object sender)
        {
            if (IsVerticalLocked)
            {
                UnlockVerticalAxis();
            }
            else
            {
                LockVerticalAxis();
            }
        }

        private bool ToggleHorizontalAutoscrollCommand_CanExecute(object sender)
        {
            // The realtime datasets are copied to a list on each query so the check works on one
            // snapshot.
            List<RealtimeDataset> realTimeDatasets = RealtimeAlarming.RealtimeDatasets.ToList();
            if (!IsLocked)
            {
                if (!IsReadOnly)
                {
                    // Autoscroll is offered only when some dataset view matches a realtime dataset
                    // by serial number and channel name, and that dataset's alarm state is not
                    // NoStatus. Lock, read-only and trial checks come first.
                    if (Providers.Any(a => (a.View is DatasetViewState) && realTimeDatasets.Any(b => ((DatasetViewState)a.View).Dataset.SerialNumber.SerialNumber == b.Dataset.SerialNumber.SerialNumber &&
                           b.AlarmInfo.State != AlarmStatus.NoStatus && ((DatasetViewState)a.View).Dataset.Channels[((DatasetViewState)a.View).ChannelIndex].Name == b.Dataset.Channels[b.Channel].Name)))
                    {
                        return !Secure.IsTrialExpired;
                    }
                }
            }
            return false;
        }

        private void ToggleHorizontalAutoscrollCommand_Executed(object sender)
        {
            // The command flips the current autoscroll state in either direction.
            if (IsHorizontalAutoscrolling)
            {
                DisableHorizontalAutoscrolling();
            }
            else
            {
                EnableHorizontalAutoscrolling();
            }
        }

        #endregion
    }
}
