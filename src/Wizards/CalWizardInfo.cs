using System.Collections.Generic;
using System.Linq;
using VelleNix;
using VelleNix.Units;

namespace LORRIRIA.Wizards
{
    /// <summary>
    /// The calibration wizard's state: the device, the calibration of each of its enabled
    /// channels, and the channel the input page shows.
    /// </summary>
    public class CalWizardInfo : WizardInfoModel
    {
        /// <summary>
        /// Starts from each channel's present calibration: the expected values 0 and 100 against
        /// what the uncalibrated channel reads for them.
        /// </summary>
        public CalWizardInfo(Device device)
        {
            Device = device;
            CalibrationSettings = device.Channels.Where(c => c.Enabled).Select(channel =>
            {
                var setting = new CalibrationSetting
                {
                    Unit = channel.CalibrationUnit,
                    ThermocoupleType = device.ThermocoupleType,
                    AmbientTemperature = 25.0,
                    AmbientTemperatureUnit = TemperatureC.Instance
                };
                setting.ExpectedScale.Low = 0.0;
                setting.ExpectedScale.High = 100.0;
                setting.ActualScale.Low = channel.Offset;
                setting.ActualScale.High = channel.Gain * 100.0 + channel.Offset;
                return new CalibrationModel { ReferenceChannel = channel, ChannelNumber = device.Channels.IndexOf(channel) + 1, Setting = setting };
            }).ToList();

            // The unit and ambient inputs belong to the first channel of each unit type, thermocouple
            // channels apart; the page copies them to the others.
            foreach (var group in CalibrationSettings.GroupBy(m => new { m.Setting.Unit.Type, m.ReferenceChannel.HasThermocouple }))
                group.First().IsFirstOfUnitType = true;
        }

        public Device Device { get; }

        public List<CalibrationModel> CalibrationSettings { get; }

        public int CurrentIndex { get; set; }

        /// <summary>
        /// Writes each channel's gain and offset to the device.
        /// </summary>
        public void WriteCalibration()
        {
            foreach (CalibrationModel model in CalibrationSettings)
                Device.SetCalibration(model.ChannelNumber - 1, model.Setting.Gain, model.Setting.Offset, model.Setting.Unit);
        }
    }
}
