/*
 * Tests graph support: a normaliser that maps the combined value range of each unit group onto
 * 0..1 for every series registered in it, a vertical-scale view model that converts its limits
 * when its unit changes, and a type-name binder that resolves generic type names. Series come from
 * ReportTests.Readings, and Temperatures graphs only channel 0, the temperature. The normaliser
 * tests register series through GetGainOffset and then read the shared GainOffset back through the
 * indexer and from the providers.
 */
using System;
using System.Runtime.Serialization;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Graph;
using VelleNix.Units;
using Xunit;

namespace LORRIRIA.Tests
{
    public class GraphTests
    {
        /// <summary>
        /// Wraps channel 0 of a dataset for graphing, with null passed where a chart would go.
        /// </summary>
        private static DataGraphProvider Temperatures(params double[] values)
        {
            return new DataGraphProvider(null, new DatasetViewState(ReportTests.Readings(values), 0));
        }

        [Fact]
        public void Normaliser_MapsAUnitGroupOntoZeroToOneAndBack()
        {
            var normaliser = new GraphDatasetNormaliser(null);
            Unit changed = null;
            normaliser.Changed += (s, e) => changed = e.Unit;
            DataGraphProvider low = Temperatures(10, 20), high = Temperatures(15, 40);

            // Both series fall in the Celsius group, so its span becomes the union of 10..20 and
            // 15..40, which is 10..40; 10 then maps to 0 and 40 to 1.
            normaliser.GetGainOffset(low);
            normaliser.GetGainOffset(high);

            GraphDatasetNormaliser.GainOffset gainOffset = normaliser[TemperatureC.Instance.Base];
            Assert.Same(TemperatureC.Instance, changed);
            Assert.Same(gainOffset, high.GainOffset);
            Assert.Equal(0, gainOffset.Normalise(10), 9);
            Assert.Equal(1, gainOffset.Normalise(40), 9);
            // The provider undoes the mapping: 10 + 0.5 × (40 − 10) = 25.
            Assert.Equal(25, high.Denormalise(0.5), 9);

            // Without the wider series, the group spans the other one's range again.
            normaliser.DeRegisterDataGraph(high);
            // The GainOffset read earlier is expected to reflect the new span of 10..20, so 1 now
            // maps back to 20.
            Assert.Equal(20, gainOffset.Denormalise(1), 9);
            normaliser.DeRegisterDataGraph(low);
            // Removing the group's last series removes the unit from the normaliser.
            Assert.False(normaliser.ContainsUnit(TemperatureC.Instance));
        }

        [Fact]
        public void Normaliser_FlatRangeKeepsAGainOfOne()
        {
            var normaliser = new GraphDatasetNormaliser(null);
            DataGraphProvider flat = Temperatures(21, 21);

            // A series whose readings are all 21 has a zero span, which cannot be divided by.
            normaliser.GetGainOffset(flat);

            // The expected gain stays 1, and the offset alone maps 21 to 0.
            Assert.Equal(1, flat.GainOffset.Gain);
            Assert.Equal(0, flat.GainOffset.Normalise(21), 9);
        }

        [Fact]
        public void VerticalScale_ConvertsItsRangeWithTheUnitAndBack()
        {
            // The axis's constructor names chart parts that need WPF, so it is made without it.
            var axis = (AxisInfo)FormatterServices.GetUninitializedObject(typeof(AxisInfo));
            typeof(AxisInfo).GetProperty("BaseUnit").SetValue(axis, TemperatureC.Instance);
            // The scale starts at 0..100 °C and offers every conversion of the Celsius unit.
            var scale = new VerticalScaleInfoVM(new VerticalScaleInfo(TemperatureC.Instance, 0, 100), axis, TemperatureC.Instance.AllConversions);

            // 0 °C and 100 °C in Fahrenheit are 32 °F and 212 °F.
            scale.SelectedItem = TemperatureF.Instance;
            Assert.Equal(32, scale.Min, 9);
            Assert.Equal(212, scale.Max, 9);

            // A limit edited in the new unit is kept when switching back.
            scale.Max = 122;
            // The limit edited in Fahrenheit comes back as (122 − 32) × 5 / 9 = 50 °C.
            scale.SelectedItem = TemperatureC.Instance;
            Assert.Equal(0, scale.Min, 9);
            Assert.Equal(50, scale.Max, 9);
        }

        [Fact]
        public void TypeNameBinder_KeepsEveryArgumentOfAGenericTypeName()
        {
            const string argument = "VelleNix.Units.{0}, VelleNix, Version=0.9.0.0, Culture=neutral, PublicKeyToken=null";
            string typeName = "System.Collections.Generic.Dictionary`2[[" + string.Format(argument, "TemperatureC") + "],[" + string.Format(argument, "HumidityRH") + "]]";

            // Although mscorlib is given as the assembly, the expected type takes each generic
            // argument from its own bracketed, assembly-qualified name.
            Type type = new TypeNameBinder().BindToType("mscorlib", typeName);

            Assert.Equal(typeof(System.Collections.Generic.Dictionary<TemperatureC, HumidityRH>), type);
            // A framework type stored with its versioned assembly name stays in that assembly.
            Assert.Equal(typeof(string), new TypeNameBinder().BindToType(typeof(string).Assembly.FullName, "System.String"));
        }
    }
}
