using System;
using System.Globalization;

namespace LORRIRIA
{
    internal sealed partial class DeviceToNextCalDueDateStringConverter
    {
        /// <summary>
        /// One-way only: the text can't be turned back into a device.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
