using System.ComponentModel;
using System.Runtime.Serialization;
using LORRIRIA.Reports.DSViewStates;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// A value line at a value worked out from series of the graph (their maximum, their mean
    /// kinetic temperature, …): worked out again whenever those series change.
    /// </summary>
    public abstract class CalculatedValueLine : ValueLine
    {
        protected CalculatedValueLine()
        {
        }

        protected CalculatedValueLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The value, in the line's unit; NaN when there is none.</summary>
        protected abstract double GetCalculatedValue();

        /// <summary>Decides whether the series let the line be shown.</summary>
        protected abstract void UpdateCanBeVisible();

        /// <summary>Works the value out again and moves the line to it.</summary>
        protected void OnCalculationChanged()
        {
            OnDisplayValueChanged(GetCalculatedValue());
        }

        protected void channel_ViewPointsChanged(object sender, ViewPointsChangedEventArgs e)
        {
            OnCalculationChanged();
        }

        protected void channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Visible":
                    UpdateCanBeVisible();
                    OnCalculationChanged();
                    break;
                case "Unit":
                    Unit = ((ViewStateBase)sender).Unit;
                    UpdatePrecisionResolution();
                    OnCalculationChanged();
                    break;
            }
        }
    }
}
