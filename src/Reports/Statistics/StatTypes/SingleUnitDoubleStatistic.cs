/*
 * Keeps a statistic's threshold tied to a unit. Assigning a new Unit converts the stored threshold
 * from the old unit to the new one when the old unit lists the new one as convertible. It then
 * raises the Unit property change and a calculation change. SetUnitDefault fills the unit only
 * while it is still null, and a change from null never converts, so the threshold number stays as
 * entered.
 */
using VelleNix.Units;
using LORRIRIA.Helper_Classes;
using System;
using System.Linq;
using System.Text;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// A statistic with a single threshold value that is expressed in a unit.
    /// </summary>
    [Serializable]
    public abstract class SingleUnitDoubleStatistic : SingleDoubleStatistic, ISetUnitDefault
    {
        private Unit _Unit;
        public Unit Unit
        {
            get { return this._Unit; }
            set
            {
                // Reassigning the same unit returns here, so no conversion and no notification
                // happens.
                if (value == this._Unit)
                    return;

                var oldUnit = this._Unit;
                this._Unit = value;

                // Conversion runs before the notifications so that listeners read a threshold
                // already expressed in the new unit.
                this.ConvertThresholds(oldUnit, value);

                this.OnPropertyChanged("Unit");
                this.OnCalculationChanged();
            }
        }
        #region Overrides
        protected override string GetFormattedName(string format)
        {
            return string.Format(format, this.Threshold, this.Unit.GetLabelOrDefault());
        }
        #endregion

        #region Methods
        private void ConvertThresholds(Unit oldUnit, Unit newUnit)
        {
            if (oldUnit == null || newUnit == null)
                return;

            if (!oldUnit.ConversionTypes.Contains(newUnit.Type) && !oldUnit.AllConversionsEU().Contains(newUnit))
                return;

            this.CalculateThresholdValues(oldUnit, newUnit);
        }

        protected virtual void CalculateThresholdValues(Unit oldUnit, Unit newUnit)
        {
            this.Threshold = oldUnit.Convert(this.Threshold, newUnit);
        }
        #endregion

        #region ISetUnitDefault
        public void SetUnitDefault(Unit toSet)
        {
            if (this.Unit != null)
                return;

            this.Unit = toSet;
        }
        #endregion
    }
}
