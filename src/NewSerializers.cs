using System.Runtime.Serialization;
using System.ServiceModel;
using System;
using VelleNix;
using VelleNix.Units;
using System.Data.SqlClient;

#region Surrogate Classes (3)

#region Class RateUnitSurrogate

internal sealed class RateUnitSurrogate : ISerializationSurrogate
{
    #region Methods (2) 

    /// <summary>
    /// Gets the object data.
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
    {
        var myRateUnit = obj as VelleNix.Units.RateUnit;

        // The cast uses as, so a non-RateUnit object reaches this call as null and throws.
        myRateUnit.GetObjectData(info, context);
    }

    /// <summary>
    /// Sets the object data.
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    /// <param name="selector">The selector.</param>
    /// <returns></returns>
    public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        // The passed-in object is ignored; a fresh RateUnit is built from the stored data through
        // its serialization constructor.
        return new VelleNix.Units.RateUnit(info, context);
    }

    #endregion Methods 
}

#endregion Class RateUnitSurrogate

#region Class Unit Surrogate

internal sealed class UnitSurrogate : ISerializationSurrogate
{
    #region Methods (2) 

    /// <summary>
    /// Gets the object data.
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
    {
        // Only the base unit is stored, so any other state on a unit instance is not kept.
        info.AddValue("BaseUnit", ((VelleNix.Units.Unit)obj).Base);
    }

    /// <summary>
    /// Sets the object data.
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    /// <param name="selector">The selector.</param>
    /// <returns></returns>
    public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var baseUnit = (VelleNix.Units.UnitBase)info.GetValue("BaseUnit", typeof(VelleNix.Units.UnitBase));
        // Units are restored from their base, so the same base always maps back to the unit
        // GetUnitFromBase returns rather than a new copy; None is special-cased to its single
        // instance.
        return (baseUnit == UnitBase.None) ? None.Instance : Unit.GetUnitFromBase(baseUnit);
    }

    #endregion Methods 
}

#endregion Class Unit Surrogate

#region Class UnitSurrogateSelector

internal sealed class UnitSurrogateSelector : SurrogateSelector
{
    #region Methods (1) 

    /// <summary>
    /// Gets the surrogate for the unit types.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="context">The context.</param>
    /// <param name="selector">The selector.</param>
    /// <returns></returns>
    public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
    {
        // These three unit types get dedicated surrogates and are checked before the base lookup,
        // so any registration for them on this selector is bypassed.
        if (type == typeof(EngineeringUnit))
        {
            selector = this;
            return new EngineeringUnitSurrogate();
        }
        if (type == typeof(DerivedUnit))
        {
            selector = this;
            return new DerivedUnitSurrogate();
        }
        if (type == typeof(RateUnit))
        {
            selector = this;
            return new RateUnitSurrogate();
        }

        ISerializationSurrogate surrogate = base.GetSurrogate(type, context, out selector);
        if (surrogate == null)
        {
            // The first three checks are always true here, because those types returned earlier;
            // only the subclass test decides.
            if (type != typeof(EngineeringUnit) && type != typeof(DerivedUnit) && type != typeof(RateUnit) && type.IsSubclassOf(typeof(Unit)))
            {
                // Other Unit subclasses fall back to whatever surrogate is registered for Unit
                // itself, so a single registration covers the whole family.
                surrogate = base.GetSurrogate(typeof(Unit), context, out selector);
            }
        }
        return surrogate;
    }

    #endregion Methods 
}

#endregion Class UnitSurrogateSelector

#endregion Surrogate Classes 
