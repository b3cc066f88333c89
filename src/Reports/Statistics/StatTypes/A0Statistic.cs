using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    [Serializable]
    public class A0Statistic : SterilizationStatistic
    {
        #region Properties

        protected override string NameResource
        {
            get { return "A0"; }
        }

        protected override string DescriptionResource
        {
            get { return "Sterilisationsäquivalent"; }
        }

        #endregion

        /// <summary>
        /// Raising OnCalculationChanged after copying the settings makes the clone report the same
        /// calculation state as a freshly edited one.
        /// </summary>
        public override object Clone()
        {
            var obj = new A0Statistic();
            obj.Tmin = Tmin;
            obj.Tref = Tref;
            obj.Z = Z;
            obj.trefSeconds = trefSeconds;
            obj.OnCalculationChanged();
            return obj;
        }
    }
}
