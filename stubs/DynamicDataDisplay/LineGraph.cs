// Stand-in for DynamicDataDisplay's LineGraph and point data sources: a polyline through the
// points of its data source, in the data coordinates of its plotter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public interface IPointDataSource
    {
        event EventHandler DataChanged;

        IEnumerable<Point> GetPoints();
    }

    public interface IPointDataSource<T> : IPointDataSource
    {
        T this[int index] { get; }
    }
}

namespace Microsoft.Research.DynamicDataDisplay
{
    public class LineGraph : ViewportElement
    {
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            "Stroke", typeof(Brush), typeof(LineGraph), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(
            "StrokeThickness", typeof(double), typeof(LineGraph), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender));

        private readonly IPointDataSource _dataSource;

        public LineGraph(IPointDataSource dataSource)
        {
            _dataSource = dataSource;
            if (_dataSource != null)
                _dataSource.DataChanged += DataSource_DataChanged;
        }

        public IPointDataSource DataSource
        {
            get { return _dataSource; }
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

        /// <summary>The rectangle that holds all the points.</summary>
        public DataRect DataBounds
        {
            get
            {
                List<Point> points = _dataSource == null ? new List<Point>() : _dataSource.GetPoints().ToList();
                if (points.Count == 0)
                    return new DataRect();
                double xMin = points.Min(p => p.X), yMin = points.Min(p => p.Y);
                return new DataRect(xMin, yMin, points.Max(p => p.X) - xMin, points.Max(p => p.Y) - yMin);
            }
        }

        private void DataSource_DataChanged(object sender, EventArgs e)
        {
            InvalidateVisual();
            var plotter = Plotter as Plotter2D;
            if (plotter != null)
                plotter.Viewport.OnContentBoundsChanged();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            CoordinateTransform transform = Transform;
            if (transform == null || _dataSource == null)
                return;
            var pen = new Pen(Stroke, StrokeThickness);
            Point? previous = null;
            foreach (Point point in _dataSource.GetPoints())
            {
                Point screen = transform.DataToScreen(point);
                if (previous.HasValue)
                    drawingContext.DrawLine(pen, previous.Value, screen);
                previous = screen;
            }
        }

        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            CoordinateTransform transform = Transform;
            if (transform == null || _dataSource == null)
                return null;
            double tolerance = Math.Max(3, StrokeThickness);
            Point? previous = null;
            foreach (Point point in _dataSource.GetPoints())
            {
                Point screen = transform.DataToScreen(point);
                if (previous.HasValue && DistanceToSegment(hitTestParameters.HitPoint, previous.Value, screen) <= tolerance)
                    return new PointHitTestResult(this, hitTestParameters.HitPoint);
                previous = screen;
            }
            return null;
        }

        private static double DistanceToSegment(Point p, Point a, Point b)
        {
            Vector ab = b - a;
            double lengthSquared = ab.LengthSquared;
            double t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((p - a) * ab) / lengthSquared));
            return (p - (a + t * ab)).Length;
        }
    }
}
