// Stand-in for DynamicDataDisplay's base of chart elements: WPF elements that place themselves in
// a plotter's central area or side panels and redraw when its view changes.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>Where an element goes in a plotter, and how it learns of view changes.</summary>
    internal static class PlotterHost
    {
        public static void Attach(UIElement element, Plotter plotter, AxisPlacement? placement)
        {
            Panel panel = PanelFor(plotter, placement);
            if (!panel.Children.Contains(element))
                panel.Children.Add(element);
        }

        /// <summary>Places the element and has it told of each change of the plotter's view.</summary>
        public static void Attach(UIElement element, Plotter plotter, AxisPlacement? placement, EventHandler<ExtendedPropertyChangedEventArgs> viewChanged)
        {
            Attach(element, plotter, placement);
            var plotter2D = plotter as Plotter2D;
            if (plotter2D != null)
                plotter2D.Viewport.PropertyChanged += viewChanged;
        }

        public static void Detach(UIElement element)
        {
            var parent = VisualTreeHelper.GetParent(element) as Panel;
            if (parent != null)
                parent.Children.Remove(element);
        }

        public static void Detach(UIElement element, Plotter plotter, EventHandler<ExtendedPropertyChangedEventArgs> viewChanged)
        {
            var plotter2D = plotter as Plotter2D;
            if (plotter2D != null)
                plotter2D.Viewport.PropertyChanged -= viewChanged;
            Detach(element);
        }

        public static Panel PanelFor(Plotter plotter, AxisPlacement? placement)
        {
            switch (placement)
            {
                case AxisPlacement.Left: return plotter.LeftPanel;
                case AxisPlacement.Right: return plotter.RightPanel;
                case AxisPlacement.Bottom:
                case AxisPlacement.Top: return plotter.BottomPanel;
                default: return plotter.CentralGrid;
            }
        }
    }

    /// <summary>An element drawn in the plotter's central area that redraws as the view changes.</summary>
    public abstract class ViewportElement : FrameworkElement, IPlotterElement
    {
        public Plotter Plotter { get; private set; }

        protected Plotter2D Plotter2D { get { return Plotter as Plotter2D; } }

        public virtual void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            PlotterHost.Attach(this, plotter, null, Viewport_PropertyChanged);
            InvalidateVisual();
        }

        public virtual void OnPlotterDetaching(Plotter plotter)
        {
            PlotterHost.Detach(this, plotter, Viewport_PropertyChanged);
            Plotter = null;
        }

        private void Viewport_PropertyChanged(object sender, ExtendedPropertyChangedEventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>The transform of the plotter, or null while detached.</summary>
        protected CoordinateTransform Transform
        {
            get { return Plotter2D == null ? null : Plotter2D.Transform; }
        }
    }

    /// <summary>An element drawn over the plotter's area at the mouse while it is there.</summary>
    public abstract class MouseTrackingElement : ViewportElement
    {
        protected MouseTrackingElement()
        {
            IsHitTestVisible = false;
        }

        /// <summary>Where the mouse is over the area; none while it is elsewhere.</summary>
        protected Point? Mouse { get; private set; }

        public override void OnPlotterAttached(Plotter plotter)
        {
            base.OnPlotterAttached(plotter);
            plotter.CentralGrid.MouseMove += CentralGrid_MouseMove;
            plotter.CentralGrid.MouseLeave += CentralGrid_MouseLeave;
        }

        public override void OnPlotterDetaching(Plotter plotter)
        {
            plotter.CentralGrid.MouseMove -= CentralGrid_MouseMove;
            plotter.CentralGrid.MouseLeave -= CentralGrid_MouseLeave;
            base.OnPlotterDetaching(plotter);
        }

        /// <summary>Forgets the mouse until it moves again.</summary>
        protected void ForgetMouse()
        {
            Mouse = null;
            InvalidateVisual();
        }

        private void CentralGrid_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Mouse = e.GetPosition(this);
            InvalidateVisual();
        }

        private void CentralGrid_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ForgetMouse();
        }
    }

    /// <summary>Colours as one packed 32-bit integer: red, green, blue and alpha, a byte each.</summary>
    public static class ColorHelper
    {
        public static int ToRgba32(Color color)
        {
            return (color.R << 24) | (color.G << 16) | (color.B << 8) | color.A;
        }

        public static Color FromRgba32(int rgba)
        {
            return Color.FromArgb((byte)rgba, (byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8));
        }
    }

    /// <summary>A type of this assembly, named to find the assembly.</summary>
    public class RenderTo
    {
    }
}
