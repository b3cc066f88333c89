// Stand-in for VelleNix.Units.EngineeringUnit and RateUnit (the VelleNix device SDK, not
// available). An engineering unit is a user's scale of a reference unit:
// value = Gain * reference value + Offset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace VelleNix.Units
{
    [Serializable]
    public class EngineeringUnit : Unit, ISerializable
    {
        /// <summary>Every engineering unit made, so units can list those they convert to.</summary>
        private static readonly List<WeakReference> known = new List<WeakReference>();

        private readonly Unit _referenceUnit;
        private readonly double _gain;
        private readonly double _offset;

        public EngineeringUnit(SerializationInfo info, StreamingContext context)
            : base(UnitBase.None, UnitType.None, Kind.None, info.GetString("Label"), info.GetString("Description"), 1.0, 0.0)
        {
            _referenceUnit = (Unit)info.GetValue("ReferenceUnit", typeof(Unit));
            _gain = info.GetDouble("Gain");
            _offset = info.GetDouble("Offset");
            Register(this);
        }

        internal EngineeringUnit(string label, string description, Unit referenceUnit, double gain, double offset)
            : base(UnitBase.None, UnitType.None, Kind.None, label, description, 1.0, 0.0)
        {
            _referenceUnit = referenceUnit;
            _gain = gain;
            _offset = offset;
        }

        private static void Register(EngineeringUnit unit)
        {
            lock (known)
            {
                known.RemoveAll(w => !w.IsAlive);
                known.Add(new WeakReference(unit));
            }
        }

        /// <summary>The engineering units in use.</summary>
        internal static IList<EngineeringUnit> Known
        {
            get
            {
                lock (known)
                    return known.Select(w => w.Target as EngineeringUnit).Where(u => u != null).Distinct().ToList();
            }
        }

        public Unit ReferenceUnit
        {
            get { return _referenceUnit; }
        }

        public override UnitBase Base
        {
            get { return _referenceUnit.Base; }
        }

        public override UnitType Type
        {
            get { return _referenceUnit.Type; }
        }

        protected internal override Kind UnitKind
        {
            get { return _referenceUnit.UnitKind; }
        }

        public override IList<Unit> AllConversions
        {
            get { return new Unit[] { this }.Concat(_referenceUnit.AllConversions).ToList(); }
        }

        public override double Convert(double value, Unit to)
        {
            if (ReferenceEquals(to, this))
                return value;
            return _referenceUnit.Convert((value - _offset) / _gain, to);
        }

        internal override double FromReference(double reference)
        {
            return _gain * reference + _offset;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Label", Label);
            info.AddValue("Description", Description);
            info.AddValue("ReferenceUnit", _referenceUnit, typeof(Unit));
            info.AddValue("Gain", _gain);
            info.AddValue("Offset", _offset);
        }

        /// <summary>
        /// Whether the other unit scales the same reference unit the same way, and, when asked,
        /// under the same label.
        /// </summary>
        public bool IsSimilar(EngineeringUnit other, bool compareLabels)
        {
            return other != null && Equals(other._referenceUnit, _referenceUnit) && other._gain == _gain && other._offset == _offset
                && (!compareLabels || other.Label == Label);
        }

        /// <summary>
        /// Engineering units are equal when they scale the same reference unit the same way under
        /// the same label.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as EngineeringUnit;
            return other != null && other.GetType() == GetType() && IsSimilar(other, true);
        }

        public override int GetHashCode()
        {
            return (Label ?? string.Empty).GetHashCode() ^ _referenceUnit.GetHashCode() ^ _gain.GetHashCode() ^ _offset.GetHashCode();
        }
    }

    /// <summary>
    /// A rate: so much of a quantity unit per period. Rates of one quantity convert into each
    /// other by their periods.
    /// </summary>
    [Serializable]
    public class RateUnit : EngineeringUnit
    {
        private static readonly TimeSpan[] periods = { TimeSpan.FromSeconds(1), TimeSpan.FromMinutes(1), TimeSpan.FromHours(1) };

        private readonly TimeSpan _period;

        public RateUnit(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _period = (TimeSpan)info.GetValue("Period", typeof(TimeSpan));
        }

        private RateUnit(Unit quantity, TimeSpan period)
            : base(quantity.Label + "/" + PeriodLabel(period), quantity.Description + " per " + PeriodLabel(period), quantity, 1.0, 0.0)
        {
            _period = period;
        }

        /// <summary>A rate like this one, of its own.</summary>
        public RateUnit Clone()
        {
            return new RateUnit(ReferenceUnit, _period);
        }

        /// <summary>The quantity of which this is a rate.</summary>
        public Unit RateReferenceUnit
        {
            get { return ReferenceUnit; }
        }

        public override UnitType Type
        {
            get { return UnitType.Flow; }
        }

        /// <summary>The rates of the unit: per second, per minute and per hour.</summary>
        public static IList<RateUnit> GetRateUnits(Unit quantity)
        {
            return periods.Select(p => new RateUnit(quantity, p)).ToList();
        }

        public override IList<Unit> AllConversions
        {
            get { return new Unit[] { this }.Concat(GetRateUnits(ReferenceUnit).Where(r => r._period != _period)).ToList(); }
        }

        /// <summary>
        /// Converts into another rate of the same quantity; so much per period converts into the
        /// quantity as the amount of one period.
        /// </summary>
        public override double Convert(double value, Unit to)
        {
            var rate = to as RateUnit;
            if (rate != null && Equals(rate.ReferenceUnit, ReferenceUnit))
                return value * rate._period.TotalSeconds / _period.TotalSeconds;
            return base.Convert(value, to);
        }

        private static string PeriodLabel(TimeSpan period)
        {
            return period.TotalHours >= 1 ? "h" : period.TotalMinutes >= 1 ? "min" : "s";
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Period", _period);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj) && ((RateUnit)obj)._period == _period;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ _period.GetHashCode();
        }
    }
}
