// Stand-in for DynamicDataDisplay's SimpleLine (horizontal and vertical lines at a data value,
// draggable) and the viewport panels that place elements at data coordinates.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public abstract class SimpleLine : ViewportElement
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(SimpleLine), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            "Stroke", typeof(Brush), typeof(SimpleLine), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(
            "StrokeThickness", typeof(double), typeof(SimpleLine), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>Whether the line can be dragged with the mouse.</summary>
        public bool CanDrag { get; set; }

        public bool IsDragging { get; private set; }

        /// <summary>The line's two ends on the screen.</summary>
        protected abstract void GetEnds(CoordinateTransform transform, out Point from, out Point to);

        /// <summary>The value at a screen point.</summary>
        protected abstract double ValueAt(CoordinateTransform transform, Point screen);

        protected override void OnRender(DrawingContext drawingContext)
        {
            CoordinateTransform transform = Transform;
            if (transform == null)
                return;
            Point from, to;
            GetEnds(transform, out from, out to);
            // A transparent band around the line takes the mouse for dragging.
            drawingContext.DrawLine(new Pen(Brushes.Transparent, StrokeThickness + 6), from, to);
            drawingContext.DrawLine(new Pen(Stroke, StrokeThickness), from, to);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (!CanDrag)
                return;
            IsDragging = true;
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            CoordinateTransform transform = Transform;
            if (IsDragging && transform != null)
                Value = ValueAt(transform, e.GetPosition(this));
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsDragging)
                return;
            IsDragging = false;
            ReleaseMouseCapture();
        }
    }

    public class HorizontalLine : SimpleLine
    {
        protected override void GetEnds(CoordinateTransform transform, out Point from, out Point to)
        {
            double y = transform.DataToScreen(new Point(0, Value)).Y;
            from = new Point(0, y);
            to = new Point(ActualWidth, y);
        }

        protected override double ValueAt(CoordinateTransform transform, Point screen)
        {
            return transform.ScreenToData(screen).Y;
        }
    }

    public class VerticalLine : SimpleLine
    {
        protected override void GetEnds(CoordinateTransform transform, out Point from, out Point to)
        {
            double x = transform.DataToScreen(new Point(Value, 0)).X;
            from = new Point(x, 0);
            to = new Point(x, ActualHeight);
        }

        protected override double ValueAt(CoordinateTransform transform, Point screen)
        {
            return transform.ScreenToData(screen).X;
        }
    }

    /// <summary>A canvas that places each child at the data point given by its X and Y.</summary>
    public class ViewportPanel : Canvas
    {
        public static readonly DependencyProperty XProperty = DependencyProperty.RegisterAttached(
            "X", typeof(double), typeof(ViewportPanel), new FrameworkPropertyMetadata(double.NaN, OnPositionChanged));

        public static readonly DependencyProperty YProperty = DependencyProperty.RegisterAttached(
            "Y", typeof(double), typeof(ViewportPanel), new FrameworkPropertyMetadata(double.NaN, OnPositionChanged));

        public static double GetX(DependencyObject d) { return (double)d.GetValue(XProperty); }
        public static void SetX(DependencyObject d, double value) { d.SetValue(XProperty, value); }
        public static double GetY(DependencyObject d) { return (double)d.GetValue(YProperty); }
        public static void SetY(DependencyObject d, double value) { d.SetValue(YProperty, value); }

        private static void OnPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = VisualTreeHelper.GetParent(d) as ViewportPanel;
            if (panel != null)
                panel.InvalidateArrange();
        }

        /// <summary>The transform children are placed with; none leaves them where they are.</summary>
        protected virtual CoordinateTransform Transform { get { return null; } }

        /// <summary>
        /// This stub always centres each child on its data point. DynamicDataDisplay's viewport
        /// panel also reads attached properties for alignment, size and screen offset when it
        /// places children.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            CoordinateTransform transform = Transform;
            foreach (UIElement child in InternalChildren)
            {
                double x = GetX(child), y = GetY(child);
                Point at = transform == null || double.IsNaN(x) || double.IsNaN(y)
                    ? new Point(0, 0)
                    : transform.DataToScreen(new Point(x, y));
                // The point is the centre of the child.
                child.Arrange(new Rect(new Point(at.X - child.DesiredSize.Width / 2, at.Y - child.DesiredSize.Height / 2), child.DesiredSize));
            }
            return arrangeSize;
        }
    }

    /// <summary>A viewport panel that lives in a plotter's area.</summary>
    public class ViewportHostPanel : ViewportPanel, IPlotterElement
    {
        public Plotter Plotter { get; private set; }

        protected override CoordinateTransform Transform
        {
            get { return Plotter is Plotter2D ? ((Plotter2D)Plotter).Transform : null; }
        }

        /// <summary>Begins adding children; they are laid out once the panel is in a plotter.</summary>
        public void BeginBatchAdd()
        {
        }

        public void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            PlotterHost.Attach(this, plotter, null, Viewport_PropertyChanged);
            InvalidateArrange();
        }

        public void OnPlotterDetaching(Plotter plotter)
        {
            PlotterHost.Detach(this, plotter, Viewport_PropertyChanged);
            Plotter = null;
        }

        private void Viewport_PropertyChanged(object sender, ExtendedPropertyChangedEventArgs e)
        {
            InvalidateArrange();
        }
    }
}
