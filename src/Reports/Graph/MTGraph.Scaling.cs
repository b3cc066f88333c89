using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using VelleNix;
using VelleNix.Units;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.ViewportConstraints;

namespace LORRIRIA.Reports.Graph
{
    public partial class MTGraph : MTReport
    {
        /// <summary>
        /// Removes the annotation from the graph and its corresponding view model from <see cref="annotationVMs"/>.
        /// </summary>
        /// <param name="annotation">The model corresponding to the annotation that is to be removed.</param>
        private void RemoveAnnotation(GraphAnnotation annotation)
        {
            // The handler is detached before the lookup, so the model stops updating the last user
            // even when no view model matches it.
            annotation.PropertyChanged -= new PropertyChangedEventHandler(annotation_PropertyChanged);

            var model = annotationVMs.FirstOrDefault(v => v.Annotation == annotation);
            if (model == null) return;
            annotationVMs.Remove(model);

            // The view element is found through its DataContext, which is the view model, not the
            // annotation model.
            var viewChild = Chart.Children.OfType<Annotation>().FirstOrDefault(a => (a).DataContext == model);
                
            Chart.Children.Remove(viewChild);
        }

        /// <summary>
        /// Any property change on an annotation counts as a user edit.
        /// </summary>
        private void annotation_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            UpdateLastUser();
        }
        
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
            base.GetObjectData(info, ctxt);

            // The X values of the rect are UTC ticks, the same scale that ChangeHorizontalScale
            // writes.
            var rect = _chart.Viewport.Visible.ToRect();

            // Convert the X boundary (time) to Local Time
            var min = new DateTime((long)rect.Left).ToLocalTime();
            DebugOut.WriteLine(StringLookup.A(1974683830), string.Format(StringLookup.A(1974609635)));

            info.AddValue(StringLookup.A(1974610758), ColorHelper.ToRgba32((BackgroundBrush as System.Windows.Media.SolidColorBrush).Color));
            info.AddValue(StringLookup.A(1974610768), Providers.ToList());
            info.AddValue(StringLookup.A(1974610720), rect);

            // Serialize the axes
            info.AddValue(StringLookup.A(1974610751), axes.Select(a => a.Plotter.Visible.ToRect()).ToList());
            // The local offset at the left edge is stored next to the rect so the UTC ticks can be
            // related back to local time.
            info.AddValue(StringLookup.A(1974610715), new DateTimeOffset(min).Offset);

            #region Serialize the Axes Placements

            // The list is reused, so it is cleared to hold only the current axes.
            if (tempPlaces == null)
                tempPlaces = new List<Tuple<AxisPlacement, int>>(); 
            else
                tempPlaces.Clear();

            // Create an ordered set tuples that contain the Axis Placement and the index of the axis in its 
            // respective panel (Left or Right).
            foreach (var a in axes) {
                // Using Indexes / 2 due to after I insert a NumericAxis into its panel I insert a TickPanel following it. In rare cases
                // I may insert more than one tick panels following a NumericAxis, however, for now this is valid.
                if(a.Axis.Placement == AxisPlacement.Left)
                    tempPlaces.Add(new Tuple<AxisPlacement,int>(a.Axis.Placement, (_chart.LeftPanel.Children.IndexOf(a.Title) / 2)));
                else
                    tempPlaces.Add(new Tuple<AxisPlacement, int>(a.Axis.Placement, (_chart.RightPanel.Children.IndexOf(a.Axis) / 2)));
            }

            // The entries are in the same order as the list of axis rects written above, so the
            // two lists pair up by position.
            info.AddValue(StringLookup.A(1974610700), tempPlaces);

            #endregion

            info.AddValue(StringLookup.A(1974725171), Annotations.ToArray());

