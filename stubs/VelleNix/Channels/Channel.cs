// Stand-in for VelleNix.Channels.Channel (the VelleNix device SDK, not available): one measuring
// channel of a logger, with its units, its enabled state and its calibration.
using System;
using System.ComponentModel;
using VelleNix.Units;

namespace VelleNix.Channels
{
    public class Channel : INotifyPropertyChanged
    {
        private bool _enabled = true;
        private double _gain = 1.0;
        private double _offset;
        private Unit _calibrationUnit;

        internal Channel(string name, string description, Unit sensorUnit, Unit displayUnit, bool canBeDisabled)
        {
            Name = name;
            Description = description;
            SensorUnit = sensorUnit;
            DisplayUnit = displayUnit;
            CanBeDisabled = canBeDisabled;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; }

        public string Description { get; }

        /// <summary>The unit the channel measures in.</summary>
        public Unit SensorUnit { get; }

        /// <summary>The unit the channel's readings are shown in.</summary>
        public virtual Unit DisplayUnit { get; }

        public bool CanBeDisabled { get; }

        /// <summary>The step of the channel's readings in its display unit.</summary>
        public double Resolution
        {
            get { return Math.Pow(10, -DisplayUnit.RoundDigits); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                if (!value && !CanBeDisabled)
                    throw new InvalidOperationException("This channel can't be disabled.");
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        /// <summary>The engineering unit the channel is shown in; null when it has none.</summary>
        public EngineeringUnit EngineeringUnit { get; }

        /// <summary>The alarms the logger raises on this channel; null when it has none.</summary>
        public AlarmSettings AlarmSettings { get; internal set; }

        /// <summary>How the channel is configured for alarms; null when it can't raise any.</summary>
        public AlarmSettingsParameter AlarmSettingsConfigParameter { get; internal set; }

        public virtual bool HasThermocouple
        {
            get { return false; }
        }

        /// <summary>
        /// The calibration: a reading r of the uncalibrated channel, in the calibration unit, is
        /// Gain * t + Offset for the true value t.
        /// </summary>
        public double Gain
        {
            get { return _gain; }
        }

        public double Offset
        {
            get { return _offset; }
        }

        public Unit CalibrationUnit
        {
            get { return _calibrationUnit ?? DisplayUnit; }
        }

        internal void SetCalibration(double gain, double offset, Unit unit)
        {
            if (gain == 0 || double.IsNaN(gain) || double.IsInfinity(gain))
                throw new ArgumentOutOfRangeException(nameof(gain), gain, "The gain must be a finite number other than 0.");
            _gain = gain;
            _offset = offset;
            _calibrationUnit = unit;
            OnPropertyChanged(nameof(Gain));
            OnPropertyChanged(nameof(Offset));
            OnPropertyChanged(nameof(CalibrationUnit));
        }

        /// <summary>
        /// The calibrated value, in the display unit, of an uncalibrated value in the sensor unit.
        /// </summary>
        internal virtual double Calibrate(double sensorValue, double coldJunctionCelsius)
        {
            double measured = SensorUnit.Convert(sensorValue, CalibrationUnit);
            return CalibrationUnit.Convert((measured - _offset) / _gain, DisplayUnit);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
