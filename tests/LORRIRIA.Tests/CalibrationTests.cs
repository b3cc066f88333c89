/*
 * Checks two things: a calibration scale converted to thermocouple millivolts and back keeps its
 * values, and the wizard writes a gain and an offset to the connected logger.
 */
using LORRIRIA.Wizards;
using VelleNix;
using VelleNix.Configuration;
using VelleNix.Units;
using Xunit;

namespace LORRIRIA.Tests
{
    public class CalibrationTests
    {
        [Fact]
        public void ConvertScaleUnit_GoesThroughTheThermocoupleBothWays()
        {
            var setting = new CalibrationSetting { Unit = TemperatureC.Instance, ThermocoupleType = ThermocoupleTypes.K, AmbientTemperature = 0.0, AmbientTemperatureUnit = TemperatureC.Instance };
            setting.ExpectedScale.High = 100;
            setting.ActualScale.High = 500;

            // Type K at 0 °C ambient turns the highs of 100 and 500 into millivolts; converting
            // back must restore them to 6 decimals.
            setting.ConvertScaleUnit(TCMillivolts.Instance);
            Assert.Same(TCMillivolts.Instance, setting.Unit);

            setting.ConvertScaleUnit(TemperatureC.Instance);
            Assert.Equal(100.0, setting.ExpectedScale.High, 6);
            Assert.Equal(500.0, setting.ActualScale.High, 6);
        }

        [Fact]
        public void Finish_WritesEachChannelsGainAndOffsetToTheLogger()
        {
            Device logger = ConnectedLogger.Instance;
            var info = new CalWizardInfo(logger);
            CalibrationSetting setting = info.CalibrationSettings[0].Setting;
            setting.ActualScale.Low = 0.5;
            setting.ActualScale.High = 101.5;

            info.WriteCalibration();

            // The actual range of 0.5 to 101.5 spans 101, and 101 / 100 gives 1.01.
            Assert.Equal(1.01, logger.Channels[0].Gain, 9);
            Assert.Equal(0.5, logger.Channels[0].Offset, 9);
        }
    }
}
