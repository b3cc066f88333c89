/*
 * A serializable, change-notifying pair of a name and a temperature threshold, where thresholds
 * assigned through the setter are rounded to two decimals.
 */
using MTCommon;
using System;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Models a single named temperature threshold.
    /// </summary>
    [Serializable]
    public sealed class CoolingFlag : NotifyPropertyChangedBase
    {
        #region Fields

        private string _name;
        private double _threshold;

        #endregion

        #region Constructors

        public CoolingFlag(string name, double threshold)
        {
            _name = name;
            // The constructor stores the threshold exactly as given: no rounding and no
            // notification.
            _threshold = threshold;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                // An equal name returns early, so no Name notification is raised.
                if (_name.Equals(value))
                    return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public double Threshold
        {
            get { return _threshold; }
            set
            {
                // The check uses the unrounded input, so assigning 1.234 while 1.23 is stored
                // still stores 1.23 and raises a notification.
                if (_threshold == value)
                    return;
                // Math.Round with no mode argument rounds midpoints to even.
                _threshold = Math.Round(value, 2);
                OnPropertyChanged(nameof(Threshold));
            }
        }

        #endregion

    } // class CoolingFlag

} // namespace LORRIRIA.Reports
