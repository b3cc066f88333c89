/*
 * Checks that units read from a preferences file resolve to the program's shared unit instances. A
 * built-in unit comes back as the same singleton. An engineering unit comes back equal to the one
 * stored, and a second read returns that same object. The engineering unit is built through its
 * serialization constructor from a hand-filled SerializationInfo that scales relative humidity by
 * gain 2 and offset 1.
 */
using System.IO;
using System.Runtime.Serialization;
using LORRIRIA.Helper_Classes;
using VelleNix.Units;
using Xunit;

namespace LORRIRIA.Tests
{
    public class UnitSerializationTests
    {
        [Fact]
        public void StoredUnits_ComeBackAsTheProgramsOwnUnits()
        {
            var info = new SerializationInfo(typeof(EngineeringUnit), new FormatterConverter());
            info.AddValue("Label", "g/m³");
            info.AddValue("Description", "Scaled humidity");
            info.AddValue("ReferenceUnit", HumidityRH.Instance, typeof(Unit));
            info.AddValue("Gain", 2.0);
            info.AddValue("Offset", 1.0);
            var engineeringUnit = new EngineeringUnit(info, new StreamingContext());
            // The temporary file is deleted in finally even when an assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                SerializerHelper.SerializePreferencesFile(path, new Unit[] { TemperatureF.Instance, engineeringUnit }, true);
                var units = (Unit[])SerializerHelper.DeserializePreferencesFile(path, true);
                var again = (Unit[])SerializerHelper.DeserializePreferencesFile(path, true);

                Assert.Same(TemperatureF.Instance, units[0]);
                Assert.Equal(engineeringUnit, units[1]);
                Assert.Same(units[1], again[1]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
