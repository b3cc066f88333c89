// Stand-in for DynamicDataDisplay's Plotter2D, ChartPlotter and DependentPlotter.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Navigation;
using Microsoft.Research.DynamicDataDisplay.Navigation;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class Plotter2D : Plotter
    {
        public Plotter2D()
        {
            Viewport = new Viewport2D(this);
        }

        public Viewport2D Viewport { get; private set; }

        public CoordinateTransform Transform { get { return Viewport.Transform; } }

        public DataRect Visible
        {
            get { return Viewport.Visible; }
            set { Viewport.Visible = value; }
        }

        /// <summary>The union of the data bounds of the plotted lines.</summary>
        internal virtual DataRect ContentBounds
        {
            get
            {
                DataRect bounds = new DataRect();
                foreach (LineGraph line in Children.OfType<LineGraph>())
                    bounds = DataRect.Union(bounds, line.DataBounds);
                return bounds;
            }
        }

        public virtual void FitToView()
        {
            Viewport.FitToView();
        }
    }

    public enum ViewportConjunctionMode
    {
        AutoscaleOnly
    }

    /// <summary>
    /// A chart: a plotting area with a time axis at the bottom, a cursor, mouse navigation and
    /// grid lines. Dependent plotters added to it share its time range and draw over its area.
    /// </summary>
    public class ChartPlotter : Plotter2D
    {
        public ChartPlotter()
            : this(false)
        {
        }

        internal ChartPlotter(bool dependent)
        {
            AxisGrid = new AxisGrid();
            if (dependent)
                return;
            MainHorizontalAxis = new HorizontalAxis();
            MouseNavigation = new MouseNavigation();
            MouseCursor = new CursorCoordinateGraph();
            Children.Add(AxisGrid);
            Children.Add(MainHorizontalAxis);
            Children.Add(MouseNavigation);
            Children.Add(MouseCursor);
        }

        public HorizontalAxis MainHorizontalAxis { get; private set; }

        public MouseNavigation MouseNavigation { get; private set; }

        public CursorCoordinateGraph MouseCursor { get; private set; }

        public AxisGrid AxisGrid { get; private set; }

        /// <summary>Kept only: the stand-in's chart has no main vertical axis to show or hide.</summary>
        public Visibility MainVerticalAxisVisibility { get; set; }

        internal override DataRect ContentBounds
        {
            get
            {
                DataRect bounds = base.ContentBounds;
                foreach (DependentPlotter dependent in Children.OfType<DependentPlotter>())
                    bounds = DataRect.Union(bounds, dependent.ContentBounds);
                return bounds;
            }
        }

        /// <summary>Fits the view to all lines, and each dependent plotter to its own lines.</summary>
        public override void FitToView()
        {
            base.FitToView();
            foreach (DependentPlotter dependent in Children.OfType<DependentPlotter>())
                dependent.FitToView();
        }
    }

    /// <summary>
    /// A plotter with its own vertical range over a chart: it draws in the chart's area, its axes
    /// go in the chart's side panels and its time range follows the chart's.
    /// </summary>
    public class DependentPlotter : ChartPlotter, IPlotterElement
    {
        public DependentPlotter()
            : base(true)
        {
        }

        /// <summary>Kept only: whatever the mode, the time range follows the chart's.</summary>
        public ViewportConjunctionMode ConjunctionMode { get; set; }

        /// <summary>The chart this plotter depends on.</summary>
        public Plotter Plotter { get; private set; }

        private Plotter2D Master { get { return Plotter as Plotter2D; } }

        public override Panel LeftPanel { get { return Plotter != null ? Plotter.LeftPanel : base.LeftPanel; } }
        public override Panel RightPanel { get { return Plotter != null ? Plotter.RightPanel : base.RightPanel; } }
        public override Panel BottomPanel { get { return Plotter != null ? Plotter.BottomPanel : base.BottomPanel; } }

        public override void FitToView()
        {
            DataRect bounds = ContentBounds;
            if (Master != null && !Master.Visible.IsEmpty)
            {
                // The time range stays the chart's; only the vertical range is fitted.
                DataRect shared = Master.Visible;
                if (bounds.IsEmpty)
                    bounds = new DataRect(shared.XMin, 0, shared.Width, 1);
                bounds = new DataRect(shared.XMin, bounds.YMin, shared.Width, bounds.Height);
            }
            Viewport.FitTo(bounds);
        }

        void IPlotterElement.OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            Background = null;
            plotter.CentralGrid.Children.Add(this);
            if (Master != null)
            {
                Master.Viewport.Dependents.Add(this);
                Visible = Master.Visible;
            }
        }

        void IPlotterElement.OnPlotterDetaching(Plotter plotter)
        {
            if (Master != null)
                Master.Viewport.Dependents.Remove(this);
            plotter.CentralGrid.Children.Remove(this);
            Plotter = null;
        }
    }
}
