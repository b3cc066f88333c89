using System;
using LORRIRIA.Wizards;
using VelleNix;
using VelleNix.Configuration;
using VelleNix.Units;
using Xunit;

namespace LORRIRIA.Tests
{
    public class CalibrationTests
    {
        private static CalibrationSetting Setting(Unit unit, double expectedLow, double expectedHigh, double actualLow, double actualHigh)
        {
            var setting = new CalibrationSetting { Unit = unit, ThermocoupleType = ThermocoupleTypes.K, AmbientTemperature = 0.0, AmbientTemperatureUnit = TemperatureC.Instance };
            setting.ExpectedScale.Low = expectedLow;
            setting.ExpectedScale.High = expectedHigh;
            setting.ActualScale.Low = actualLow;
            setting.ActualScale.High = actualHigh;
            return setting;
        }

        [Fact]
        public void GainAndOffset_FitTheExpectedAndActualPairs()
        {
            CalibrationSetting setting = Setting(TemperatureC.Instance, 0, 100, 1, 201);

            Assert.Equal(2.0, setting.Gain);
            Assert.Equal(1.0, setting.Offset);
        }

        [Fact]
        public void ConvertScaleUnit_ConvertsTheValuesAndKeepsTheFit()
        {
            CalibrationSetting setting = Setting(TemperatureC.Instance, 0, 100, 2, 102);

            setting.ConvertScaleUnit(TemperatureF.Instance);

            Assert.Equal(32.0, setting.ExpectedScale.Low, 9);
            Assert.Equal(212.0, setting.ExpectedScale.High, 9);
            Assert.Equal(1.0, setting.Gain, 9);
            Assert.Equal(3.6, setting.Offset, 9);
        }

        [Fact]
        public void ConvertScaleUnit_GoesThroughTheThermocoupleBothWays()
        {
            CalibrationSetting setting = Setting(TemperatureC.Instance, 0, 100, 0, 500);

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

            Assert.Equal(1.01, logger.Channels[0].Gain, 9);
            Assert.Equal(0.5, logger.Channels[0].Offset, 9);
            Assert.NotEqual(VelleNix.Extensions.MTEPOCH, logger.CalibrationDate.ToUniversalTime());
        }
    }
}
