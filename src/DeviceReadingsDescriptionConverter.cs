/*
 * Builds the text shown for a device's recorded data from a multi-binding whose first value is the
 * device, and exposes one shared instance for bindings to use. The main figure is the reading
 * count, or the trigger count for trigger types that display it. Trigger and wrap counts are then
 * added in parentheses when they apply.
 */
using VelleNix;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace LORRIRIA
{
    /// <summary>
    /// Converts a device to a string describing its readings, triggers and wraps.
    /// </summary>
    internal sealed partial class DeviceReadingsDescriptionConverter : IMultiValueConverter
    {
        static readonly DeviceReadingsDescriptionConverter _instance = new DeviceReadingsDescriptionConverter();
        public static DeviceReadingsDescriptionConverter Instance
        {
            get { return _instance; }
        }
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns no text for an empty binding, for a first value that isn't a device, or for
            // a device whose IsMine is false.
            if (values.Length == 0)
                return null;

            Device device = values[0] as Device;
            if (device == null || !device.IsMine())
                return null;

            //defaults to true if any value other than false is includes
            bool includeWraps;
            // Only a parameter whose text parses as false, in any letter case, turns wraps off; a
            // null parameter or any other text keeps them.
            if (!bool.TryParse((parameter != null ? parameter.ToString() : null), out includeWraps))
                includeWraps = true;

            string readingsStr;

            List<string> subDescriptions = new List<string>();

            int readings = device.Readings;
            int triggerCount = device.TriggerCount;
            int wraps = device.Wraps;

            string triggerStr = (triggerCount == 1 ? String.Format(Properties.Resources.TriggerNumFormat, triggerCount) : String.Format(Properties.Resources.TriggersNumFormat, triggerCount));
            string wrapStr = (wraps == 1 ? Properties.Resources.WrapSingle : String.Format(Properties.Resources.WrapsMultiFormat, wraps));

            // Example: 120 readings, 2 triggers and 1 wrap, with a trigger type that doesn't
            // display its count, gives "120 (triggers text, single-wrap text)". When the count is
            // displayed, the trigger text replaces 120 and is not repeated inside the parentheses.
            if (!(device.Features.TriggerFeatures.HasTrigger && device.Features.TriggerFeatures.TriggerType.DisplaysTriggerCount()))
            {
                readingsStr = readings.ToString();

                if (triggerCount > 0)
                    subDescriptions.Add(triggerStr);
            }
            else
                readingsStr = triggerStr;

            if (includeWraps && wraps > 0)
                subDescriptions.Add(wrapStr);

            if (subDescriptions.ListAny())
            {
                // The separator comes from the localization engine's current culture, not from the
                // culture argument passed to Convert.
                string listSeparator =  WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture.TextInfo.ListSeparator;

                readingsStr += " (" + String.Join(listSeparator + " ", subDescriptions) + ")";
            }

            return readingsStr;
        }

        #endregion
    }
}
