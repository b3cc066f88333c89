using System;
using System.Runtime.Serialization;
using VelleNix;
using VelleNix.Units;
using LORRIRIA;
using LORRIRIA.Helper_Classes;

/// <summary>
/// Class that handles serializing of engineering units.
/// 
/// This also allows multiple type of channels to refer to the same unit.
/// </summary>
internal sealed class EngineeringUnitSurrogate : ISerializationSurrogate
{
    #region ISerializationSurrogate Members

    /// <summary>
    /// Writes the unit's own serialized fields so it can be rebuilt through its serialization
    /// constructor.
    /// </summary>
    public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
        var unit = obj as EngineeringUnit;

        // Get serialized info
        unit.GetObjectData(info, context);
    }

    /// <summary>
    /// Returns the unit instance already held in Preferences when an equal one exists, so channels
    /// deserialized separately share one instance.
    /// </summary>
    public object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var engUnit = new EngineeringUnit(info, context);

        if (!Preferences.EngineeringUnits.Contains(engUnit))
        {
            // Rate units are returned without being added to the shared preferences list.
            if (!(engUnit is RateUnit))
            {
                Preferences.EngineeringUnits.Add(engUnit);
            }
            return engUnit;
        }

        return Preferences.EngineeringUnits[Preferences.EngineeringUnits.IndexOf(engUnit)];
    }

    #endregion ISerializationSurrogate Members
}
