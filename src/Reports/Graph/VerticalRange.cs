/*
 * Draws the report's date range over a chart and lets its two edges be dragged. Once attached, the
 * element sits in the plotter's central grid and redraws whenever the viewport or the range
 * changes. OnRender shades the width left of the start and right of the end, and hit testing
 * accepts only points within 4 pixels of either edge. A press picks the nearer edge and captures
 * the mouse, each move writes the date under the cursor to that edge of the range, and the release
 * ends the drag.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LORRIRIA.Reports.Grid;
using Microsoft.Research.DynamicDataDisplay;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// The report's date range on the chart: the time outside it is shaded, and its two edges can
    /// be dragged to change it.
    /// </summary>
    public class VerticalRange : FrameworkElement, IPlotterElement
    {
        private readonly DateRangeViewModel _range;
        /// <summary>
        /// Null while no drag is on; true while the start edge is dragged, false for the end edge.
        /// </summary>
        private bool? _draggingStart;

        public VerticalRange(DateRangeViewModel range)
        {
            _range = range;
            DataContext = range;
            CanDrag = true;
            ((INotifyPropertyChanged)range).PropertyChanged += (s, e) => InvalidateVisual();
        }

        public Plotter Plotter { get; private set; }

        /// <summary>Whether the edges can be dragged.</summary>
        public bool CanDrag { get; set; }

        public void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            plotter.CentralGrid.Children.Add(this);
            ((Plotter2D)plotter).Viewport.PropertyChanged += Viewport_PropertyChanged;
        }

        public void OnPlotterDetaching(Plotter plotter)
        {
            ((Plotter2D)plotter).Viewport.PropertyChanged -= Viewport_PropertyChanged;
            plotter.CentralGrid.Children.Remove(this);
            Plotter = null;
        }

        private void Viewport_PropertyChanged(object sender, ExtendedPropertyChangedEventArgs e)
        {
            InvalidateVisual();
        }

        private double ScreenX(DateTime time)
        {
            // The chart's x axis counts UTC ticks, so a local date is turned into its UTC tick
            // count before it is mapped to a pixel x.
            return ((Plotter2D)Plotter).Transform.DataToScreen(new Point(time.ToUniversalTime().Ticks, 0)).X;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Plotter == null)
                return;
            // Both edges are clipped to the element: a start left of the view gives 0 and no left
            // shade, and an end past the right side gives no right shade.
            double start = Math.Max(0, ScreenX(_range.StartDate)), end = Math.Min(ActualWidth, ScreenX(_range.EndDate));
            var shade = new SolidColorBrush(Color.FromArgb(40, 0, 0, 0));
            // The whole area takes the mouse, so the edges can be grabbed near them.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            if (start > 0)
                drawingContext.DrawRectangle(shade, null, new Rect(0, 0, Math.Min(start, ActualWidth), ActualHeight));
            if (end < ActualWidth)
                drawingContext.DrawRectangle(shade, null, new Rect(Math.Max(0, end), 0, ActualWidth - Math.Max(0, end), ActualHeight));
        }

        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            // Only the edges take the mouse; elsewhere it reaches the chart below.
            if (Plotter == null || !CanDrag)
                return null;
            double x = hitTestParameters.HitPoint.X;
            bool nearEdge = Math.Abs(x - ScreenX(_range.StartDate)) < 4 || Math.Abs(x - ScreenX(_range.EndDate)) < 4;
            return nearEdge ? new PointHitTestResult(this, hitTestParameters.HitPoint) : null;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            double x = e.GetPosition(this).X;
            // The nearer edge is dragged, and a tie picks the start, so when both edges sit at the
            // same x the start always moves.
            _draggingStart = Math.Abs(x - ScreenX(_range.StartDate)) <= Math.Abs(x - ScreenX(_range.EndDate));
            // Capture keeps the moves and the release coming here even after the cursor leaves the
            // 4 pixel band around the edge.
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves only reach this element near an edge, where hit testing accepts them, or
            // during a capture, so the resize cursor shows just there.
            Cursor = Cursors.SizeWE;
            if (_draggingStart == null)
                return;
            var ticks = (long)((Plotter2D)Plotter).Transform.ScreenToData(e.GetPosition(this)).X;
            // The tick count is clamped to DateTime's range before the date is built, so dragging
            // far beyond the data gives the earliest or latest date instead of an exception; the
            // result goes back to local time.
            DateTime time = new DateTime(Math.Max(DateTime.MinValue.Ticks, Math.Min(DateTime.MaxValue.Ticks, ticks)), DateTimeKind.Utc).ToLocalTime();
            if (_draggingStart.Value)
                _range.StartDate = time;
            else
                _range.EndDate = time;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Clearing the flag first means a later move without a press only sets the cursor.
            _draggingStart = null;
            ReleaseMouseCapture();
        }
    }
}
