using System;
using System.Linq;
using System.Runtime.Serialization;
using LORRIRIA.Properties;
using VelleNix.Units;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// A value line at a value the user gives, in a unit of the graph's series. The value is kept
    /// in its base unit too, so it follows when the unit changes; the line can be dragged.
    /// </summary>
    [Serializable]
    public sealed class FixedValueLine : ValueLine
    {
        private double _baseValue;

        public FixedValueLine()
        {
            CanBeVisible = true;
        }

        private FixedValueLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CanBeVisible = true;
            BaseUnit = (Unit)info.GetValue("BaseUnit", typeof(Unit));
            _baseValue = info.GetDouble("BaseValue");
            Unit = (Unit)info.GetValue("Unit", typeof(Unit));
        }

        public override string Name
        {
            get { return LineManagementRes.FixedValueName; }
        }

        public override string Description
        {
            get { return LineManagementRes.FixedValueDesc; }
        }

        protected override bool CanDrag
        {
            get { return true; }
        }

        /// <summary>The unit the value is kept in.</summary>
        public Unit BaseUnit { get; set; }

        /// <summary>The value, in the line's unit.</summary>
        public double Value
        {
            get { return DisplayValue; }
            set
            {
                if (value == DisplayValue)
                    return;
                OnDisplayValueChanged(value);
                OnPropertyChanged("Value");
            }
        }

        /// <summary>Keeps the value in the base unit too.</summary>
        public void UpdateBaseValue()
        {
            if (Unit != null && BaseUnit != null)
                _baseValue = Unit.Convert(Value, BaseUnit);
        }

        protected override void OnUnitChanged(Unit oldUnit, Unit newUnit)
        {
            if (BaseUnit != null && newUnit != null)
                OnDisplayValueChanged(BaseUnit.Convert(_baseValue, newUnit));
            base.OnUnitChanged(oldUnit, newUnit);
            OnPropertyChanged("Value");
        }

        protected override void ProcessLineValue(double value)
        {
            base.ProcessLineValue(value);
            UpdateBaseValue();
            OnPropertyChanged("Value");
        }

        /// <summary>
        /// A new line takes the unit of the graph's first series; a line draws on the axis of a
        /// series of its unit.
        /// </summary>
        protected override void ProcessReportAttached()
        {
            base.ProcessReportAttached();
            var view = Report.Children.FirstOrDefault(a => Unit == null || a.ViewBaseUnit.AllConversionsEU().Contains(Unit));
            if (view == null)
                return;
            if (Unit == null)
            {
                BaseUnit = view.ViewBaseUnit;
                Unit = view.Unit;
            }
            Plotter = Report.GetPlotterFromBaseUnit(view.ViewBaseUnit, view.Unit) ?? Plotter;
        }

        protected override int GetPrecision()
        {
            var view = Report == null ? null : Report.Children.FirstOrDefault(a => a.Unit == Unit);
            return view == null ? 2 : view.Precision;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("BaseUnit", BaseUnit, typeof(Unit));
            info.AddValue("BaseValue", _baseValue);
            info.AddValue("Unit", Unit, typeof(Unit));
        }
    }
}