            // This key is written only when value lines exist, so a reader must treat it as
            // optional.
            if (ValueLines.Count > 0)
                info.AddValue(StringLookup.A(1974616833), ValueLines.ToArray());
        }
        public void ZoomAll() { _chart.FitToView(); }
        /// <summary>
        /// Zooms to the box encapsulated by the specified graph.
        /// </summary>
        public void ZoomToGraph(DataGraphProvider graph) { _chart.Viewport.Visible = graph.ZoomBox; }
        /// <summary>
        /// Changes the horizontal scale of the graph to fit the specified times.
        /// </summary>
        /// <param name="min">The left boundary of the graph.</param>
        /// <param name="max">The right boundary of the graph.</param>
        public void ChangeHorizontalScale(DateTime min, DateTime max) {
            // Both ends are turned into UTC ticks. For example, 10:00 to 12:00 local gives a width
            // of 2 hours, which is 72,000,000,000 ticks.
            var start = min.ToUniversalTime().Ticks;
            var width = (max.ToUniversalTime() - new DateTime(start)).Ticks;
            // Only X is set, so each axis keeps its own vertical range.
            foreach (var axis in axes.Select(a => a.Plotter)) {
                DataRect rect = axis.Visible;
                rect.XMin = start;
                rect.Width = width;
                axis.Visible = rect;
            }
        }
        /// <summary>
        /// Changes the vertical (Y) view of the graph so that all graph viewports linked to the axis of the given baseUnitType are now displayed
        /// to use the given unit, and all axes of the given baseUnitType are rescaled to reflect the min and max values of the given axis.
        /// </summary>
        /// <param name="baseUnitType">The type of the unit (Pressure, Flow, etc).</param>
        /// <param name="newUnit">The new unit for the axis.</param>
        /// <param name="min">The new minimum value of the axis.</param>
        /// <param name="max">The new maximum value of the axis.</param>
        public void ChangeVerticalScale(UnitType baseUnitType, Unit newUnit, double min, double max) {
            // Every provider of this base type gets the new unit, whichever axis it is on.
            foreach (var graph in Providers.Where(g => g.View.Unit.BaseUnitType == baseUnitType))
                graph.View.Unit = newUnit;
            // Update this chart's axis
            if (Normaliser.ContainsUnit(newUnit)) {
                // Min and max are given in newUnit. Normalise maps them onto the viewport's scale;
                // for example, 0.2 and 1.0 give YMin 0.2 and Height 0.8.
                var gainOffset = Normaliser[newUnit.Base];
                var newMin = gainOffset.Normalise(min);
                var newMax = gainOffset.Normalise(max);
                // Only the first axis of this base type is rescaled.
                var correspondingAxis = axes.FirstOrDefault(a => a.BaseUnit.BaseUnitType == baseUnitType);
                if (correspondingAxis != null) {
                    // DataRect is a struct, so the edited copy has to be assigned back to Visible
                    // to take effect.
                    var rect = correspondingAxis.Plotter.Visible;
                    rect.YMin = newMin;
                    rect.Height = newMax - newMin;
                    correspondingAxis.Plotter.Visible = rect;
                }
            }
        }
        /// <summary>
        /// Changes the vertical (Y) view of the graph so that all graph viewports linked to the given axis are now displayed
        /// to use the given unit, and all axes are rescaled to reflect the min and max values of the given axis.
        /// </summary>
        /// <param name="axis">The axis to change the view of.</param>
        /// <param name="newUnit">The new unit for the axis.</param>
        /// <param name="min">The new minimum value of the axis.</param>
        /// <param name="max">The new maximum value of the axis.</param>
        public void ChangeVerticalScale(AxisInfo axis, Unit newUnit, double min, double max) {
            // The providers are copied first, so changes to axis.Providers made while the units
            // are set cannot break the loop.
            foreach (var graph in axis.Providers.ToArray())
                graph.View.Unit = newUnit;
            // Update this chart's axis
            if (Normaliser.ContainsUnit(newUnit)) {
                var gainOffset = Normaliser[newUnit.Base];
                var newMin = gainOffset.Normalise(min);
                var newMax = gainOffset.Normalise(max);
                var rect = axis.Plotter.Visible;
                rect.YMin = newMin;
                rect.Height = newMax - newMin;
                axis.Plotter.Visible = rect;
            }
        }
        /// <summary>
        /// Automatically determines the scale of the axis that corresponds to the given unit type based on the user's preferences.
        /// The scale of all axes of the same type are then updated accordingly.
        /// </summary>
        public void AutoscaleAxisOfType(UnitType baseUnitType) {
            // Auto-Configure the axis' scale
            var axisPreferences = Preferences.Units.FirstOrDefault(i => i.UnitType == baseUnitType);
            if (axisPreferences != null) {
                // The scale is applied only when it is enabled and PrefIndex points into Subitems.
                // GetUnit can still return null.
                if (axisPreferences.ApplyScale && axisPreferences.PrefIndex.IsValidArrayIndex(axisPreferences.Subitems.Count)) {
                    var axisUnit = axisPreferences.GetUnit();
                    if (axisUnit != null) {
                        // Update the view of the graph to reflect the unit.
                        ChangeVerticalScale(baseUnitType, axisUnit, axisPreferences.Min, axisPreferences.Max);
                    }
                }
            }
        }
        public void LockVerticalAxis() {
            foreach (var plotter in axes.Select(a => a.Plotter)) {
                // The check keeps repeated calls from stacking duplicate constraints.
                if (!plotter.Viewport.Constraints.Any(a => a is LockVerticalRestriction))
                    plotter.Viewport.Constraints.Add(new LockVerticalRestriction());
            }
            IsVerticalLocked = true;
        }
        public void UnlockVerticalAxis() {
            foreach (var plotter in axes.Select(a => a.Plotter)) {
                // To avoid an InvalidOperationException
                foreach (var constraint in plotter.Viewport.Constraints.Where(a => a is LockVerticalRestriction).ToArray())
                    plotter.Viewport.Constraints.Remove(constraint);
            }
            IsVerticalLocked = false;
        }
        public void ForceRefreshAxisGrid() {
            foreach (var plotter in axes.Select(a => a.Plotter))
                plotter.AxisGrid.UpdateLayout();
        }
        public void EnableHorizontalAutoscrolling() {
            // The main chart is included as well as each axis plotter.
            foreach (var plotter in axes.Select(a => a.Plotter).Concat(new[] { Chart })) {
                if (!plotter.Viewport.Constraints.Any(a => a is ScrollHorizontalRestriction))
                    plotter.Viewport.Constraints.Add(new ScrollHorizontalRestriction());
            }
            IsHorizontalAutoscrolling = true;
        }
        public void DisableHorizontalAutoscrolling() {
            foreach (var plotter in axes.Select(a => a.Plotter).Concat(new[] { Chart })) {
                // To avoid an InvalidOperationException
                foreach (var constraint in plotter.Viewport.Constraints.Where(a => a is ScrollHorizontalRestriction).ToArray())
                    plotter.Viewport.Constraints.Remove(constraint);
            }
            IsHorizontalAutoscrolling = false;
        }
        public override void RefreshLocalization() {
            base.RefreshLocalization();
            // Refresh labels
            ForceUpdateTimeLabels();
            // Refresh axes titles
            foreach (var axis in axes) {
                // A title without TextBlock content or a text binding is skipped. UpdateTarget
                // re-reads the bound text so that the translated title appears.
                var tb = axis.Title.Content as TextBlock;
                if (tb == null) continue;
                var be = tb.GetBindingExpression(TextBlock.TextProperty);
                if (be == null) continue;
                be.UpdateTarget();
            }
            // Update value line labels
            foreach (var line in _valueLines.Concat<GraphLine>(_timeLines))
                line.Refresh();
        }
        private void SetAxisBackground(Color color) {
            LinearGradientBrush axisbackground = new LinearGradientBrush();
            axisbackground.StartPoint = new Point(0, 0);
            axisbackground.EndPoint = new Point(1, 0);
            // The left panel is transparent up to 70% and reaches the colour at its right edge,
            // next to the plot.
            axisbackground.GradientStops.Add(new GradientStop(Colors.Transparent, 0));
            axisbackground.GradientStops.Add(new GradientStop(Colors.Transparent, .7));
            axisbackground.GradientStops.Add(new GradientStop(color, 1));
            // The left panel gets a clone, so the direction change below affects only the bottom
            // panel.
            _chart.LeftPanel.Background = axisbackground.Clone();
            // For the bottom panel the gradient runs from bottom to top, so the colour lands at
            // the top edge.
            axisbackground.StartPoint = new Point(0, 1);
            axisbackground.EndPoint = new Point(0, 0);
            _chart.BottomPanel.Background = axisbackground;
            axisbackground.Freeze();
        }
        private void SetVerticalAxis() {
            if (_chart == null || SelectedGraph == null)
                return;
            // The axis must match both the base unit and the unit. With no match, the colours stay
            // unchanged.
            var axis = axes.FirstOrDefault(a => MatchesUnits(a, SelectedGraph.View.ViewBaseUnit, SelectedGraph.View.Unit));
            if (axis == null) return;
            var verticalAxis = axis.Axis;
            // Ticks are updated only once the chart is loaded and the graph is visible. The
            // colours are set in every case.
            if (_chart.IsLoaded) {
                if (SelectedGraph.Visible) {
                    UpdateVerticalTicksVisible(axis);
                }
            }
            verticalAxis.Foreground = SelectedGraph.LineBrush;
            axis.Title.Foreground = verticalAxis.Foreground;
        }
    }
}
