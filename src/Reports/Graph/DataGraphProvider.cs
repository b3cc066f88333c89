/*
 * Draws one report view as a line on a chart and keeps that line in step with the view and with
 * the graph's normaliser. Setting ParentGraph runs Attach. Attach builds the point source, the
 * LineGraph and the list of note elements, subscribes to the view's and the normaliser's events,
 * and registers the line with the normaliser. Detach undoes this. The Plotter setter moves the
 * line and its notes from one plotter to another. It reads _chart without a check, so ParentGraph
 * must be set first. Only the view, the packed colour and the thickness are serialized. A loaded
 * provider has no chart until ParentGraph is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LORRIRIA.Reports.DSViewStates;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// One plotted line of a graph: a report view drawn on the plotter of its axis, with its
    /// colour, thickness and visibility, its values normalised by its unit group, and the notes on
    /// its points.
    /// </summary>
    [Serializable]
    public class DataGraphProvider : DatasetNormalisedView, ISerializable, IReportModifications
    {
        // Kept packed, so the class holds no WPF value and loads where WPF does not.
        private int _lineColor = 0x000000FF;
        private double _lineThickness = 1;
        /// <summary>
        /// The chart fields are not serialized, so they stay null after loading until Attach fills
        /// them.
        /// </summary>
        [NonSerialized] private MTGraph _parentGraph;
        [NonSerialized] private NormalisedDataSource _dataSeries;
        [NonSerialized] private ChartParts _chart;

        public DataGraphProvider(MTGraph parentGraph, ViewStateBase view)
            : base(view)
        {
            ParentGraph = parentGraph;
        }

        /// <summary>
        /// The loading constructor leaves ParentGraph unset. Setting it afterwards builds the chart
        /// and registers the line.
        /// </summary>
        protected DataGraphProvider(SerializationInfo info, StreamingContext context)
            : base((ViewStateBase)info.GetValue("View", typeof(ViewStateBase)))
        {
            // The keys must match the ones GetObjectData writes.
            _lineColor = info.GetInt32("LineColor");
            _lineThickness = info.GetDouble("LineThickness");
        }

        /// <summary>
        /// Virtual, so a subclass can add its own values after these three.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("View", View, typeof(ViewStateBase));
            info.AddValue("LineColor", _lineColor);
            info.AddValue("LineThickness", _lineThickness);
        }

        /// <summary>
        /// Raised when a click on the line selects a reading; it carries that reading's index.
        /// </summary>
        public event EventHandler<GraphSelectionChangedEventArgs> GraphSelectionChanged;

        private bool _modified;

        /// <summary>Whether the line's look was changed.</summary>
        public bool Modified
        {
            get { return _modified; }
            // Raises the change notice on every set, even when the value is the same.
            private set
            {
                _modified = value;
                OnPropertyChanged("Modified");
            }
        }

        /// <summary>The graph the line is in; setting it registers the line with its normaliser.</summary>
        public MTGraph ParentGraph
        {
            get { return _parentGraph; }
            set
            {
                // Setting the same graph again does nothing, so the line is never subscribed
                // twice.
                if (_parentGraph == value)
                    return;
                _parentGraph = value;
                // Setting null only clears the field; the subscriptions stay until Detach.
                if (value != null)
                    Attach(value);
            }
        }

        /// <summary>Makes the line and registers it with the graph's normaliser.</summary>
        private void Attach(MTGraph value)
        {
            // Each Attach builds a new point source and a new line.
            _dataSeries = new NormalisedDataSource(this);
            _chart = new ChartParts();
            _chart.Line = new LineGraph(_dataSeries) { Stroke = LineBrush, StrokeThickness = _lineThickness };
            _chart.Line.MouseLeftButtonDown += Line_MouseLeftButtonDown;
            _chart.Annotations = new List<Annotation>();
            View.PropertyChanged += View_PropertyChanged;
            View.ViewPointsChanged += View_ViewPointsChanged;
            View.Annotations.CollectionChanged += Annotations_CollectionChanged;
            value.Normaliser.Changed += Normaliser_Changed;
            // Registers the line's unit and range with the normaliser.
            value.Normaliser.GetGainOffset(this);
        }

        /// <summary>The line's points: times in UTC ticks, values normalised.</summary>
        public IPointDataSource<Point> DataSeries
        {
            get { return _dataSeries; }
        }

        /// <summary>The plotter of the line's axis; the line moves with it.</summary>
        public ChartPlotter Plotter
        {
            // Null until Attach has built the chart parts.
            get { return _chart == null ? null : _chart.Plotter; }
            set
            {
                if (_chart.Plotter == value)
                    return;
                // Takes the line and its notes off the old plotter, so they never sit in two
                // plotters at once.
                if (_chart.Plotter != null)
                    RemoveFromPlotter();
                _chart.Plotter = value;
                if (_chart.Plotter != null)
                {
                    // Matches the view's visibility before the line is added.
                    _chart.Line.Visibility = Visible ? Visibility.Visible : Visibility.Collapsed;
                    _chart.Plotter.Children.Add(_chart.Line);
                    foreach (Annotation annotation in _chart.Annotations)
                        _chart.Plotter.Children.Add(annotation);
                    // Note elements are built only the first time the line gets a plotter. Later
                    // moves reuse them, and AddAnnotations needs a plotter to build any.
                    if (_chart.Annotations.Count == 0)
                        AddAnnotations(View.Annotations.Values);
                }
                // Also raised when the plotter is set to null.
                OnPropertyChanged("Plotter");
            }
        }

        public bool Visible
        {
            get { return View.Visible; }
            set { View.Visible = value; }
        }

        public Color LineColor
        {
            get { return ColorHelper.FromRgba32(_lineColor); }
            set
            {
                // Compares the unpacked colours, so setting the same colour marks nothing as
                // modified.
                if (LineColor == value)
                    return;
                _lineColor = ColorHelper.ToRgba32(value);
                // Before Attach the colour is only stored, and Attach reads it through LineBrush.
                if (_chart != null)
                    _chart.Line.Stroke = LineBrush;
                Modified = true;
                OnPropertyChanged("LineColor");
                OnPropertyChanged("LineBrush");
                OnPropertyChanged("VisualParams");
            }
        }

        public SolidColorBrush LineBrush
        {
            // A new brush is made on every read, from the packed colour.
            get { return new SolidColorBrush(LineColor); }
        }

        public double LineThickness
        {
            get { return _lineThickness; }
            set
            {
                if (_lineThickness == value)
                    return;
                _lineThickness = value;
                if (_chart != null)
                    _chart.Line.StrokeThickness = value;
                Modified = true;
                OnPropertyChanged("LineThickness");
                OnPropertyChanged("VisualParams");
            }
        }

        /// <summary>The rectangle that holds the whole line.</summary>
        public DataRect ZoomBox
        {
            // An empty rectangle before Attach.
            get { return _chart == null ? new DataRect() : _chart.Line.DataBounds; }
        }

        /// <summary>Registers the view's current unit and range with the normaliser again.</summary>
        public void UpdateGainOffset()
        {
            // Does nothing before Attach.
            if (_parentGraph != null)
                _parentGraph.Normaliser.GetGainOffset(this);
        }

        /// <summary>Draws the line again from the view's values.</summary>
        public void Refresh()
        {
            if (_dataSeries != null)
                _dataSeries.Refresh();
        }

        /// <summary>
        /// The place of a reading of the view in its plotted line, and that line. One line holds
        /// every reading of a view, so the place is the reading's own.
        /// </summary>
        public int IndexAbsoluteToRelative(int index, out LineGraph line)
        {
            // There is no mapping: reading 12 is place 12 in the one line.
            line = _chart == null ? null : _chart.Line;
            return index;
        }

        /// <summary>Takes the line off the graph and the normaliser.</summary>
        public void Detach()
        {
            // The Plotter getter is null-safe, so this works even when nothing was attached.
            if (Plotter != null)
                RemoveFromPlotter();
            // A provider that was never attached, or was already detached, stops here, so Detach
            // can run twice.
            if (_parentGraph == null)
                return;
            View.PropertyChanged -= View_PropertyChanged;
            View.ViewPointsChanged -= View_ViewPointsChanged;
            View.Annotations.CollectionChanged -= Annotations_CollectionChanged;
            _parentGraph.Normaliser.Changed -= Normaliser_Changed;
            _parentGraph.Normaliser.DeRegisterDataGraph(this);
            // The elements are already off the plotter, so clearing the list drops the last
            // references to them.
            _chart.Annotations.Clear();
            // With the graph cleared, setting ParentGraph again runs Attach afresh.
            _parentGraph = null;
        }

        private void RemoveFromPlotter()
        {
            // Callers check that a plotter is set before calling this.
            _chart.Plotter.Children.Remove(_chart.Line);
            foreach (Annotation annotation in _chart.Annotations)
                _chart.Plotter.Children.Remove(annotation);
        }

        private void View_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Visible":
                    if (_chart != null)
                        _chart.Line.Visibility = Visible ? Visibility.Visible : Visibility.Collapsed;
                    OnPropertyChanged("Visible");
                    break;
                // Normalised values depend on the unit, so the line registers again with the
                // normaliser before it redraws.
                case "Unit":
                    UpdateGainOffset();
                    Refresh();
                    OnPropertyChanged("View");
                    break;
            }
        }

        private void View_ViewPointsChanged(object sender, ViewPointsChangedEventArgs e)
        {
            // Tells the normaliser the view's values have changed, then redraws.
            if (_parentGraph != null)
                _parentGraph.Normaliser.GraphRangeChanged(this);
            Refresh();
        }

        private void Normaliser_Changed(object sender, GraphRangeChangedEventArgs e)
        {
            // Only lines whose unit has the same base as the changed group redraw. A missing unit
            // on either side skips the redraw.
            if (e.Unit != null && View.Unit != null && e.Unit.Base == View.Unit.Base)
                Refresh();
        }

        /// <summary>A click on the line selects the reading nearest the mouse.</summary>
        private void Line_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_chart.Plotter == null)
                return;
            // The mouse position in the plot area, turned into data coordinates whose X is UTC
            // ticks.
            Point data = _chart.Plotter.Transform.ScreenToData(e.GetPosition(_chart.Plotter.CentralGrid));
            // The nearest reading by time alone; -1 when the view has no times.
            int index = _dataSeries.NearestIndex(data.X);
            View.SelectedIndex = index;
            GraphSelectionChanged?.Invoke(this, new GraphSelectionChangedEventArgs(index));
            e.Handled = true;
        }

        private void Annotations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                // Items of the notes collection arrive as pairs of an int key and the note.
                foreach (KeyValuePair<int, DGPAnnotation> pair in e.OldItems)
                {
                    // Finds the element whose view model holds this very note.
                    Annotation annotation = _chart.Annotations.FirstOrDefault(a => ((DGPAnnotationViewModel)a.DataContext).DGPAnnotation == pair.Value);
                    // A note added while the line had no plotter never got an element, so there is
                    // nothing to remove.
                    if (annotation == null)
                        continue;
                    _chart.Annotations.Remove(annotation);
                    if (_chart.Plotter != null)
                        _chart.Plotter.Children.Remove(annotation);
                }
            }
            if (e.NewItems != null)
                AddAnnotations(e.NewItems.Cast<KeyValuePair<int, DGPAnnotation>>().Select(p => p.Value));
        }

        private void AddAnnotations(IEnumerable<DGPAnnotation> annotations)
        {
            // Without a plotter no elements are made. The Plotter setter builds them once a
            // plotter is set.
            if (_chart.Plotter == null)
                return;
            // Loops over a copy, not over the live collection.
            foreach (DGPAnnotation note in annotations.ToArray())
            {
                // Each element gets the note's reading index and the graph's read-only flag.
                var annotation = new Annotation(new DGPAnnotationViewModel(this, note, note.VSAnnotation.Index, _parentGraph.IsReadOnly));
                _chart.Annotations.Add(annotation);
                _chart.Plotter.Children.Add(annotation);
            }
        }

        /// <summary>
        /// The line's parts on the chart, held apart so the provider holds no WPF element itself.
        /// </summary>
        private sealed class ChartParts
        {
            public ChartPlotter Plotter;
            public LineGraph Line;
            public List<Annotation> Annotations;
        }

        /// <summary>The view's readings as plotted points: UTC ticks against normalised values.</summary>
        private sealed class NormalisedDataSource : IPointDataSource<Point>
        {
            private readonly DataGraphProvider _provider;

            public NormalisedDataSource(DataGraphProvider provider)
            {
                _provider = provider;
            }

            public event EventHandler DataChanged;

            public Point this[int index]
            {
                get
                {
                    ViewStateBase view = _provider.View;
                    // X is the reading's time in UTC ticks and Y its normalised value; without a
                    // gain and offset Y is the raw value.
                    return new Point(view.Time[index].ToUniversalTime().Ticks, _provider.Normalise(view.Values[index].Value));
                }
            }

            public IEnumerable<Point> GetPoints()
            {
                // Uses the shorter of the two lists, so the indexer never reads past either one.
                int count = Math.Min(_provider.View.Time.Count, _provider.View.Values.Count);
                for (int i = 0; i < count; i++)
                    yield return this[i];
            }

            /// <summary>
            /// A linear scan. With times at ticks 100, 200 and 300, a request for 240 gives
            /// distances 140, 40 and 60, so it returns 1. A tie keeps the earlier reading, because
            /// the comparison is strict.
            /// </summary>
            public int NearestIndex(double ticks)
            {
                IList<DateTime> time = _provider.View.Time;
                int best = -1;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < time.Count; i++)
                {
                    double distance = Math.Abs(time[i].ToUniversalTime().Ticks - ticks);
                    if (distance < bestDistance)
                    {
                        best = i;
                        bestDistance = distance;
                    }
                }
                return best;
            }

            public void Refresh()
            {
                // Raising DataChanged is how the line learns to redraw.
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
