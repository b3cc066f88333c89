using VelleNix;
using LORRIRIA.Helper_Classes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;

namespace LORRIRIA
{
    /// <summary>
    /// Represents a Vellenix device with a display name.
    /// </summary>
    [Serializable]
    public partial class DevTemplate : ISerializable
    {
        string name;

        /// <summary>
        /// Display name of the device.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        Device device;

        /// <summary>
        /// Vellenix device to associate to a host.
        /// </summary>
        public Device Device
        {
            get { return device; }
            set { device = value; }
        }

        #region Constructor
        public DevTemplate()
        {
        }

        /// <summary>
        /// Deserializes a device template.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        DevTemplate(SerializationInfo info, StreamingContext context)
            : this()
        {
            Name = info.GetString("Name");

            byte[] modelInfo = (byte[])info.GetValue("ModelInfo", typeof(byte[]));
            byte[] configInfo = (byte[])info.GetValue("Configuration", typeof(byte[]));

            // The stored model and configuration bytes rebuild a virtual device, not a link to a
            // connected one.
            Device = Device.CreateVirtualDevice(modelInfo, configInfo);
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Overrides the default ToString method.
        /// </summary>
        /// <returns>Device template name</returns>
        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Stores the properties to be serialized.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only info is checked; a template with no Device throws on the next lines.
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("Name", Name);
            // These key names must match the ones read in the deserializing constructor, or saved
            // templates stop loading.
            info.AddValue("ModelInfo", Device.ModelInfo);
            info.AddValue("Configuration", Device.Configuration);
        }
        #endregion

    }

    public static class DeviceTemplate
    {
        /// <summary>
        /// Templates sit in one subfolder per device name under the preferences directory.
        /// </summary>
        static string templatePath = Path.Combine(Preferences.PrefDir, "VelleNix", "Templates");

        /// <summary>
        /// Gets the list of templates for the selected device.
        /// </summary>
        /// <param name="device">The selected device.</param>
        /// <returns>List of templates available for the specific device.</returns>
        public static DevTemplate[] GetTemplates(Device device)
        {
            List<DevTemplate> templates = new List<DevTemplate>();

            if (Directory.Exists(Path.Combine(templatePath, device.Name)))
            {
                DirectoryInfo dir = new DirectoryInfo(Path.Combine(templatePath, device.Name));

                // Every file in the folder is deserialized with no extension filter, so any
                // non-template file placed there makes loading throw.
                foreach (FileInfo file in dir.GetFiles())
                {
                    DevTemplate template = (DevTemplate)SerializerHelper.DeserializePreferencesFile(file.FullName, false);
                    templates.Add(template);
                }
            }

            return templates.ToArray();
        }

        public static void SaveTemplate(Device device, string fileName)
        {
            string folder = Path.Combine(templatePath, device.Name);

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Saving with a name already in use overwrites that template file.
            SerializerHelper.SerializePreferencesFile(Path.Combine(folder, fileName + ".xml"), new DevTemplate() { Name = fileName, Device = device }, false);
        }
    }
}
