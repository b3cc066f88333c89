namespace LORRIRIA.Reports.Graph
{
	using ActiproSoftware.Windows.Controls.Docking;

	using VelleNix;
	using VelleNix.Units;
	using Microsoft.Research.DynamicDataDisplay;
	using Microsoft.Research.DynamicDataDisplay.Charts;
	using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
	using Microsoft.Research.DynamicDataDisplay.Navigation;
	using Microsoft.Research.DynamicDataDisplay.ViewportConstraints;
	using MTControls;
	using MTCommon;
	using LORRIRIA.Reports.DSViewStates;
	using LORRIRIA.Security;
	using PsychroLib;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Media;

	public partial class MTGraph : MTReport
	{
		#region Axes Methods

		private void UpdateVerticalTicksVisible(AxisInfo axis)
		{
			// hide the vertical ticks for all plotters
			foreach (ChartPlotter plotter in axes.Select(a => a.Plotter))
			{
				plotter.AxisGrid.DrawVerticalTicks = false;
			}

			// show this plotter's ticks
			axis.Plotter.AxisGrid.DrawVerticalTicks = true;
		}

		private void AutoscaleAllAxes()
		{
			foreach (Unit baseUnit in axes.Select(a => a.BaseUnit))
			{
				AutoscaleAxisOfType(baseUnit.Type);
			}
		}

		internal void UpdateTicks(DataGraphProvider provider)
		{
			// Only the first axis listing the provider is updated; none means no change.
			AxisInfo axis = axes.FirstOrDefault(a => a.Providers.Contains(provider));

			if (axis == null)
				return;

			// Tick settings come from the Normaliser entry of the display unit's base, and only
			// when the Normaliser holds that unit.
			if (Normaliser.ContainsUnit(axis.DisplayUnit))
			{
				axis.TicksProvider.MinStep = this.Normaliser[axis.DisplayUnit.Base].Resolution;
				axis.TicksProvider.Gain = this.Normaliser[axis.DisplayUnit.Base].Gain;
				axis.TicksProvider.Offset = this.Normaliser[axis.DisplayUnit.Base].Offset;
			}
		}

		private void AddVerticalAxis(DataGraphProvider graph)
		{
			// Axes alternate sides: each new axis goes opposite the last placed one, so after a
			// Right axis the next is Left.
			AxisPlacement newPlacement = lastPlacement == AxisPlacement.Right ? AxisPlacement.Left : AxisPlacement.Right;
			AxisInfo info = axes.FirstOrDefault(a => a.Providers.Contains(graph)) ?? axes.FirstOrDefault(a => MatchesUnits(a, graph.View.ViewBaseUnit, graph.View.Unit));

			// Didn't find a currently visible axis using this graph, might be because we switched back
			// from the options view, so we should make some axes which are visible, to be visible
			var oldVisibleAxis = axes.FirstOrDefault(a => a.Providers.Contains(graph));
			// The graph is detached from the first axis that lists it. When that is the visible
			// axis found above, the block below always re-attaches it and reapplies unit and
			// ticks.
			if (oldVisibleAxis != null)
				oldVisibleAxis.Providers.Remove(graph);

			if (info != null)
			{
				// We already added the axis at some point. At this point it's probably toggled to
				// be hidden. We just need to check that it's in the same position.
				if (graph.Visible && info.Plotter.Visibility != Visibility.Visible)
				{
					// A re-shown axis is moved to the side opposite the last placement, not kept
					// where it was.
					info.Axis.Placement = newPlacement;
					info.Title.Placement = newPlacement;
					info.Navigation.Placement = newPlacement;

					info.Plotter.MainVerticalAxisVisibility = Visibility.Visible;
					info.Title.Visibility = Visibility.Visible;
					info.Axis.Visibility = Visibility.Visible;
					info.Plotter.Visibility = Visibility.Visible;
					lastPlacement = newPlacement;
				}

				// We have this graph's axis already, no need to redo stuff
				if (!info.Providers.Contains(graph))
				{
					// Set graph to reference the specific unit plotter of type "Month", "Rain" etc
					graph.Plotter = info.Plotter;

					// Set graph's view unit to be the same unit this plotter uses
					Unit unit = info.DisplayUnit;
					DatasetViewState dsv = graph.View as DatasetViewState;
					// Dataset views get their own RateUnit from Clone; other views share the
					// axis's DisplayUnit instance.
					if (unit is RateUnit && dsv != null)
					{
						graph.View.Unit = ((RateUnit)unit).Clone();
					}
					else
					{
						graph.View.Unit = info.DisplayUnit;
					}

					// Here we need to update tick spacing
					graph.UpdateGainOffset();
					UpdateTicks(graph);

					// Set the plotter to check for the graph
					info.Providers.Add(graph);
				}

				info.Plotter.UpdateLayout();
				info.Axis.ForceUpdate();

				return;
			}

			// We need to create a new axis, because none exists already
			foreach (DataGraphProvider gp in Providers.Where(p => p != graph && p.View != null && p.View.Unit != null && p.View.Unit.Type == graph.View.Unit.Type))
			{
				UpdateTicks(gp);
			}

			var axis = new NumericAxis();
			axis.Background = Brushes.Transparent;
			var ticksProvider = new MTNumericTicksProvider();
			var title = new VerticalAxisTitle() { Background = Brushes.Transparent };
			var navigation = new AxisNavigation() { };

			// Set the ticks provider
			axis.LabelProvider.SetCustomFormatter(tick => GetAxisValueMappingString(ticksProvider, tick.Tick));

			axis.Foreground = graph.LineBrush;
			axis.AxisControl.TicksProvider = ticksProvider;

			// Here we need to update tick spacing
			graph.UpdateGainOffset();
			if (graph.View != null && Normaliser.ContainsUnit(graph.View.Unit))
			{
				ticksProvider.MinStep = this.Normaliser[graph.View.Unit.Base].Resolution;
				ticksProvider.Gain = this.Normaliser[graph.View.Unit.Base].Gain;
				ticksProvider.Offset = this.Normaliser[graph.View.Unit.Base].Offset;
			}

			title.Foreground = axis.Foreground;

			// Make the plotter
			DependentPlotter newAxisPlotter;
			// Saved (placement, index) pairs are used front-first, only for visible graphs. Hidden
			// graphs take the standard side and leave lastPlacement unchanged.
			if (tempPlaces != null && tempPlaces.Count > 0 && graph.Visible)
			{
				// Add the axes with positions given
				lastPlacement = tempPlaces[0].Item1;
				newAxisPlotter = AddAxisToPlotter(axis, title, navigation, lastPlacement);
				int panelIndex = tempPlaces[0].Item2;
				tempPlaces.RemoveAt(0);
				if (lastPlacement == AxisPlacement.Left)
				{
					// PositionAxis puts its second element before its first. Left gives title then
					// axis; right (arguments swapped) gives axis then title, so the title sits
					// outermost on both sides.
					this.PositionAxis(axis, title, newAxisPlotter.LeftPanel, panelIndex, leftNums);
				}
				else
				{
					this.PositionAxis(title, axis, newAxisPlotter.RightPanel, panelIndex, rightNums);
				}
			}
			else
			{
				// Add the axes in standard locations
				newAxisPlotter = AddAxisToPlotter(axis, title, navigation, newPlacement);
				if (graph.Visible)
				{
					lastPlacement = newPlacement;
				}
			}

			// This should give us some constraints to try to help fix the left panel resizing problem
			newAxisPlotter.Viewport.Constraints.Add(new MaxSizeRestrictionMT());
			newAxisPlotter.Viewport.Constraints.Add(new MinimalSizeXRestriction());

			ViewStateMathChannel mathChannel = graph.View as ViewStateMathChannel;
			// Plotter, axis, title and main axis share one visibility. A math channel with no
			// datasets stays collapsed even when its graph is visible.
			newAxisPlotter.Visibility = (axis.Visibility = (title.Visibility = (newAxisPlotter.MainVerticalAxisVisibility = graph.Visible && (mathChannel == null || mathChannel.Datasets.Count > 0) ? Visibility.Visible : Visibility.Collapsed)));

			graph.Plotter = newAxisPlotter;
			// New plotters start without vertical ticks; only one plotter draws them at a time.
			newAxisPlotter.AxisGrid.DrawVerticalTicks = false;

			// make new axisInfo
			info = new AxisInfo(graph.View.ViewBaseUnit, graph.View.Unit, newAxisPlotter, axis, title, navigation);
			info.Providers.Add(graph);

			// Hack to get proper ordering when adding new axis
			graph.View.IsSelected = true;
			graph.View.IsSelected = false;

			TextBlock titleText = new TextBlock();

			titleText.DataContext = info;
			titleText.TextAlignment = TextAlignment.Center;
			titleText.SetBinding(TextBlock.TextProperty, new CultureAwareBinding("BaseViewState.Label"));
			title.Content = titleText;
			title.Refresh();

			// add to axes, in proper ordering based off of display ordering
			int newIndex = Providers.IndexOf(graph);
			if (newIndex >= axes.Count)
			{
				this.axes.Add(info);
			}
			else if (newIndex >= 0)
			{
				this.axes.Insert(newIndex, info);
			}

			// hack to get styles to work properly
			axis.IsDefaultAxis = true;

			Binding bind = new CultureAwareBinding("BaseViewState.ContextMenu") { Source = this };
			axis.SetBinding(DefaultContextMenu.PlotterContextMenuProperty, bind);
			title.SetBinding(DefaultContextMenu.PlotterContextMenuProperty, bind);
			axis.PreviewMouseRightButtonUp += axis_PreviewMouseRightButtonUp;
			title.PreviewMouseRightButtonUp += newTitle_PreviewMouseRightButtonUp;
			navigation.PreviewMouseRightButtonUp += nav_PreviewMouseRightButtonUp;

			// Auto size
			if (Chart.Viewport.IsFittedToView)
			{
				// When not fitted, the new plotter copies the visible area of the first dependent
				// plotter so it matches the current zoom.
				newAxisPlotter.FitToView();
			}
			else
			{
				DependentPlotter firstPlotter = this.Chart.Children.OfType<DependentPlotter>().FirstOrDefault();
				if (firstPlotter != null && firstPlotter != newAxisPlotter)
				{
					newAxisPlotter.Visible = firstPlotter.Visible;
				}
			}
		}

		private DependentPlotter AddAxisToPlotter(NumericAxis axis, VerticalAxisTitle title, AxisNavigation nav, AxisPlacement placement)
		{
			var newAxisPlotter = new DependentPlotter() { ConjunctionMode = ViewportConjunctionMode.AutoscaleOnly };
			_chart.Children.Add(newAxisPlotter);
			axis.Placement = placement;
			title.Placement = placement;
			nav.Placement = placement;

			IListExtensions.AddMany(newAxisPlotter.Children, new IPlotterElement[] { axis, title, nav, newAxisPlotter.AxisGrid });

			if (placement == AxisPlacement.Left)
			{
				// Sneaky hack to get the axis to move to left side
				axis.Placement = AxisPlacement.Right;
				axis.Placement = AxisPlacement.Left;
				title.Placement = AxisPlacement.Right;
				title.Placement = AxisPlacement.Left;
				nav.Placement = AxisPlacement.Right;
				nav.Placement = AxisPlacement.Left;
			}

			return newAxisPlotter;
		}

		private void PositionAxis(UIElement firstElement, UIElement secondElement, Panel panel, int index, List<int> previousIndices)
		{
			int count = panel.Children.Count;
			int lastIndex = -1;
			bool found = false;

			// The pair is removed first so the inserts below cannot duplicate it.
			panel.Children.Remove(firstElement);
			panel.Children.Remove(secondElement);

			// previousIndices is sorted. The pair goes before the first larger saved index. With
			// {0,3} and index 2, lastIndex is 0 and both go in at position 2.
			foreach (int i in previousIndices)
			{
				if (index < i)
				{
					if (lastIndex < 0)
					{
						panel.Children.Insert(0, firstElement);
						panel.Children.Insert(0, secondElement);
					}
					else
					{
						panel.Children.Insert(lastIndex + 2, firstElement);
						panel.Children.Insert(lastIndex + 2, secondElement);
					}

					found = true;
					break;
				}

				lastIndex = i;
			}

			if (!found)
			{
				if (lastIndex < 0)
				{
					panel.Children.Insert(0, firstElement);
					panel.Children.Insert(0, secondElement);
				}
				else
				{
					// No larger saved index: the pair is appended, secondElement just before
					// firstElement.
					panel.Children.Insert(panel.Children.Count, firstElement);
					panel.Children.Insert(panel.Children.Count - 1, secondElement);
				}
			}

			// The index is recorded and re-sorted so later calls see the order.
			previousIndices.Add(index);
			previousIndices.Sort();
		}

		private void newTitle_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Only do stuff when right-clicking over a vertical axis
			AxisInfo axis = this.axes.FirstOrDefault(a => a.Title == sender);
			if (axis != null)
			{
				this.SetContextMenu(axis);
				e.Handled = true;
			}
		}

		private void axis_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Only do stuff when right-clicking over a vertical axis
			AxisInfo axis = this.axes.FirstOrDefault(a => a.Axis == sender);
			if (axis != null)
			{
				this.SetContextMenu(axis);
				e.Handled = true;
			}
		}

		private void nav_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Only the left panel is hit-tested, so elements in the right panel are never matched
			// here.
			HitTestResult result = VisualTreeHelper.HitTest(_chart.LeftPanel, e.GetPosition(_chart.LeftPanel));
			DependencyObject element = result != null ? result.VisualHit : null;
			AxisInfo info = null;
			while (element != null)
			{
				if (element is VerticalAxisTitle)
				{
					info = this.axes.FirstOrDefault(a => a.Title == element);
					break;
				}
				else if (element is NumericAxis)
				{
					info = this.axes.FirstOrDefault(a => a.Axis == element);
					break;
				}

				element = Helpers.GetParentObject(element);
			}

			// Only do stuff when right-clicking over a vertical axis
			if (info != null)
			{
				this.SetContextMenu(info);
				e.Handled = true;
			}
		}

		private void SetContextMenu(AxisInfo info)
		{
			// No unit menu while locked, read-only or after the trial expires.
			if (IsLocked || IsReadOnly || Secure.IsTrialExpired)
			{
				return;
			}

			// Deselect all open DSVS boxes
			foreach (var child in Children.ToArray())
			{
				child.IsSelected = false;
			}

			// Select all associated DSVS boxes
			foreach (var dataset in info.Providers.ToArray())
			{
				dataset.View.IsSelected = true;
			}

			info.Axis.ContextMenu = new ContextMenu() { ItemsSource = Children.UnitView.PotentialUnitCommands };
			info.Axis.ContextMenu.ItemContainerStyle = (Style)Application.Current.Resources["MTWPFMenuItem"];

			// Set the context menu
			info.Axis.ContextMenu.IsOpen = true;
		}

		private void RemoveVerticalAxis(DataGraphProvider graph, bool isHiding)
		{
			// Don't need to remove more that once
			var mathChannel = graph.View as ViewStateMathChannel;
			// Skip removal while another graph shares this value type, unless this graph is a math
			// channel changing its unit.
			if (Providers.Any(p => p != graph && p.View.ValueType == graph.View.ValueType && (mathChannel == null || !mathChannel.IsUnitChanging)))
			{
				return;
			}

			// Find the legend holding this axis
			AxisInfo info = this.axes.FirstOrDefault(a => a.Providers.Contains(graph));

			// remove vertical axis
			this.RemoveVerticalAxis(info, isHiding);
		}

		private void RemoveVerticalAxis(AxisInfo info, bool isHiding)
		{
			// Update placement to that desired place
			if (info != null)
			{
				// Set opposite the removed side so the next new axis takes the freed side.
				// Removing a Right axis makes lastPlacement Left, so the next goes Right.
				lastPlacement = info.Axis.Placement == AxisPlacement.Right ? AxisPlacement.Left : AxisPlacement.Right;

				if (isHiding)
				{
					info.Plotter.AxisGrid.DrawVerticalTicks = false;
					// Hiding keeps the plotter in axes and the chart for reuse; removing clears it
					// and drops it from both.
					info.Plotter.Visibility = Visibility.Hidden;
					info.Plotter.MainVerticalAxisVisibility = Visibility.Collapsed;
					info.Title.Visibility = Visibility.Collapsed;
					info.Axis.Visibility = Visibility.Collapsed;
				}
				else
				{
					info.Plotter.Children.Clear();
					_chart.Children.Remove(info.Plotter);
					this.axes.Remove(info);
				}
			}

			// Update last used axis
			AxisInfo lastVisible = axes.FirstOrDefault(a => a.Plotter.Visibility == Visibility.Visible);
			if (lastVisible != null)
			{
				lastVisible.Plotter.AxisGrid.UpdateLayout();
				lastVisible.Plotter.AxisGrid.DrawVerticalTicks = true;
				lastVisible.Axis.IsDefaultAxis = false;
				lastVisible.Axis.IsDefaultAxis = true;
			}
		}

		private string GetAxisValueMappingString(MTNumericTicksProvider ticks, double value)
		{
			// Each vertical axis is labelled in its own unit, through the gain and offset of its
			// own ticks.
			return string.Format("{0:F2}", new GraphDatasetNormaliser.GainOffset(ticks.Gain, ticks.Offset).Denormalise(value));
		}

		private string GetCursorValueMappingString(double value)
		{
			if (SelectedGraph == null)
			{
				return string.Empty;
			}

			return string.Format(SelectedGraph.View.ValueStringFormat, SelectedGraph.Denormalise(value));
		}

		private void UpdateTimeBase()
		{
			// Update time base
			string timeBaseString;
			string timeDateString = "{0} | {1}";
			if (Properties.Settings.Default.ShowTimeZone)
			{
				timeDateString += " ('" + TimeZone.CurrentTimeZone.StandardName + "')";
			}
			// The interval text is built from the reading rates of all datasets.
			timeBaseString = MTReport.GetTimeBaseString(Children.Datasets.Select(a => a.ReadingRate.Seconds));
			// Every horizontal label shows its tick's local time in this format, for example
			// "<time> | <date> (<zone>)".
			string labelFormat = string.Format(timeDateString, timeBaseString, Helpers.GetShortDateFormat());
			((HorizontalAxis)(_chart.MainHorizontalAxis)).LabelProvider.CustomFormatter = (a =>
			{
				return new DateTime((long)a.Tick, DateTimeKind.Utc).ToLocalTime().ToString(labelFormat);
			});
			_chart.MouseCursor.XTextMapping = (a => MTReport.GetTimeString(new DateTime((long)a, DateTimeKind.Utc).ToLocalTime(), timeBaseString, null));
		}

		internal void ForceUpdateTimeLabels()
		{
			UpdateTimeBase();
			var horizontalAxis = (HorizontalAxis)this._chart.MainHorizontalAxis;
			// Toggling placement forces the axis to rebuild its labels with the new formatter.
			horizontalAxis.Placement = AxisPlacement.Top;
			horizontalAxis.Placement = AxisPlacement.Bottom;
		}

		private void SetCursor()
		{
			if (SelectedGraph == null)
			{
				// Without a selected graph the cursor shows raw values with three decimals.
				_cursor.CustomYFormat = "F3";
				_cursor.YTextMapping = null;
			}
			else
			{
				_cursor.CustomYFormat = "p" + SelectedGraph.View.Unit.Label;
				_cursor.YTextMapping = GetCursorValueMappingString;
			}
		}

		#endregion Axes Methods
	}
}
