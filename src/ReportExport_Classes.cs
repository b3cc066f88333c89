using LORRIRIA.Printing;
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using LORRIRIA;
using LORRIRIA.Properties;
using LORRIRIA.Helper_Classes;
using VelleNix.Channels;
using LORRIRIA.Database;
using System.Runtime.Serialization;
using System.Data;
using VelleNix;
using System.Windows.Controls;

/// <summary>
/// Returns an entry showing one of two texts depending on a boolean value.
/// </summary>
internal abstract class BooleanGridEntryGenerator : GridEntryGeneratorBase<bool>
{
    private readonly string trueText;
    private readonly string falseText;

    public BooleanGridEntryGenerator(string trueText, string falseText)
    {
        this.trueText = trueText;
        this.falseText = falseText;
    }

    /// <summary>
    /// The name is passed in by the caller; only the value text depends on the flag.
    /// </summary>
    public GridListEntry GenerateEntry(string name, bool value)
    {
        GridListEntry entry = new GridListEntry();
        entry.Name = name;
        entry.Value = value ? trueText : falseText;
        return entry;
    }
}

/// <summary>
/// Returns an entry describing a value, its label and whether it is enabled.
/// </summary>
sealed class EnabledStateGridEntry : TripleGridEntryGenerator<double, string, bool>
{
    /// <summary>
    /// Produces a value such as "5 triggers, Enabled" from the value, its label and the enabled
    /// flag.
    /// </summary>
    public GridListEntry GenerateEntry(string triggerUISettingName, double value, string triggersString, bool enabled)
    {
        GridListEntry entry = new GridListEntry();

        entry.Name = triggerUISettingName;
        entry.Value = string.Format("{0} {1}, {2}", value, triggersString, enabled ? Resources.Enabled : WorkflowsRes.Disabled);
        return entry;
    }
}

/// <summary>
/// Returns a formatted string describing the time span delay of a triggered device.
/// </summary>
sealed class DelayGridEntry : GridEntryGenerator<TimeSpan>
{
    public GridListEntry GenerateEntry(TimeSpan value)
    {
        // Uses TimeSpan's invariant format, e.g. 01:30:00 for ninety minutes, not the current
        // culture.
        return new GridListEntry { Name = Resources.DelayColon, Value = value.ToString() };
    }
}

/// <summary>
/// Returns a GridListEntry describing the last device calibration date.
/// </summary>
sealed class LastCalibrationGridEntry : GridEntryGenerator<VelleNix.Device>
{
    public GridListEntry GenerateEntry(VelleNix.Device device)
    {
        GridListEntry entry = new GridListEntry();
        entry.Name = Resources.LastCalibrationColon;
        // Formatting, and the text for a device without a date, is left to the shared converter so
        // the report matches the UI.
        entry.Value = (string)DeviceToCalDateStringConverter.Instance.Convert(device, typeof(string), null, CultureInfo.CurrentCulture);
        return entry;
    }
}

/// <summary>
/// Returns a GridListEntry describing the next device calibration date.
/// </summary>
sealed class NextCalibrationDueGridEntry : GridEntryGenerator<VelleNix.Device>
{
    public GridListEntry GenerateEntry(VelleNix.Device device)
    {
        GridListEntry entry = new GridListEntry();
        entry.Name = Resources.NextCalibrationDueColon;
        entry.Value = (string)DeviceToNextCalDueDateStringConverter.Instance.Convert(device, typeof(string), null, CultureInfo.CurrentCulture);
        return entry;
    }
}

/// <summary>
/// Returns a GridListEntry describing whether a device password is set.
/// </summary>
sealed class PasswordGridEntry : GridEntryGenerator<VelleNix.Device>
{
    public GridListEntry GenerateEntry(VelleNix.Device device)
    {
        GridListEntry entry = new GridListEntry();
        entry.Name = Resources.PasswordColon;
        // Reports only whether a password is set, never the password itself.
        entry.Value = device.IsPasswordSet ? Resources.Set : Resources.Notset;
        return entry;
    }
}

/// <summary>
/// Serializes a device as its raw configuration and model bytes, and rebuilds it as a virtual
/// device rather than a live connection.
/// </summary>
internal sealed class DeviceSurrogate : ISerializationSurrogate
{
    #region ISerializationSurrogate Members

    public void GetObjectData( object obj, SerializationInfo info, StreamingContext context )
    {
        // The key names m_config and m_model are read back in SetObjectData and must stay the same
        // for saved files to load.
        info.AddValue( "m_config", (obj as VelleNix.Device).Configuration );
        info.AddValue( "m_model", (obj as VelleNix.Device).ModelInformation.Bytes );
    }

    public object SetObjectData( Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector )
    {
        byte[] model = (byte[])info.GetValue( "m_model", typeof( byte[] ) );
        byte[] config = (byte[])info.GetValue( "m_config", typeof( byte[] ) );

        return VelleNix.Device.CreateVirtualDevice( model, config );
    }

    #endregion
}

/// <summary>
/// Returns a formatted string describing the wrap status.
/// </summary>
sealed class WraparoundGridEntry : GridEntryGenerator<VelleNix.Device>
{
    public GridListEntry GenerateEntry(VelleNix.Device device)
    {
        GridListEntry entry = new GridListEntry();
        entry.Name = Resources.WraparoundColon;

        // The wrap count appears only when wraparound is on, e.g. "On, 3 wraps".
        if (device.IsWrapEnabled)
            entry.Value = string.Format("{0}, {1}", Resources.On, WrapCountToStringConverter.Instance.Convert(device.Wraps, typeof(string), null, CultureInfo.CurrentCulture));
        else
            entry.Value = Resources.Off;

        return entry;
    }
}

/// <summary>
/// Returns a formatted string of the reading count.
/// </summary>
sealed class TriggerGridEntry : GridEntryGenerator<VelleNix.Device>
{
    /// <summary>
    /// Triggered devices whose trigger type displays a count show the trigger count; all others
    /// show the reading count.
    /// </summary>
    public GridListEntry GenerateEntry(VelleNix.Device device)
    {
        GridListEntry entry;

        if (device.Features.TriggerFeatures.HasTrigger && device.Features.TriggerFeatures.TriggerType.DisplaysTriggerCount())
            entry = new GridListEntry(Resources.TriggersColon, device.TriggerCount.ToString());
        else
            entry = new GridListEntry(Resources.ReadingsColon, device.Readings.ToString());

        return entry;
    }
}

/// <summary>
/// Returns an entry describing a value together with its unit.
/// </summary>
sealed class DoubleUnitGridEntry : PairGridEntryGenerator<double, VelleNix.Units.Unit>
{
    public GridListEntry GenerateEntry(string name, double value, VelleNix.Units.Unit unit)
    {
        return GenerateEntry(name, value, unit.Label);
    }

    public GridListEntry GenerateEntry(string name, double value, string unitLabel)
    {
        GridListEntry entry = new GridListEntry();
        entry.Name = name;
        // Value and unit are separated by a comma, e.g. "25.5, °C", with the value in the current
        // culture's default format.
        entry.Value = string.Format("{0}, {1}", value, unitLabel);
        return entry;
    }
}

/// <summary>
/// Returns a formatted string to be used as a heading in the report.
/// </summary>
internal static class ChannelHeadingExtensions
{
    internal static string ToHeadingFormat(this VelleNix.Channels.Channel channel, int number)
    {
        // The name is added in parentheses after the description only when it is not blank.
        return string.Format(Resources.ChannelTitleFormat, number, channel.Description + (string.IsNullOrWhiteSpace(channel.Name) ? string.Empty : string.Format("({0})", channel.Name)));
    }
}
