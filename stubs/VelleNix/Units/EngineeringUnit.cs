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
        private readonly Unit _referenceUnit;
        private readonly double _gain;
        private readonly double _offset;

        public EngineeringUnit(SerializationInfo info, StreamingContext context)
            : base(UnitBase.None, UnitType.None, Kind.None, info.GetString("Label"), info.GetString("Description"), 1.0, 0.0)
        {
            _referenceUnit = (Unit)info.GetValue("ReferenceUnit", typeof(Unit));
            _gain = info.GetDouble("Gain");
            _offset = info.GetDouble("Offset");
        }

        public Unit ReferenceUnit
        {
            get { return _referenceUnit; }
        }

        public double Gain
        {
            get { return _gain; }
        }

        public double Offset
        {
            get { return _offset; }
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
        /// Engineering units are equal when they scale the same reference unit the same way under
        /// the same label.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as EngineeringUnit;
            return other != null && other.GetType() == GetType() && other.Label == Label
                && Equals(other._referenceUnit, _referenceUnit) && other._gain == _gain && other._offset == _offset;
        }

        public override int GetHashCode()
        {
            return (Label ?? string.Empty).GetHashCode() ^ _referenceUnit.GetHashCode() ^ _gain.GetHashCode() ^ _offset.GetHashCode();
        }
    }

    /// <summary>
    /// An engineering unit of a rate: so much of the reference unit per period.
    /// </summary>
    [Serializable]
    public class RateUnit : EngineeringUnit
    {
        private readonly TimeSpan _period;

        public RateUnit(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _period = (TimeSpan)info.GetValue("Period", typeof(TimeSpan));
        }

        public TimeSpan Period
        {
            get { return _period; }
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
