/*
 * Base for statistics with a lower and an upper threshold in one unit: it adds UpperThreshold,
 * fills both into formatted names, and converts both when the unit changes.
 */
using VelleNix.Units;
using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public abstract class DoubleUnitDoubleStatistic : SingleUnitDoubleStatistic
    {
        #region Properties

        public double UpperThreshold
        {
            get
            {
                return _upperThreshold;
            }
            set
            {
                if (value == _upperThreshold) { return; }
                _upperThreshold = value;
                OnPropertyChanged("UpperThreshold");
                OnCalculationChanged();
            }
        }

        /// <summary>
        /// Threshold fills {0}, UpperThreshold fills {1} and the unit label fills {2}.
        /// </summary>
        protected override string GetFormattedName(string format)
        {
            return string.Format(format, Threshold, UpperThreshold, Unit.GetLabelOrDefault());
        }

        #endregion

        #region Protected Methods

        protected override void CalculateThresholdValues(Unit oldUnit, Unit newUnit)
        {
            base.CalculateThresholdValues(oldUnit, newUnit);
            // Converted through the property, so the change is notified and OnCalculationChanged
            // runs as for any other edit of the upper threshold.
            UpperThreshold = oldUnit.Convert(UpperThreshold, newUnit);
        }

        #endregion

        private double _upperThreshold;
    }
}
