using System;
using MTCommon;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// ViewModel of <see cref="HorizontalScaleInfo"/>
    /// for editing the horizontal scale
    /// </summary>
    public sealed class HorizontalScaleInfoVM : NotifyPropertyChangedBase
    {
        private readonly HorizontalScaleInfo _scale;
        private readonly bool _isEnabled;
        private readonly string _dateTimeFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="LORRIRIA.Reports.Graph.HorizontalScaleInfoVM"/> class.
        /// </summary>
        public HorizontalScaleInfoVM(HorizontalScaleInfo scale, bool enabled)
        {
            // The display format is read once at construction, so a later change of the format
            // setting is not seen by this instance.
            _dateTimeFormat = Helpers.GetDateTimeFormat();

            // The scale is shared rather than copied, so edits here change the scale that the
            // graph uses.
            _scale = scale;
            _isEnabled = enabled;
        }

        /// <summary>
        /// The format to use when displaying date/time on the control.
        /// </summary>
        public string DateTimeFormat
        {
            get { return _dateTimeFormat; }
        }

        /// <summary>
        /// Start time of the horizontal scale
        /// </summary>
        public DateTime Start
        {
            get { return _scale.Start; }
            set
            {
                // The model raises its own notification only when the value changes. This view
                // model raises "Start" on every set, even when the value is unchanged.
                _scale.Start = value;
                OnPropertyChanged("Start");
            }
        }

        /// <summary>
        /// End time of the horizontal scale
        /// </summary>
        public DateTime End
        {
            get { return _scale.End; }
            set
            {
                _scale.End = value;
                OnPropertyChanged("End");
            }
        }

        /// <summary>
        /// Returns a value indicating if the editing is enabled
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
        }
    }
}
