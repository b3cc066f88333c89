// Stand-in for DynamicDataDisplay's mouse navigation, context menu and cursors: dragging and the
// wheel zoom or pan the chart and its dependent plotters, as the mouse function says.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts;

namespace Microsoft.Research.DynamicDataDisplay.Navigation
{
    /// <summary>What dragging with the mouse does.</summary>
    public enum eMouseFunction
    {
        /// <summary>Nothing: clicks select.</summary>
        None,
        /// <summary>Dragging pans; the wheel zooms.</summary>
        Zoom,
        /// <summary>Dragging a box zooms to it.</summary>
        ZoomBox,
        /// <summary>Dragging zooms to a time span.</summary>
        HorZoom,
        /// <summary>Dragging zooms to a value span.</summary>
        VertZoom
    }

    /// <summary>The context menu of a plotter element, from the commands bound to it.</summary>
    public static class DefaultContextMenu
    {
        public static readonly DependencyProperty PlotterContextMenuProperty = DependencyProperty.RegisterAttached(
            "PlotterContextMenu", typeof(object), typeof(DefaultContextMenu), new PropertyMetadata(null, OnMenuChanged));

        /// <summary>
        /// In this stub, setting the property only replaces the target's menu with one that lists
        /// the given items. DynamicDataDisplay's default menu also brings its own commands, such as
        /// fit to view and copying or saving a screenshot.
        /// </summary>
        private static void OnMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The mouse navigation's menu is the whole plotter's.
            var navigation = d as MouseNavigation;
            var target = navigation != null ? navigation.Plotter : d as FrameworkElement;
            if (target != null)
                target.ContextMenu = new ContextMenu { ItemsSource = e.NewValue as System.Collections.IEnumerable };
        }
    }

    public class MouseNavigation : Border, IPlotterElement, INotifyPropertyChanged
    {
        private eMouseFunction _mouseFunction;
        private Point? _dragStart;
        private readonly System.Windows.Shapes.Rectangle _box = new System.Windows.Shapes.Rectangle
        {
            Stroke = Brushes.Gray,
            StrokeDashArray = new DoubleCollection { 2, 2 },
            Visibility = Visibility.Collapsed,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top,
            IsHitTestVisible = false
        };

        public MouseNavigation()
        {
            Background = Brushes.Transparent;
            Child = new Canvas { Children = { _box } };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Plotter Plotter { get; private set; }

        public eMouseFunction MouseFunction
        {
            get { return _mouseFunction; }
            set
            {
                if (_mouseFunction == value)
                    return;
                _mouseFunction = value;
                Cursor = value == eMouseFunction.None ? Cursors.Arrow
                    : value == eMouseFunction.Zoom ? Cursors.Hand
                    : value == eMouseFunction.HorZoom ? Cursors.SizeWE
                    : value == eMouseFunction.VertZoom ? Cursors.SizeNS
                    : Cursors.Cross;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MouseFunction"));
            }
        }

        public void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            PlotterHost.Attach(this, plotter, null);
        }

        public void OnPlotterDetaching(Plotter plotter)
        {
            PlotterHost.Detach(this);
            Plotter = null;
        }

        /// <summary>The viewports moved together: the chart's and its dependent plotters'.</summary>
        private IEnumerable<Viewport2D> Viewports
        {
            get
            {
                var plotter = Plotter as Plotter2D;
                if (plotter == null)
                    return new Viewport2D[0];
                return new[] { plotter.Viewport }.Concat(plotter.Children.OfType<DependentPlotter>().Select(p => p.Viewport));
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (MouseFunction == eMouseFunction.None)
                return;
            _dragStart = e.GetPosition(this);
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragStart == null)
                return;
            Point now = e.GetPosition(this);
            if (MouseFunction == eMouseFunction.Zoom)
            {
                Shift(_dragStart.Value, now);
                _dragStart = now;
                return;
            }
            Rect box = DragBox(_dragStart.Value, now);
            Canvas.SetLeft(_box, box.X);
            Canvas.SetTop(_box, box.Y);
            _box.Width = box.Width;
            _box.Height = box.Height;
            _box.Visibility = Visibility.Visible;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (_dragStart == null)
                return;
            Point start = _dragStart.Value;
            _dragStart = null;
            _box.Visibility = Visibility.Collapsed;
            ReleaseMouseCapture();
            if (MouseFunction != eMouseFunction.Zoom)
            {
                Rect box = DragBox(start, e.GetPosition(this));
                if (box.Width > 2 && box.Height > 2)
                    ZoomTo(box);
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (MouseFunction == eMouseFunction.None)
                return;
            double factor = e.Delta > 0 ? 0.8 : 1.25;
            Point at = e.GetPosition(this);
            foreach (Viewport2D viewport in Viewports.ToArray())
            {
                Point center = viewport.Transform.ScreenToData(at);
                DataRect rect = viewport.Visible;
                bool zoomX = MouseFunction != eMouseFunction.VertZoom, zoomY = MouseFunction != eMouseFunction.HorZoom;
                viewport.Visible = new DataRect(
                    zoomX ? center.X - (center.X - rect.XMin) * factor : rect.XMin,
                    zoomY ? center.Y - (center.Y - rect.YMin) * factor : rect.YMin,
                    zoomX ? rect.Width * factor : rect.Width,
                    zoomY ? rect.Height * factor : rect.Height);
            }
            e.Handled = true;
        }

        /// <summary>The dragged box; a time or value zoom spans the whole other direction.</summary>
        private Rect DragBox(Point a, Point b)
        {
            var box = new Rect(a, b);
            if (MouseFunction == eMouseFunction.HorZoom)
                box = new Rect(box.X, 0, box.Width, ActualHeight);
            else if (MouseFunction == eMouseFunction.VertZoom)
                box = new Rect(0, box.Y, ActualWidth, box.Height);
            return box;
        }

        private void ZoomTo(Rect screenBox)
        {
            foreach (Viewport2D viewport in Viewports.ToArray())
            {
                CoordinateTransform transform = viewport.Transform;
                Point topLeft = transform.ScreenToData(screenBox.TopLeft);
                Point bottomRight = transform.ScreenToData(screenBox.BottomRight);
                viewport.Visible = new DataRect(topLeft.X, bottomRight.Y, bottomRight.X - topLeft.X, topLeft.Y - bottomRight.Y);
            }
        }

        private void Shift(Point from, Point to)
        {
            foreach (Viewport2D viewport in Viewports.ToArray())
            {
                CoordinateTransform transform = viewport.Transform;
                Vector shift = transform.ScreenToData(from) - transform.ScreenToData(to);
                DataRect rect = viewport.Visible;
                viewport.Visible = new DataRect(rect.XMin + shift.X, rect.YMin + shift.Y, rect.Width, rect.Height);
            }
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Navigation
{
    /// <summary>Lines across the chart's area through the mouse.</summary>
    public class AxisCursorGraph : MouseTrackingElement
    {
        public bool ShowHorizontalLine { get; set; }

        public bool ShowVerticalLine { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Mouse == null)
                return;
            var pen = new Pen(Brushes.DarkGray, 1) { DashStyle = DashStyles.Dash };
            if (ShowHorizontalLine)
                drawingContext.DrawLine(pen, new Point(0, Mouse.Value.Y), new Point(ActualWidth, Mouse.Value.Y));
            if (ShowVerticalLine)
                drawingContext.DrawLine(pen, new Point(Mouse.Value.X, 0), new Point(Mouse.Value.X, ActualHeight));
        }
    }

    /// <summary>
    /// The coordinates of the mouse over the chart, as text: the time through XTextMapping and the
    /// value through YTextMapping (or the CustomYFormat number format).
    /// </summary>
    public class CursorCoordinateGraph : MouseTrackingElement
    {
        public CursorCoordinateGraph()
        {
            Foreground = Brushes.Black;
        }

        public Brush Foreground { get; set; }

        public Func<double, string> XTextMapping { get; set; }

        public Func<double, string> YTextMapping { get; set; }

        public string CustomYFormat { get; set; }

        /// <summary>Hides the coordinates until the mouse moves again.</summary>
        public void DeSelect()
        {
            ForgetMouse();
        }

        /// <summary>The text shown for a point in data coordinates.</summary>
        private string GetText(Point data)
        {
            string x = XTextMapping != null ? XTextMapping(data.X) : data.X.ToString("F0");
            string y = YTextMapping != null ? YTextMapping(data.Y) : data.Y.ToString(CustomYFormat ?? "F3");
            return x + Environment.NewLine + y;
        }

        /// <summary>
        /// This stub draws only the coordinate text beside the mouse. DynamicDataDisplay's cursor
        /// coordinate graph also draws lines through the cursor.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            CoordinateTransform transform = Transform;
            if (Mouse == null || transform == null)
                return;
            var text = new FormattedText(GetText(transform.ScreenToData(Mouse.Value)), System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11, Foreground, 1.0);
            drawingContext.DrawText(text, new Point(Mouse.Value.X + 8, Mouse.Value.Y + 8));
        }
    }

    /// <summary>The strip beside a vertical axis where the mouse zooms that axis's values.</summary>
    public class AxisNavigation : Border, IPlotterElement
    {
        private AxisPlacement _placement = AxisPlacement.Left;

        public AxisNavigation()
        {
            Background = Brushes.Transparent;
            Width = 6;
        }

        public Plotter Plotter { get; private set; }

        public AxisPlacement Placement
        {
            get { return _placement; }
            set
            {
                _placement = value;
                if (Plotter != null)
                {
                    PlotterHost.Detach(this);
                    PlotterHost.Attach(this, Plotter, value);
                }
            }
        }

        public void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            PlotterHost.Attach(this, plotter, Placement);
        }

        public void OnPlotterDetaching(Plotter plotter)
        {
            PlotterHost.Detach(this);
            Plotter = null;
        }

        /// <summary>
        /// Only the wheel acts in this stub. It scales the vertical range about its middle.
        /// DynamicDataDisplay's axis navigation also pans the axis when it is dragged.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            var plotter = Plotter as Plotter2D;
            if (plotter == null)
                return;
            double factor = e.Delta > 0 ? 0.8 : 1.25;
            DataRect rect = plotter.Visible;
            double center = rect.YMin + rect.Height / 2;
            plotter.Visible = new DataRect(rect.XMin, center - rect.Height * factor / 2, rect.Width, rect.Height * factor);
            e.Handled = true;
        }
    }
}
