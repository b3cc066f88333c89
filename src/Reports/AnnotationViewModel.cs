/*
 * Abstract base view model for one annotation. It exposes a line brush that raises change
 * notifications, plus bound-to-point and read-only flags that are fixed when the object is built.
 * It creates its delete command lazily through a hook that the subclass provides. Subclasses
 * supply the position, anchor location, text, stickiness and visibility.
 */
using MTCommon;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace LORRIRIA.Reports
{
    public abstract class AnnotationViewModel : NotifyPropertyChangedBase
    {
        #region Fields

        private ICommand _delete;
        private bool _isBoundToPoint;
        private bool _isReadOnly;

        #endregion

        public abstract bool IsSticky { get; set; }
        public abstract Visibility Visibility { get; }
        public abstract Point Position { get; set; }
        public abstract Point AnnotationLocation { get; set; }
        public abstract String AnnotationText { get; set; }

        /// <summary>
        /// The Black initializer is always replaced by the constructor's lineBrush argument.
        /// </summary>
        private Brush _LineBrush = Brushes.Black;

        public AnnotationViewModel(Brush lineBrush, bool boundtoPoint, bool isReadOnly)
        {
            _LineBrush = lineBrush;
            _isBoundToPoint = boundtoPoint;
            _isReadOnly = isReadOnly;
        }

        public Brush LineBrush
        {
            get { return _LineBrush; }
            set
            {
                // This is a reference comparison, so assigning the same brush object returns
                // without raising LineBrush.
                if (value == _LineBrush)
                    return;
                _LineBrush = value;
                OnPropertyChanged("LineBrush");
            }
        }

        public bool IsBoundToPoint
        {
            get { return _isBoundToPoint; }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        public ICommand Delete
        {
            get
            {
                // The hook runs on the first read and its command is cached, so later reads return
                // the same instance unless the hook returned null.
                if (_delete == null)
                {
                    _delete = InitializeDeleteCommand();
                }
                return _delete;
            }
        }

        /// <summary>
        /// Subclasses build the command that the Delete property hands out and caches.
        /// </summary>
        protected abstract ICommand InitializeDeleteCommand();
    }
}
