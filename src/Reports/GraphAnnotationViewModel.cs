/*
 * Adapts a GraphAnnotation to the AnnotationViewModel base for display on an MTGraph chart. Text
 * and position read and write straight through to the model, so the model is the only stored state
 * besides stickiness. Moves arrive as screen-pixel offsets through AnnotationLocation and are
 * converted back to data coordinates with the chart viewport transform. Deletion removes the model
 * from the graph's annotation list.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LORRIRIA.Reports.Graph;
using Microsoft.Research.DynamicDataDisplay;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// ViewModel for a Line Graph Annotation.
    /// </summary>
    public class GraphAnnotationViewModel : AnnotationViewModel
    {
        #region Constructors

        public GraphAnnotationViewModel(MTGraph graph, GraphAnnotation annotation)
            : base(Brushes.Black, false, false)
        {
            _graph = graph;
            _annotation = annotation;
        }
        #endregion Constructors

        #region Properties

        private MTGraph _graph;
        private GraphAnnotation _annotation;

        public override bool IsSticky
        {
            get
            {
                return _isSticky;
            }
            set
            {
                if (_isSticky == value)
                    return;

                _isSticky = value;
                OnPropertyChanged("IsSticky");
            }
        }

        /// <summary>
        /// Annotations start sticky; the setter notifies only on a change.
        /// </summary>
        private bool _isSticky = true;

        public override Visibility Visibility
        {
            get { return Visibility.Visible; }
        }

        public override Point Position
        {
            get { return _annotation.Position; }
            set
            {
                // Equal points return early, so no notification is raised here.
                if (_annotation.Position == value)
                    return;
                _annotation.Position = value;
                OnPropertyChanged("Position");
            }
        }

        public override Point AnnotationLocation
        {
            get
            {
                // Reads always give the origin, so each assigned value acts as a relative offset
                // rather than an absolute location.
                return new Point(0, 0);
            }
            set
            {
                var chart = _graph.Chart;
                var viewport = chart.Viewport;
                var transform = viewport.Transform;
                // Example: a position shown at screen (100, 50) with offset (5, -3) moves to
                // screen (105, 47), which is then converted back so the stored position stays in
                // data units.
                var screen = Position.DataToScreen(transform);
                var newScreen = new Point(screen.X + value.X, screen.Y + value.Y);

                Position = newScreen.ScreenToData(transform);
            }
        }


        public override string AnnotationText
        {
            get { return _annotation.AnnotationText; }
            set
            {
                // No equality check here; the model skips unchanged text and raises its own
                // notification, but this view model raises none.
                _annotation.AnnotationText = value;
            }
        }

        public GraphAnnotation Annotation
        {
            get { return _annotation; }
        }

        #endregion Properties

        #region Commands

        protected override ICommand InitializeDeleteCommand()
        {
            return new DeleteAnnotationCommand(_graph.Annotations, _annotation);
        }

        public class DeleteAnnotationCommand : ICommand
        {
            public DeleteAnnotationCommand(System.Collections.Generic.IList<GraphAnnotation> annotations, GraphAnnotation annotation)
            {
                _annotations = annotations; _annotation = annotation;
            }
            private readonly System.Collections.Generic.IList<GraphAnnotation> _annotations;
            private readonly GraphAnnotation _annotation;
            public bool CanExecute(object parameter) { return true; }
            public event System.EventHandler CanExecuteChanged { add { } remove { } }
            /// <summary>
            /// Removes only while the annotation is still listed, so executing again does nothing.
            /// </summary>
            public void Execute(object parameter) { if (_annotations.Contains(_annotation)) _annotations.Remove(_annotation); }
        }
        #endregion Commands
    }
}
