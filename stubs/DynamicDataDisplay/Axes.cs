// Stand-in for DynamicDataDisplay's axes: tick labels along a plotter's side, from a ticks
// provider and a label formatter; the axis title and the grid lines at the ticks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts;

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public enum AxisPlacement
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public class LabelTickInfo<T>
    {
        public LabelTickInfo(T tick)
        {
            Tick = tick;
        }

        public T Tick { get; private set; }
    }

    /// <summary>Chooses where the ticks of a range go.</summary>
    public interface ITicksProvider<T>
    {
        T[] GetTicks(T min, T max, int ticksCount);
    }

    /// <summary>Ticks at round steps of 1, 2 or 5 times a power of ten.</summary>
    public class NumericTicksProvider : ITicksProvider<double>
    {
        public double[] GetTicks(double min, double max, int ticksCount)
        {
            return RoundTicks(min, max, ticksCount, 0);
        }

        /// <summary>Ticks at round steps no finer than minStep.</summary>
        public static double[] RoundTicks(double min, double max, int ticksCount, double minStep)
        {
            if (!(max > min) || ticksCount < 1 || double.IsInfinity(max - min))
                return new double[0];
            double raw = (max - min) / ticksCount;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = new[] { 1.0, 2, 5, 10 }.Select(m => m * power).First(s => s >= raw);
            step = Math.Max(step, minStep);
            var ticks = new List<double>();
            for (double tick = Math.Ceiling(min / step) * step; tick <= max && ticks.Count < 1000; tick += step)
                ticks.Add(Math.Round(tick / step) * step);
            return ticks.ToArray();
        }
    }

    /// <summary>Turns ticks into label text, through a custom formatter when one is set.</summary>
    public class LabelProvider
    {
        public Func<LabelTickInfo<double>, string> CustomFormatter { get; set; }

        /// <summary>Called with each label element made, to adjust its look.</summary>
        public Action<LabelTickInfo<double>, UIElement> CustomView { get; set; }

        public void SetCustomFormatter(Func<LabelTickInfo<double>, string> formatter)
        {
            CustomFormatter = formatter;
        }

        internal UIElement CreateLabel(double tick)
        {
            var info = new LabelTickInfo<double>(tick);
            var block = new TextBlock { Text = CustomFormatter != null ? CustomFormatter(info) : tick.ToString("G5") };
            if (CustomView != null)
                CustomView(info, block);
            return block;
        }
    }

    public class AxisControl
    {
        public ITicksProvider<double> TicksProvider { get; set; }
    }

    /// <summary>An axis: tick labels along one side of its plotter.</summary>
    public abstract class AxisBase : Canvas, IPlotterElement
    {
        private AxisPlacement _placement;

        protected AxisBase(AxisPlacement placement)
        {
            _placement = placement;
            LabelProvider = new LabelProvider();
            AxisControl = new AxisControl { TicksProvider = new NumericTicksProvider() };
            SizeChanged += (s, e) => ForceUpdate();
        }

        public static readonly DependencyProperty ForegroundProperty = System.Windows.Documents.TextElement.ForegroundProperty.AddOwner(typeof(AxisBase));

        public Plotter Plotter { get; private set; }

        /// <summary>The colour of the labels.</summary>
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public LabelProvider LabelProvider { get; private set; }

        public AxisControl AxisControl { get; private set; }

        /// <summary>Kept only: the stand-in draws every axis alike.</summary>
        public bool IsDefaultAxis { get; set; }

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
                ForceUpdate();
            }
        }

        protected bool IsVertical { get { return Placement == AxisPlacement.Left || Placement == AxisPlacement.Right; } }

        public void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            PlotterHost.Attach(this, plotter, Placement, Viewport_PropertyChanged);
            ForceUpdate();
        }

        public void OnPlotterDetaching(Plotter plotter)
        {
            PlotterHost.Detach(this, plotter, Viewport_PropertyChanged);
            Plotter = null;
        }

        private void Viewport_PropertyChanged(object sender, ExtendedPropertyChangedEventArgs e)
        {
            ForceUpdate();
        }

        /// <summary>The ticks of the visible range.</summary>
        internal double[] GetTicks()
        {
            var plotter2D = Plotter as Plotter2D;
            if (plotter2D == null || AxisControl.TicksProvider == null)
                return new double[0];
            DataRect visible = plotter2D.Visible;
            return IsVertical
                ? AxisControl.TicksProvider.GetTicks(visible.YMin, visible.YMax, 10)
                : AxisControl.TicksProvider.GetTicks(visible.XMin, visible.XMax, 6);
        }

        /// <summary>Lays the labels out again.</summary>
        public void ForceUpdate()
        {
            Children.Clear();
            var plotter2D = Plotter as Plotter2D;
            if (plotter2D == null)
                return;
            CoordinateTransform transform = plotter2D.Transform;
            double extent = 0;
            foreach (double tick in GetTicks())
            {
                UIElement label = LabelProvider.CreateLabel(tick);
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Point screen = transform.DataToScreen(new Point(tick, tick));
                if (IsVertical)
                {
                    SetTop(label, screen.Y - label.DesiredSize.Height / 2);
                    extent = Math.Max(extent, label.DesiredSize.Width);
                }
                else
                {
                    SetLeft(label, screen.X - label.DesiredSize.Width / 2);
                    extent = Math.Max(extent, label.DesiredSize.Height);
                }
                Children.Add(label);
            }
            if (IsVertical)
                Width = extent + 4;
            else
                Height = extent + 4;
        }
    }

    /// <summary>A vertical axis of numbers.</summary>
    public class NumericAxis : AxisBase
    {
        public NumericAxis()
            : base(AxisPlacement.Left)
        {
        }
    }

    /// <summary>The time axis along the bottom of a chart; its values are ticks of time.</summary>
    public class HorizontalAxis : AxisBase
    {
        public HorizontalAxis()
            : base(AxisPlacement.Bottom)
        {
        }

        public double ConvertToDouble(long value)
        {
            return value;
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>The title of a vertical axis, turned on its side.</summary>
    public class VerticalAxisTitle : ContentControl, IPlotterElement
    {
        private AxisPlacement _placement = AxisPlacement.Left;

        public VerticalAxisTitle()
        {
            LayoutTransform = new RotateTransform(-90);
            VerticalAlignment = VerticalAlignment.Center;
        }

        public Plotter Plotter { get; private set; }

        public AxisPlacement Placement
        {
            get { return _placement; }
            set
            {
                _placement = value;
                LayoutTransform = new RotateTransform(value == AxisPlacement.Right ? 90 : -90);
                if (Plotter != null)
                {
                    PlotterHost.Detach(this);
                    PlotterHost.Attach(this, Plotter, value);
                }
            }
        }

        public void Refresh()
        {
            InvalidateMeasure();
            UpdateLayout();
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
    }

    /// <summary>Grid lines across the plotter's area at the ticks of its vertical axis.</summary>
    public class AxisGrid : ViewportElement
    {
        private bool _drawVerticalTicks;

        public AxisGrid()
        {
            IsHitTestVisible = false;
        }

        public bool DrawVerticalTicks
        {
            get { return _drawVerticalTicks; }
            set
            {
                _drawVerticalTicks = value;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            CoordinateTransform transform = Transform;
            if (transform == null || !DrawVerticalTicks)
                return;
            AxisBase axis = Plotter.Children.OfType<NumericAxis>().FirstOrDefault();
            if (axis == null)
                return;
            var pen = new Pen(Brushes.LightGray, 1);
            foreach (double tick in axis.GetTicks())
            {
                double y = transform.DataToScreen(new Point(0, tick)).Y;
                drawingContext.DrawLine(pen, new Point(0, y), new Point(ActualWidth, y));
            }
        }
    }
}
