// Part of the VelleNix device SDK stand-in: the one logger this stand-in reports as connected, in
// place of the hardware. It is a VelleNix data logger whose sensors follow slow cycles of the
// clock: the internal temperature swings around 21 °C over ten minutes, the type K thermocouple
// around 150 °C over half an hour, its voltage measured against the internal temperature as cold
// junction. Its internal temperature raises its own alarms above 22.5 °C and below 19.5 °C. It is
// found logging, started an hour before it was found; everything else (logging,
// readings, display, calibration) is the device's own state.
using System;
using VelleNix.Channels;
using VelleNix.Configuration;
using VelleNix.ModelInformation;
using VelleNix.Units;

namespace VelleNix
{
    internal sealed class SimulatedLogger : Device_2000Series
    {
        internal SimulatedLogger(string serialNumber, string id)
            : base(new DeviceModelInformation(DeviceModel.VelleNixDataLogger, new ModelRevision(2, 1), serialNumber))
        {
            ID = id;
            LoggingSince(DateTime.UtcNow.AddHours(-1));
            Channels[0].AlarmSettingsConfigParameter = new AlarmSettingsParameter(true);
            Channels[0].AlarmSettings = new AlarmSettings(true, 22.5, true, 19.5, TimeSpan.Zero);
        }

        protected override double ReadSensor(int channelIndex, DateTime time)
        {
            double seconds = (time - Extensions.MTEPOCH).TotalSeconds;
            double internalCelsius = 21.0 + 2.0 * Math.Sin(2 * Math.PI * seconds / 600.0);
            if (channelIndex == 0)
                return internalCelsius;
            double probeCelsius = 150.0 + 50.0 * Math.Sin(2 * Math.PI * seconds / 1800.0);
            return Thermocouple.Emf(ThermocoupleTypes.K, probeCelsius) - Thermocouple.Emf(ThermocoupleTypes.K, internalCelsius);
        }
    }
}
