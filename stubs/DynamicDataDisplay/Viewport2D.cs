// Stand-in for DynamicDataDisplay's Viewport2D: the visible data rectangle of a plotter, kept
// within its constraints, and the transform between data and screen coordinates.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Research.DynamicDataDisplay.ViewportConstraints;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ExtendedPropertyChangedEventArgs : EventArgs
    {
        public ExtendedPropertyChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }

    public class Viewport2D : FrameworkElement
    {
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            "Visible", typeof(DataRect), typeof(Viewport2D),
            new FrameworkPropertyMetadata(new DataRect(0, 0, 1, 1), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnVisibleChanged, CoerceVisible));

        private bool _fitting;
        private bool _syncing;

        internal Viewport2D(Plotter2D plotter)
        {
            Plotter = plotter;
            Constraints = new ObservableCollection<ViewportConstraint>();
            Dependents = new List<Plotter2D>();
            plotter.CentralGrid.SizeChanged += (s, e) => RaiseChanged("Transform");
        }

        public Plotter2D Plotter { get; private set; }

        public ObservableCollection<ViewportConstraint> Constraints { get; private set; }

        /// <summary>Plotters whose time range follows this one.</summary>
        internal List<Plotter2D> Dependents { get; private set; }

        public DataRect Visible
        {
            get { return (DataRect)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        /// <summary>Whether the view was last set by fitting it to its content.</summary>
        public bool IsFittedToView { get; private set; }

        public CoordinateTransform Transform
        {
            get
            {
                FrameworkElement area = Plotter.CentralGrid;
                return new CoordinateTransform(Visible, new Rect(0, 0, area.ActualWidth, area.ActualHeight));
            }
        }

        public event EventHandler<ExtendedPropertyChangedEventArgs> PropertyChanged;

        public event EventHandler ContentBoundsChanged;

        public void FitToView()
        {
            FitTo(Plotter.ContentBounds);
        }

        internal void FitTo(DataRect bounds)
        {
            if (bounds.IsEmpty)
            {
                // A flat line still gets a visible height; a single time a visible width.
                if (bounds.Height <= 0)
                    bounds = new DataRect(bounds.XMin, bounds.YMin - 0.5, bounds.Width, 1);
                if (bounds.Width <= 0)
                    bounds = new DataRect(bounds.XMin - TimeSpan.TicksPerMinute, bounds.YMin, 2 * TimeSpan.TicksPerMinute, bounds.Height);
            }
            _fitting = true;
            try
            {
                Visible = bounds;
            }
            finally
            {
                _fitting = false;
            }
            IsFittedToView = true;
        }

        internal void OnContentBoundsChanged()
        {
            ContentBoundsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseChanged(string name)
        {
            PropertyChanged?.Invoke(this, new ExtendedPropertyChangedEventArgs(name));
        }

        private static object CoerceVisible(DependencyObject d, object baseValue)
        {
            var viewport = (Viewport2D)d;
            DataRect oldRect = viewport.Visible;
            DataRect rect = (DataRect)baseValue;
            foreach (ViewportConstraint constraint in viewport.Constraints)
                rect = constraint.Apply(oldRect, rect, viewport);
            return rect;
        }

        private static void OnVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewport = (Viewport2D)d;
            if (!viewport._fitting)
                viewport.IsFittedToView = false;
            viewport.SyncTimeRange();
            viewport.RaiseChanged("Visible");
        }

        /// <summary>
        /// The time range is shared: a chart hands its range to its dependent plotters, and a
        /// dependent plotter hands its range to its chart, which passes it on.
        /// </summary>
        private void SyncTimeRange()
        {
            if (_syncing)
                return;
            _syncing = true;
            try
            {
                DataRect own = Visible;
                var dependent = Plotter as DependentPlotter;
                var master = dependent != null ? dependent.Plotter as Plotter2D : null;
                if (master != null)
                    SetTimeRange(master.Viewport, own);
                foreach (Plotter2D other in Dependents.ToArray())
                    SetTimeRange(other.Viewport, own);
            }
            finally
            {
                _syncing = false;
            }
        }

        private static void SetTimeRange(Viewport2D target, DataRect source)
        {
            DataRect rect = target.Visible;
            if (target._syncing || (rect.XMin == source.XMin && rect.Width == source.Width))
                return;
            rect.XMin = source.XMin;
            rect.Width = source.Width;
            // Following another plotter's time range keeps a fitted view fitted.
            bool fitted = target.IsFittedToView;
            target.Visible = rect;
            target.IsFittedToView = fitted;
        }
    }

    /// <summary>Maps data coordinates to screen coordinates of a plotter's area and back.</summary>
    public class CoordinateTransform
    {
        public CoordinateTransform(DataRect viewportRect, Rect screenRect)
        {
            ViewportRect = viewportRect;
            ScreenRect = screenRect;
        }

        public DataRect ViewportRect { get; private set; }

        private Rect ScreenRect { get; set; }

        /// <summary>
        /// Maps linearly from the visible rectangle to the screen rectangle, with y flipped so that
        /// YMax lands on the top edge. DynamicDataDisplay's transform first applies its data
        /// transform; this stub has none, so data and viewport coordinates are the same.
        /// </summary>
        public Point DataToScreen(Point data)
        {
            double x = ViewportRect.Width == 0 ? 0 : (data.X - ViewportRect.XMin) / ViewportRect.Width * ScreenRect.Width;
            double y = ViewportRect.Height == 0 ? 0 : (ViewportRect.YMax - data.Y) / ViewportRect.Height * ScreenRect.Height;
            return new Point(ScreenRect.Left + x, ScreenRect.Top + y);
        }

        public Point ScreenToData(Point screen)
        {
            double x = ScreenRect.Width == 0 ? ViewportRect.XMin : ViewportRect.XMin + (screen.X - ScreenRect.Left) / ScreenRect.Width * ViewportRect.Width;
            double y = ScreenRect.Height == 0 ? ViewportRect.YMin : ViewportRect.YMax - (screen.Y - ScreenRect.Top) / ScreenRect.Height * ViewportRect.Height;
            return new Point(x, y);
        }

        /// <summary>
        /// Gives the same point as ScreenToData because this stub has no data transform. In
        /// DynamicDataDisplay, ScreenToData also applies the inverse of the data transform to this
        /// result.
        /// </summary>
        public Point ScreenToViewport(Point screen)
        {
            return ScreenToData(screen);
        }
    }

    public static class CoordinateTransformExtensions
    {
        public static Point DataToScreen(this Point point, CoordinateTransform transform)
        {
            return transform.DataToScreen(point);
        }

        public static Point ScreenToData(this Point point, CoordinateTransform transform)
        {
            return transform.ScreenToData(point);
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.ViewportConstraints
{
    /// <summary>A rule the visible rectangle of a viewport is kept to.</summary>
    public abstract class ViewportConstraint
    {
        public abstract DataRect Apply(DataRect oldDataRect, DataRect newDataRect, Viewport2D viewport);
    }
}
