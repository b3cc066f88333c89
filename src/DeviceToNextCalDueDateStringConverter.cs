/*
 * Gives the date the next calibration is due, one year after the device's last calibration. It
 * uses the same "--" cases as the last-calibration converter, and returns the required text when
 * no calibration has been recorded.
 */
using VelleNix;
using MTCommon.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;

namespace LORRIRIA
{
    /// <summary>
    /// Converts the calibration date to a string representing the info required to recalibrate.
    /// </summary>
    internal sealed partial class DeviceToNextCalDueDateStringConverter : IValueConverter
    {
        static readonly DeviceToNextCalDueDateStringConverter _instance = new DeviceToNextCalDueDateStringConverter();
        public static DeviceToNextCalDueDateStringConverter Instance
        {
            get { return _instance; }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "--";

            Device device = (Device)value;
            if (!device.Features.RequiresCalibration)
                return "--";

            var calDate = device.CalibrationDate;
            // Compared after converting to UTC, as the last-calibration converter does.
            if (calDate.ToUniversalTime() == VelleNix.Extensions.MTEPOCH || calDate.ToUniversalTime() == DateTimeExtensions.MinValueUTC)
                return Properties.Resources.Required;

            // AddYears keeps the month and day, except that a calibration on 29 February gives 28
            // February the next year. The short-date helper sets the layout rather than the
            // culture argument.
            return calDate.AddYears(1).ToString(Helpers.GetShortDateFormat());
        }

        #endregion
    }
}
