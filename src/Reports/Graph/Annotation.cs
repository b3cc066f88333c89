/*
 * Shows one note on a chart as a canvas holding a small mark, a box with the note's editable text,
 * and a line joining them. The plotter calls OnPlotterAttached, which puts the canvas in its plot
 * area, listens for viewport changes and places the parts at once. Place turns the model's data
 * position into screen pixels; it runs again on every viewport change and every change the model
 * reports. Dragging the box's border writes the model's AnnotationLocation, and the model's change
 * notice brings the box along through Place.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Research.DynamicDataDisplay;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// A note on the chart: a mark at its point and a box with its text, joined by a line. The box
    /// is dragged with the mouse; its menu deletes the note.
    /// </summary>
    public class Annotation : Canvas, IPlotterElement
    {
        private readonly AnnotationViewModel _model;
        private readonly Ellipse _mark = new Ellipse { Width = 7, Height = 7, Fill = Brushes.White, StrokeThickness = 2 };
        private readonly Line _leader = new Line { StrokeThickness = 1 };
        private readonly Border _box = new Border { BorderThickness = new Thickness(1), Background = Brushes.LightYellow, Padding = new Thickness(3) };
        private Point? _dragFrom;

        public Annotation(AnnotationViewModel model)
        {
            _model = model;
            DataContext = model;
            ClipToBounds = true;
            // The mark, the leader and the box border share the model's brush, read once here;
            // Place never sets it again.
            _mark.Stroke = _leader.Stroke = _box.BorderBrush = model.LineBrush;
            var text = new TextBox { BorderThickness = new Thickness(0), Background = Brushes.Transparent, MinWidth = 40, AcceptsReturn = true, IsReadOnly = model.IsReadOnly };
            // PropertyChanged as the trigger writes every keystroke straight back to the model's
            // AnnotationText.
            text.SetBinding(TextBox.TextProperty, new Binding("AnnotationText") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            _box.Child = text;
            Children.Add(_leader);
            Children.Add(_mark);
            Children.Add(_box);
            // Binds through the DataContext set above, so the whole note hides or shows with the
            // model's Visibility.
            SetBinding(VisibilityProperty, new Binding("Visibility"));
            _box.ContextMenu = new ContextMenu();
            // Enabled is fixed from IsReadOnly at construction, so a read-only note's menu item
            // stays greyed out.
            _box.ContextMenu.Items.Add(new MenuItem { Header = Properties.Resources.Delete, Command = model.Delete, IsEnabled = !model.IsReadOnly });
            _box.MouseLeftButtonDown += Box_MouseLeftButtonDown;
            _box.MouseMove += Box_MouseMove;
            _box.MouseLeftButtonUp += Box_MouseLeftButtonUp;
            // Any property change on the model, including AnnotationLocation written during a
            // drag, re-runs Place.
            model.PropertyChanged += Model_PropertyChanged;
        }

        public Plotter Plotter { get; private set; }

        public void OnPlotterAttached(Plotter plotter)
        {
            Plotter = plotter;
            // The canvas sits in the plot area, so the screen points from Transform line up with
            // its own coordinates.
            plotter.CentralGrid.Children.Add(this);
            ((Plotter2D)plotter).Viewport.PropertyChanged += Viewport_PropertyChanged;
            // Places the parts now, so they are right before the viewport first changes.
            Place();
        }

        public void OnPlotterDetaching(Plotter plotter)
        {
            ((Plotter2D)plotter).Viewport.PropertyChanged -= Viewport_PropertyChanged;
            plotter.CentralGrid.Children.Remove(this);
            Plotter = null;
        }

        private void Viewport_PropertyChanged(object sender, ExtendedPropertyChangedEventArgs e)
        {
            Place();
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Place();
        }

        /// <summary>The mark goes at the note's point; a note on a point has its box offset from it.</summary>
        private void Place()
        {
            // Plotter is null before attaching and after detaching, so Place does nothing then.
            var plotter = Plotter as Plotter2D;
            if (plotter == null)
                return;
            Point at = plotter.Transform.DataToScreen(_model.Position);
            // A note on a point keeps its box at an offset in pixels: a point at (100, 50) with
            // AnnotationLocation (20, -30) puts the box at (120, 20). Any other note puts its box
            // on the point itself, and the leader has no length.
            Point box = _model.IsBoundToPoint ? at + (Vector)_model.AnnotationLocation : at;
            // Centres the 7-pixel mark on the point: its left edge goes 3.5 pixels to the left of
            // it.
            SetLeft(_mark, at.X - _mark.Width / 2);
            SetTop(_mark, at.Y - _mark.Height / 2);
            _mark.Visibility = _model.IsBoundToPoint ? Visibility.Visible : Visibility.Collapsed;
            SetLeft(_box, box.X);
            SetTop(_box, box.Y);
            _leader.X1 = at.X;
            _leader.Y1 = at.Y;
            _leader.X2 = box.X;
            _leader.Y2 = box.Y;
        }

        private void Box_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press on the border itself starts a drag; a press in the TextBox has the
            // TextBox as its source, so the text stays editable.
            if (_model.IsReadOnly || !(e.OriginalSource is Border))
                return;
            _dragFrom = e.GetPosition(this);
            // Capture keeps mouse moves coming while the pointer is off the box.
            _box.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>Dragging moves the box by the mouse's move in pixels.</summary>
        private void Box_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragFrom == null)
                return;
            Point now = e.GetPosition(this);
            // The move since the last event, not since the press.
            Vector moved = now - _dragFrom.Value;
            // Resetting the start point makes each event add only its own step.
            _dragFrom = now;
            // For a note on a point the offset grows by the step: (20, -30) moved by (5, 2)
            // becomes (25, -28). For any other note it becomes this event's step taken as a point.
            _model.AnnotationLocation = _model.IsBoundToPoint ? _model.AnnotationLocation + moved : (Point)moved;
        }

        private void Box_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends only a drag that a press on this box began.
            if (_dragFrom == null)
                return;
            _dragFrom = null;
            _box.ReleaseMouseCapture();
        }
    }
}
