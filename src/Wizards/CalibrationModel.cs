/*
 * Holds the per-channel state for the calibration wizard: a CalibrationModel wraps one
 * CalibrationSetting and a flag marking the first entry of its unit type. CalibrationSetting keeps
 * an expected and an actual scale, and it recomputes Gain and Offset, the linear map between them,
 * whenever either scale raises a change. Changing the unit converts all four scale ends into the
 * new unit with thermocouple conversion. That conversion uses the stored thermocouple type and
 * ambient temperature, so these must be set before it runs.
 */
using System.ComponentModel;
using System.Windows;
using VelleNix;
using VelleNix.Configuration;
using VelleNix.Units;
using MTCommon;
using MTCommon.Extensions;
using Temperature = VelleNix.Units.Temperature;
using Unit = VelleNix.Units.Unit;

namespace LORRIRIA.Wizards
{
    public class CalibrationModel : WizardSettingModel
    {
        private bool _isFirstOfUnitType;
        private CalibrationSetting _setting;

        #region Public Properties

        public bool IsFirstOfUnitType
        {
            get { return _isFirstOfUnitType; }
            set
            {
                _isFirstOfUnitType = value;
                OnPropertyChanged("IsFirstOfUnitType");
            }
        }

        public CalibrationSetting Setting
        {
            get { return _setting; }
            set
            {
                _setting = value;
                OnPropertyChanged("Setting");
            }
        }

        #endregion
    }

    public class CalibrationSetting : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Gain 1 and Offset 0 form the identity map until a scale change recomputes them.
        /// </summary>
        private double _gain = 1;
        private Unit _unit;
        private double _offset;
        private Scale _expectedScale = new Scale();
        private Scale _actualScale = new Scale();

        public CalibrationSetting()
        {
            // Both scale properties are read-only, so these subscriptions stay attached to the
            // same two objects for the setting's lifetime.
            _expectedScale.PropertyChanged += Scale_PropertyChanged;
            _actualScale.PropertyChanged += Scale_PropertyChanged;
        }

        #region Public Properties

        public Unit Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }
        public double Gain
        {
            get { return _gain; }
            set
            {
                _gain = value;
                OnPropertyChanged("Gain");
            }
        }
        public double Offset
        {
            get { return _offset; }
            set
            {
                _offset = value;
                OnPropertyChanged("Offset");
            }
        }
        public Scale ExpectedScale
        {
            get { return _expectedScale; }
        }
        public Scale ActualScale
        {
            get { return _actualScale; }
        }
        #endregion

        #region internal Properties

        /// <summary>
        /// These three feed ConvertScaleUnit and, unlike the public properties, raise no change
        /// notification.
        /// </summary>
        internal ThermocoupleTypes ThermocoupleType { get; set; }
        internal double AmbientTemperature { get; set; }
        internal Temperature AmbientTemperatureUnit { get; set; }
        #endregion

        #region Private Event Handling
        private void Scale_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CalculateGainOffset();
        }
        #endregion

        internal void ConvertScaleUnit(Unit toUnit)
        {
            // From a temperature to a thermocouple voltage, each end goes through
            // ConvertReadingToVoltage with the thermocouple type and ambient temperature.
            if (_unit is Temperature && toUnit is VelleNix.Units.VoltageTC)
            {
                var from = _unit as Temperature;
                var to = toUnit as VelleNix.Units.VoltageTC;
                _expectedScale.Low = from.ConvertReadingToVoltage(_expectedScale.Low, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit, to);
                _expectedScale.High = from.ConvertReadingToVoltage(_expectedScale.High, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit, to);
                _actualScale.Low = from.ConvertReadingToVoltage(_actualScale.Low, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit, to);
                _actualScale.High = from.ConvertReadingToVoltage(_actualScale.High, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit, to);
            }
            else
            {
                // Back from a thermocouple voltage to a temperature takes the same thermocouple
                // and ambient compensation; any other pair converts plainly.
                _expectedScale.Low = _unit.Convert(_expectedScale.Low, toUnit, TemperatureConversionMethod.Thermocouple, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit);
                _expectedScale.High = _unit.Convert(_expectedScale.High, toUnit, TemperatureConversionMethod.Thermocouple, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit);
                _actualScale.Low = _unit.Convert(_actualScale.Low, toUnit, TemperatureConversionMethod.Thermocouple, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit);
                _actualScale.High = _unit.Convert(_actualScale.High, toUnit, TemperatureConversionMethod.Thermocouple, ThermocoupleType, AmbientTemperature, AmbientTemperatureUnit);
            }
            // The unit is replaced only after converting, since the conversion reads the old unit
            // from _unit.
            Unit = toUnit;
            // Recomputed once all four ends and the unit are updated, so Gain and Offset match the
            // converted scales.
            CalculateGainOffset();
        }

        private void CalculateGainOffset()
        {
            // Gain is the slope from expected to actual: expected 0..10 and actual 1..21 give
            // (21-1)/(10-0) = 2, then Offset = -2*0 + 1 = 1, so actual = Gain*expected + Offset.
            // Both pass through Round(12). Equal expected ends divide by zero and yield an
            // infinite or NaN slope.
            Gain = ((ActualScale.High - ActualScale.Low) / (ExpectedScale.High - ExpectedScale.Low)).Round(12);
            Offset = (-Gain * ExpectedScale.Low + ActualScale.Low).Round(12);
        }
    }
}
