/*
 * Turns a device into the text of its last calibration date. It returns "--" when there is no
 * device or the device needs no calibration. It returns the never text when the date equals the
 * library epoch or the minimum UTC value.
 */
using VelleNix;
using MTCommon.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;

namespace LORRIRIA
{
    /// <summary>
    /// Converts a device to a string representing its last calibration date.
    /// </summary>
    internal sealed partial class DeviceToCalDateStringConverter : IValueConverter
    {
        static readonly DeviceToCalDateStringConverter _instance = new DeviceToCalDateStringConverter();
        public static DeviceToCalDateStringConverter Instance
        {
            get { return _instance; }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "--";

            // Any non-null value must be a device, because this direct cast throws otherwise.
            Device device = (Device)value;
            if (!device.Features.RequiresCalibration)
                return "--";

            var calDate = device.CalibrationDate;
            if (calDate.ToUniversalTime() == VelleNix.Extensions.MTEPOCH  || calDate.ToUniversalTime() == DateTimeExtensions.MinValueUTC)
                return Properties.Resources.Never;

            // The layout comes from the application's short-date helper, not from the culture
            // argument.
            return calDate.ToString(Helpers.GetShortDateFormat());
        }

        #endregion
    }
}
