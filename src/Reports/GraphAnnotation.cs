/*
 * Holds an annotation's text and position as a serializable model; each setter returns early on an
 * equal value and otherwise stores it and raises a change notification named after the property.
 */
using System;
using System.Windows;
using MTCommon;

namespace LORRIRIA.Reports
{
    [Serializable]
    public partial class GraphAnnotation : NotifyPropertyChangedBase
    {
        private string _annotationText;

        /// <summary>
        /// Defaults to (0, 0) until set; GraphAnnotationViewModel.AnnotationLocation writes it in
        /// chart data coordinates.
        /// </summary>
        private Point _position;

        public GraphAnnotation(string annotation)
        {
            _annotationText = annotation;
        }

        public string AnnotationText
        {
            get { return _annotationText; }
            set
            {
                if (value == _annotationText)
                    return;
                _annotationText = value;
                OnPropertyChanged("AnnotationText");
            }
        }

        public Point Position
        {
            get { return _position; }
            set
            {
                if (value == _position)
                    return;
                _position = value;
                OnPropertyChanged("Position");
            }
        }
    }
}
