/*
 * Links database directory and dataset entities to live device datasets. The load checks decide
 * when a directory's lazily loaded collections may be loaded. The dataset methods serialize a live
 * dataset into a new or existing row, adding per-channel minimum and maximum values. The string
 * helpers build a dataset display line and a folder path by walking Parent links.
 */
using System;
using System.Data;
using System.Linq;
using VelleNix;
using VelleNix.Channels;
using MTCommon.Extensions;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;

internal static class DatabaseExtensions
{
    /// <summary>
    /// True only for an entity not in the Added state whose children are not yet loaded; Added is
    /// tested as a flag, so a newly added directory is never asked to load.
    /// </summary>
    internal static bool CanLoadChildren( this Directory dir )
    {
        return (dir.EntityState & EntityState.Added) != EntityState.Added && !dir.Children.IsLoaded;
    }
    internal static bool CanLoadDatasets( this DSDirectory dir )
    {
        return (dir.EntityState & EntityState.Added) != EntityState.Added && !dir.Datasets.IsLoaded;
    }
    internal static bool CanLoadReports( this RPTDirectory dir )
    {
        return (dir.EntityState & EntityState.Added) != EntityState.Added && !dir.Reports.IsLoaded;
    }
    internal static Type GetBaseType( this Directory dir )
    {
        Type type = dir.GetType();
        // Only these two directory types answer with themselves; any other runtime type answers
        // with its direct base type, one level up.
        if( type == typeof( DSDirectory ) || type == typeof( RPTDirectory ) )
            return type;

        return type.BaseType;
    }
    internal static bool HasParent( this Directory subdir, Directory parentDir )
    {
        // Starts at subdir itself, so a directory counts as its own parent; the loop ends before a
        // directory whose ParentID is zero or less, so passing such a directory as parentDir gives
        // false.
        for( Directory curDir = subdir; curDir.ParentID > 0; curDir = curDir.Parent )
            if( curDir == parentDir )
                return true;

        return false;
    }

    internal static void UpdateReadings( this LORRIRIA.Database.Dataset dbDataset, VelleNix.Dataset dataset )
    {
        // An equal reading count leaves the row untouched; any other count reserializes the whole
        // dataset.
        if( dbDataset.Readings != dataset.Readings.Count )
        {
            byte[] data = SerializerHelper.SerializeToDB( dataset );
            dbDataset.Data.Data = data;
            dbDataset.Readings = dataset.Readings.Count;
            dbDataset.EndTime = dataset.EndTime.ToUTCBinary();
        }
    }

    /// <summary>
    /// Generates a Database.Dataset entity from a VelleNix.Dataset.
    /// </summary>
    /// <param name="dataset">The VelleNix.Dataset</param>
    /// <returns>The Database.Dataset entity</returns>
    internal static LORRIRIA.Database.Dataset ToDatasetEntity( this VelleNix.Dataset dataset )
    {
        VelleNix.Device device = dataset.Device;

        string serverDeviceId = device.ID;

        byte[] data = SerializerHelper.SerializeToDB( dataset );

        LORRIRIA.Database.Dataset dbDataset = new LORRIRIA.Database.Dataset()
        {
            Data = new LORRIRIA.Database.Dataset_Data() { Data = data },
            TimeZone = dataset.Device.TimeZone,
            Readings = dataset.Readings.Count,
            StartTime = dataset.StartTime.ToUTCBinary(),
            EndTime = dataset.EndTime.ToUTCBinary(),
            DownloadTime = dataset.DownloadTime.ToUTCBinary(),
            IsRealtime = dataset.IsRealtime,
            ReadingRate = dataset.ReadingRate.Seconds,
            DeviceType = device.Name,
            User_DeviceID = serverDeviceId,
            Serial = device.SerialNumber,
            Triggers = device.Features.TriggerFeatures.HasTrigger ? device.TriggerCount : 0,
            Last_Cal = device.CalibrationDate.ToUTCBinary()
        };

        for( int i = 0; i < device.Channels.Count; i++ )
        {
            VelleNix.Channels.Channel ch = device.Channels[i];

            // Without readings, or for a disabled channel, the full double range stays; the guard
            // also keeps Min and Max from throwing on an empty sequence.
            double min = double.MinValue;
            double max = double.MaxValue;
            if( dataset.Readings.Count > 0 )
            {
                if( device.Channels[i].Enabled )
                {
                    min = dataset.Readings.Min( r => r.ChannelValues[i].Value );
                    max = dataset.Readings.Max( r => r.ChannelValues[i].Value );
                }
                else
                {
                    min = double.MinValue;
                    max = double.MaxValue;
                }
            }

            LORRIRIA.Database.Channel dbChannel = new LORRIRIA.Database.Channel()
            {
                Number = i,
                Name = string.IsNullOrWhiteSpace( ch.Name ) ? ch.Description : ch.Name,
                ChannelTypeEnumID = (int)ch.SensorUnit.Type,
                Minimum = min,
                Maximum = max
            };

            dbDataset.Channels.Add( dbChannel );
        }
        return dbDataset;
    }

    internal static string GetFullString( this LORRIRIA.Database.Dataset dataset )
    {
        System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>
        {
            string.Format(Resources.ReadingsFormat, dataset.Readings)
        };

        // Zero or fewer triggers add no part, and exactly one uses the singular format; 120
        // readings and 3 triggers give two parts joined by the culture's list separator and a
        // space.
        if( dataset.Triggers > 1 )
            parts.Add( string.Format( Resources.TriggersNumFormat, dataset.Triggers ) );
        else if( dataset.Triggers == 1 )
            parts.Add( string.Format( Resources.TriggerNumFormat, dataset.Triggers ) );

        string joinStr = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture.TextInfo.ListSeparator + " ";
        return string.Format( "[{0}]{1}{2}[{3}]", dataset.StartTime.FromUTCBinary(), dataset.Serial, dataset.User_DeviceID, string.Join( joinStr, parts ) );

    }

    internal static string GetFullDirectoryPath( this Directory dir )
    {
        string formattedFolderNames = string.Empty;
        // For root > A > B, calling on B gives A\B; the root itself is left out, so calling on the
        // root gives an empty string.
        while( dir.Parent != null )
        {
            if( !string.IsNullOrWhiteSpace( formattedFolderNames ) )
                formattedFolderNames = formattedFolderNames.Insert( 0, @"\" );
            formattedFolderNames = formattedFolderNames.Insert( 0, dir.Name );
            dir = dir.Parent;
        }

        return formattedFolderNames;
    }
}
