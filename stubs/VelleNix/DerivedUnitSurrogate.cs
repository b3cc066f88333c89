// Stand-in for VelleNix.DerivedUnitSurrogate (the VelleNix device SDK, not available): stores a
// derived unit by its base and restores the one unit of that base.
using System;
using System.Runtime.Serialization;
using VelleNix.Units;

namespace VelleNix
{
    public sealed class DerivedUnitSurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            info.AddValue("BaseUnit", ((DerivedUnit)obj).Base);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return Unit.GetUnitFromBase((UnitBase)info.GetValue("BaseUnit", typeof(UnitBase)));
        }
    }
}
