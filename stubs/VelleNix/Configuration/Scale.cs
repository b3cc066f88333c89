// Stand-in for VelleNix.Configuration.Scale (the VelleNix device SDK, not available): a low and a
// high value, as the two points of a calibration.
using System.ComponentModel;

namespace VelleNix.Configuration
{
    public class Scale : INotifyPropertyChanged
    {
        private double _low;
        private double _high;

        public event PropertyChangedEventHandler PropertyChanged;

        public double Low
        {
            get { return _low; }
            set
            {
                if (_low == value)
                    return;
                _low = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Low)));
            }
        }

        public double High
        {
            get { return _high; }
            set
            {
                if (_high == value)
                    return;
                _high = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(High)));
            }
        }
    }
}
