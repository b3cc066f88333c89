using System;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// A statistic with one threshold value, named with it once set.
    /// </summary>
    [Serializable]
    public abstract class SingleDoubleStatistic : Statistic
    {
        private double _threshold;

        public double Threshold
        {
            get { return _threshold; }
            set
            {
                if (value == _threshold)
                    return;
                _threshold = value;
                OnPropertyChanged("Threshold");
                OnCalculationChanged();
            }
        }

        /// <summary>
        /// The format of the name with the threshold, as a resource key.
        /// </summary>
        protected abstract string FormattedNameResource { get; }

        /// <summary>
        /// The name with the threshold filled in; the key itself is the format when no resource
        /// holds it, as for Name.
        /// </summary>
        public string FormattedName
        {
            get
            {
                string format = LORRIRIA.Properties.StatisticsRes.ResourceManager.GetString(FormattedNameResource);
                return GetFormattedName(string.IsNullOrWhiteSpace(format) ? FormattedNameResource : format);
            }
        }

        protected virtual string GetFormattedName(string format)
        {
            return string.Format(format, Threshold);
        }

        protected override void OnCalculationChanged()
        {
            OnPropertyChanged("FormattedName");
            base.OnCalculationChanged();
        }
    }
}
