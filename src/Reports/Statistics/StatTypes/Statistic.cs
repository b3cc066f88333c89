using MTCommon;
using MTCommon.Extensions;
using LORRIRIA.Reports.DSViewStates;
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// Base implementation for statistics selected in the menu.
    /// </summary>
    [Serializable]
    public abstract class Statistic : NotifyPropertyChangedBase, IComparable<Statistic>, ICloneable, IComparable
    {

        [NonSerialized]
        private EventHandler calculationChanged;
        public event EventHandler CalculationChanged
        {
            add { this.calculationChanged = (EventHandler)Delegate.Combine(this.calculationChanged, value); }
            remove { calculationChanged = (EventHandler)Delegate.Remove(this.calculationChanged, value); }
        }

        /// <summary>
        /// This will be a unique name if you want to be able to call the same stat multiple times.
        /// </summary>
        public string UniqueName
        {
            get
            {
                // Derived from the hash code, so it is unique per instance only as far as
                // GetHashCode is.
                return this.GetHashCode().ToString("X");
            }
        }

        /// <summary>
        /// This is the name without unit information.
        /// This name is used in places where the name is used to distinguish the calculation.
        /// i.e. the graph view model looks up the label to determine which statistics to put into the label.
        /// </summary>
        public virtual string Name
        {
            get
            {
                // Falls back to the resource key itself when no localized text exists, so a name
                // is never blank.
                string localizedName = LORRIRIA.Properties.StatisticsRes.ResourceManager.GetString(this.NameResource);
                if (string.IsNullOrWhiteSpace(localizedName))
                {
                    localizedName = this.NameResource;
                }
                return localizedName;
            }
        }

        /// <summary>
        /// This Description will be a friendly description that explains what the statistic does.
        /// </summary>
        public string Description
        {
            get
            {
                string localizedName = LORRIRIA.Properties.StatisticsRes.ResourceManager.GetString(this.DescriptionResource);
                if (string.IsNullOrWhiteSpace(localizedName))
                {
                    localizedName = this.DescriptionResource;
                }
                return localizedName;
            }
        }

        /// <summary>
        /// This is the name to use in the table headers or tooltips. It is a format string that
        /// has a format spot for the threshold value and a format spot for the unit.
        /// </summary>
        protected abstract string NameResource { get; }

        /// <summary>
        /// This Description will be a friendly description that explains what the statistic does.
        /// </summary>
        protected abstract string DescriptionResource { get; }

        protected static string FormatDouble(ViewStateBase view, double value, bool appendUnit)
        {
            // ValueStringFormat sets the display precision, so the result matches the view's value
            // column.
            string stringResult = string.Format(view.ValueStringFormat, value);
            if (appendUnit)
                stringResult += " " + view.Unit.Label;
            return stringResult;
        }

        protected static string FormatHighPrecisionDouble(ViewStateBase view, double value, bool appendUnit)
        {
            // Keeps two more decimals than the view precision; for example, precision 1 rounds to
            // 3 places.
            string stringResult = value.Round(view.Precision + 2).ToString();
            if (appendUnit)
                stringResult += " " + view.Unit.Label;
            return stringResult;
        }

        /// <summary>
        /// This is the method that will actually do statistic calculations.
        /// </summary>
        public abstract object GetResult(ClippedDatasetVM set, bool appendUnit);

        protected virtual void OnCalculationChanged()
        {
            if (this.calculationChanged != null)
            {
                this.calculationChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises change notices for Name and Description so bound labels reread them after a
        /// culture switch.
        /// </summary>
        internal void RefreshLocalization()
        {
            this.OnPropertyChanged("Name");
            this.OnPropertyChanged("Description");
        }

        #region Operator Overrides
        /// <summary>
        /// Creates a fresh instance of the runtime type, so any settings are lost unless a subclass
        /// overrides this.
        /// </summary>
        public virtual object Clone()
        {
            Statistic newStat = Activator.CreateInstance(GetType()) as Statistic;
            newStat.OnCalculationChanged();

            return newStat;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A null other sorts after this instance; otherwise ordering is by localized name, so it
        /// can vary with culture.
        /// </summary>
        public int CompareTo(Statistic other)
        {
            if (other == null)
                return -1;

            return this.Name.CompareTo(other.Name);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as Statistic);
        }
        #endregion
    }
}
