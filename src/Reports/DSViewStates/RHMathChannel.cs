/*
 * Derives relative humidity in percent from the humidity-ratio pipeline of its base class. The
 * constructor fixes the title, the base unit and the displayed unit to the RH unit, then derives
 * precision and resolution from that unit's rounding digits. ValidateUnit accepts only the RH unit
 * type or a type the RH unit lists as convertible. UpdateUnit uses it to change only the displayed
 * Unit, while ViewBaseUnit stays RH.
 */
using System;
using System.Linq;
using System.Text;

using VelleNix;
using VelleNix.Units;

namespace LORRIRIA.Reports.DSViewStates
{
    [Serializable]
    public class RHMathChannel : HumidityRatioMathChannel
    {
        /// <summary>
        /// Reference unit for every check and conversion here; it remains the view base unit even
        /// after the displayed Unit changes.
        /// </summary>
        private readonly Unit _defaultUnit = VelleNix.Units.HumidityRH.Instance;

        public RHMathChannel()
            : base()
        {
            Title = VelleNix.Properties.UnitsRes.RelativeHumidityDesc;
            ViewBaseUnit = _defaultUnit;
            Unit = _defaultUnit;
            UpdatePrecisionResolution();
        }

        protected RHMathChannel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        public override string Description
        {
            get
            {
                return LORRIRIA.Properties.MathChannelRes.RHChannelDesc;
            }
        }

        protected override void UpdatePrecisionResolution()
        {
            // defaults
            var roundDigits = ((Unit == null) ? 2 : Unit.RoundDigits);
            // Precision and resolution both follow from the rounding digits, which default to 2
            // when no unit is set.
            ViewStateBase.PrecisionResolution digits = new ViewStateBase.PrecisionResolution(roundDigits);

            Precision = digits.GetPrecision();
            Resolution = digits.GetResolution();
        }

        protected override bool ValidateUnit(Unit newUnit)
        {
            // null means determine and set from device
            if (newUnit == null)
                return false;

            if (newUnit.Type == this._defaultUnit.Type)
                return true;

            return _defaultUnit.ConversionTypes.Contains(newUnit.Type);
        }

        /// <summary>
        /// Returns true only when viewUnit passes ValidateUnit and differs from the current Unit;
        /// baseUnit is not used.
        /// </summary>
        protected override bool UpdateUnit(Unit baseUnit, Unit viewUnit)
        {
            ViewBaseUnit = _defaultUnit;

            // validate viewUnit and make sure it has changed
            var updated = ValidateUnit(viewUnit) && viewUnit != Unit;
            if (updated)
                Unit = viewUnit;

            return updated;
        }

        protected override double ConvertFromHumidityRatio(double humidityRatio, double dryBulbTemperatureCelsius, double wetBulbTemperatureCelsius, double pressurePascals)
        {
            // The calculator result is scaled by 100, so 0.45 becomes 45.0 before any conversion
            // out of the RH unit.
            double relativeHumidity = _calc.GetRelHumFromHumRatio(dryBulbTemperatureCelsius, humidityRatio, pressurePascals) * 100.0;

            // if one unit has changed, convert all units
            if (Unit != _defaultUnit)
                relativeHumidity = _defaultUnit.Convert(relativeHumidity, Unit, dryBulbTemperatureCelsius, TemperatureC.Instance);

            return relativeHumidity;
        }
    }
}
