/*
 * Turns a DatasetPreviewViewModel into display text: its reading count, followed by the trigger
 * count in parentheses when there is at least one trigger, using a singular or plural resource
 * format. Any other value converts to null, and conversion back is unsupported.
 */
using LORRIRIA.DirectoryClasses;
using LORRIRIA.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace LORRIRIA
{
    internal sealed class DatasetReadingsDescriptionConverter : IValueConverter
    {
        private static readonly DatasetReadingsDescriptionConverter instance = new DatasetReadingsDescriptionConverter();

        public static DatasetReadingsDescriptionConverter Instance
        {
            get { return DatasetReadingsDescriptionConverter.instance; }
        }

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            DatasetPreviewViewModel preview;

            // Null and non-preview values yield null rather than text.
            if ((preview = (value as DatasetPreviewViewModel)) == null)
            {
                return null;
            }

            string readingsStr = preview.Readings.ToString();

            // Example: if Readings prints as 120 and Triggers is 3, the result is "120 (" plus
            // TriggersNumFormat filled with 3 plus ")". Zero or negative triggers add nothing.
            if (preview.Triggers > 1)
            {
                readingsStr = readingsStr + @" (" + String.Format(Resources.TriggersNumFormat, preview.Triggers) + @")";
            }
            else if (preview.Triggers == 1)
            {
                readingsStr = readingsStr + @" (" + String.Format(Resources.TriggerNumFormat, preview.Triggers) + @")";
            }

            return readingsStr;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
