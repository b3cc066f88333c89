/*
 * A0 sterilization statistic: a SterilizationStatistic whose constructor loads fixed preset
 * parameters and whose result is labelled in seconds. Clone copies the four parameters one by one
 * and only then raises the calculation-changed notification, so the notification sees the copied
 * values.
 */
using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class A0Statistic : SterilizationStatistic
    {
        /// <summary>
        /// Starts from the A0 preset: 65 °C minimum, 80 °C reference, z 10, per second.
        /// </summary>
        public A0Statistic()
        {
            Tmin = 65;
            Tref = 80;
            Z = 10;
            trefSeconds = 1;
        }

        #region Properties

        protected override string NameResource
        {
            get { return "A0"; }
        }

        protected override string DescriptionResource
        {
            get { return "Sterilisationsäquivalent"; }
        }

        /// <summary>A0 is counted in seconds.</summary>
        protected override string UnitLabel
        {
            get { return LORRIRIA.Properties.Resources.SecondAbbreviation; }
        }

        #endregion

        /// <summary>
        /// A fresh instance already carries the preset, but copying keeps any values changed on the
        /// source since it was constructed.
        /// </summary>
        public override object Clone()
        {
            var clone = new A0Statistic();
            clone.Tmin = Tmin;
            clone.Tref = Tref;
            clone.Z = Z;
            clone.trefSeconds = trefSeconds;
            clone.OnCalculationChanged();
            return clone;
        }
    }
}
