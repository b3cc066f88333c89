using System.Windows;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// Object containing IconAndTextHolder information
    /// </summary>
    public class ThicknessITHolder : IconAndTextHolder
    {
        private Thickness _Thickness;
        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        /// <value>
        /// The thickness.
        /// </value>
        public Thickness Thickness
        {
            get
            {
                return _Thickness;
            }
            set
            {
                // Setting the same thickness again raises no PropertyChanged, so bindings refresh
                // only on a real change.
                if (value == _Thickness)
                {
                    return;
                }
                _Thickness = value;
                OnPropertyChanged(nameof(Thickness));
            }
        }
    }
}
