using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VelleNix;

namespace LORRIRIA.PrivateLabel
{
    /// <summary>
    /// The labels under which the program presents itself and the loggers it supports; a
    /// private-label build overrides them.
    /// </summary>
    public class PrivateLabelInfo
    {
        private Dictionary<Device.DeviceModel, DeviceLabelingInfo> _deviceLabeling;
        private Hashtable _interfaceLabels;

        /// <summary>
        /// The name of the program's file, without its extension.
        /// </summary>
        public virtual string ExeName
        {
            get { return "LORRIRIA"; }
        }

        public virtual string CompanyCode
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The name the program goes by.
        /// </summary>
        public virtual string SoftwareTitle
        {
            get { return ExeName; }
        }

        /// <summary>
        /// The label shown for the key; a key this label doesn't rename is shown as it is.
        /// </summary>
        public string GetInterfaceLabel(string key)
        {
            if (_interfaceLabels == null)
            {
                _interfaceLabels = new Hashtable();
                PopulateInterfaceLabels(_interfaceLabels);
            }
            return _interfaceLabels.Contains(key) ? (string)_interfaceLabels[key] : key;
        }

        /// <summary>
        /// The supported models and the name each is shown under.
        /// </summary>
        public Dictionary<Device.DeviceModel, string> GetSupportedDevicesList()
        {
            return DeviceLabeling.ToDictionary(l => l.Key, l => l.Value.DefaultName);
        }

        /// <summary>
        /// The name the model is shown under; a model this label doesn't support keeps its own name.
        /// </summary>
        public string GetDefaultDeviceName(Device.DeviceModel model)
        {
            DeviceLabelingInfo info;
            return DeviceLabeling.TryGetValue(model, out info) ? info.DefaultName : model.ToString();
        }

        /// <summary>
        /// Names the device as this label shows its model; true when the label renamed it.
        /// </summary>
        public bool LabelDevice(Device device)
        {
            DeviceLabelingInfo info;
            return DeviceLabeling.TryGetValue(device.ModelInformation.Model, out info) && info.Label(device);
        }

        private Dictionary<Device.DeviceModel, DeviceLabelingInfo> DeviceLabeling
        {
            get
            {
                if (_deviceLabeling == null)
                {
                    var labels = new Hashtable();
                    PopulateDeviceLabeling(labels);
                    _deviceLabeling = labels.Keys.Cast<Device.DeviceModel>().OrderBy(m => m).ToDictionary(m => m, m => (DeviceLabelingInfo)labels[m]);
                }
                return _deviceLabeling;
            }
        }

        protected virtual void PopulateInterfaceLabels(IDictionary labels)
        {
        }

        /// <summary>
        /// Every model that logs readings, under the name the device gives itself.
        /// </summary>
        protected virtual void PopulateDeviceLabeling(IDictionary labels)
        {
            foreach (Device.DeviceModel model in Enum.GetValues(typeof(Device.DeviceModel)))
            {
                Device device = Device.CreateVirtualDevice(model);
                if (device.Channels.Count > 0)
                    labels.Add(model, new DeviceLabelingInfo(device.Name, d => false));
            }
        }
    }
}
