/*
 * Presents one stored annotation as a marker pinned to a data point on one of a
 * DataGraphProvider's line graphs. The constructor turns the absolute point index into a graph and
 * a relative index, and reads the starting Position from that graph's data source. It then
 * subscribes to the data source, the provider and the parent graph's normaliser, so Position is
 * re-read at the same relative index and Visibility follows the provider's Visible flag. Changes
 * raised by the annotation and its VSAnnotation are re-raised under the same names, and deleting
 * removes the annotation by its absolute index.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Graph;

namespace LORRIRIA.Reports
{
    public class DGPAnnotationViewModel : AnnotationViewModel
    {

        #region Private Fields
        private DataGraphProvider _view;
        private DGPAnnotation _annotation;

        private int _RelativeIndex;
        private LineGraph _TargetGraph;
        private Point _Position;
        /// <summary>
        /// Absolute point index the annotation was made at; it is the key the delete command
        /// removes, while RelativeIndex is only used to read points.
        /// </summary>
        private readonly int _index;
        #endregion

        #region Constructor

        public DGPAnnotationViewModel(DataGraphProvider state, DGPAnnotation annotation, int index, bool isReadOnly = false) : base(state.LineBrush, true, isReadOnly)
        {
            this._view = state;
            this._index = index;

            this._annotation = annotation;

            _annotation.PropertyChanged += _annotation_PropertyChanged;
            // Both objects are listened to because AnnotationLocation and IsSticky live on the
            // annotation while AnnotationText lives on its VSAnnotation, which must not be null
            // here.
            _annotation.VSAnnotation.PropertyChanged += _annotation_PropertyChanged;

            // TargetGraph must be assigned before the next line reads the starting point from its
            // data source; that source has to implement IPointDataSource<Point>, or the casts here
            // and in the handlers throw.
            RelativeIndex = state.IndexAbsoluteToRelative(_index, out var targetGraph);
            TargetGraph = targetGraph;
            _Position = ((IPointDataSource<Point>)TargetGraph.DataSource)[RelativeIndex];

            ((IPointDataSource<Point>)TargetGraph.DataSource).DataChanged += DataSource_DataChanged;
            _view.PropertyChanged += _view_PropertyChanged;
            state.ParentGraph.Normaliser.Changed += Normaliser_Changed;
        }

        #endregion

        #region Properties

        public override bool IsSticky
        {
            get => _annotation.IsSticky;
            set => _annotation.IsSticky = value;
        }

        public int RelativeIndex
        {
            get => _RelativeIndex;
            set
            {
                if (value == _RelativeIndex)
                    return;
                _RelativeIndex = value;
                OnPropertyChanged("RelativeIndex");
            }
        }

        public LineGraph TargetGraph
        {
            get => _TargetGraph;
            set
            {
                if (value == _TargetGraph)
                    return;
                _TargetGraph = value;
                OnPropertyChanged("TargetGraph");
            }
        }

        /// <summary>
        /// Re-raised by _view_PropertyChanged whenever the provider reports a change to Visible.
        /// </summary>
        public override Visibility Visibility => !_view.Visible ? Visibility.Collapsed : Visibility.Visible;

        public override Point Position
        {
            get => _Position;
            set
            {
                if (value == _Position)
                    return;
                _Position = value;
                OnPropertyChanged("Position");
            }
        }

        public override Point AnnotationLocation
        {
            get => _annotation.AnnotationLocation;
            set => _annotation.AnnotationLocation = value;
        }

        public override string AnnotationText
        {
            get => _annotation.VSAnnotation.AnnotationText;
            set => _annotation.VSAnnotation.AnnotationText = value;
        }

        public DGPAnnotation DGPAnnotation => _annotation;

        #endregion

        protected override ICommand InitializeDeleteCommand()
        {
            // The command captures the annotation dictionary and the absolute index now, so it
            // removes whatever entry that key holds when run.
            return new DeleteCommand(_view.View.Annotations, _index);
        }

        public class DeleteCommand : ICommand
        {
            private readonly AnnotationDictionary _annotationCollection;
            private readonly int _index;

            public DeleteCommand(AnnotationDictionary annotationCollection, int index)
            {
                _annotationCollection = annotationCollection;
                _index = index;
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            /// <summary>
            /// CanExecute is always true, so there is never a change to announce and handlers are
            /// simply dropped.
            /// </summary>
            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public void Execute(object parameter)
            {
                _annotationCollection.Remove(_index);
            }
        }

        private void Normaliser_Changed(object sender, GraphRangeChangedEventArgs e)
        {
            // A normaliser change can move where the same sample is plotted, so the point is read
            // again at the unchanged relative index; Position raises nothing if the point is
            // equal.
            Position = ((IPointDataSource<Point>)TargetGraph.DataSource)[RelativeIndex];
        }

        private void _view_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
                OnPropertyChanged("Visibility");
        }

        private void _annotation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A property name raised by either object is re-raised unchanged, which reaches the
            // pass-through properties here only where the names match.
            OnPropertyChanged(e.PropertyName);
        }

        private void DataSource_DataChanged(object sender, EventArgs e)
        {
            Position = ((IPointDataSource<Point>)TargetGraph.DataSource)[RelativeIndex];
        }
    }
}
