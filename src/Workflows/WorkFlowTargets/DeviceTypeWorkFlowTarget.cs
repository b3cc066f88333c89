/*
 * Targets every device of one model. Setting DeviceModel caches that model's default name from the
 * private-label information and raises notifications for the model and the name. Name formats the
 * cached name, and ModelString exposes it. The class-wide Devices dictionary is loaded once from
 * the supported-devices list when the type is first used. Serialization stores only DeviceModel,
 * which the deserializing constructor restores through the setter.
 */
using System;
using VelleNix;
using LORRIRIA.PrivateLabel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    [Serializable]
    public partial class DeviceTypeWorkFlowTarget : WorkFlowTarget, IEquatable<DeviceTypeWorkFlowTarget>
    {
        private const String DeviceModelPropertyString = "DeviceModel";

        /// <summary>
        /// Shared by all instances and replaced only inside this class; it maps each supported
        /// model to a string.
        /// </summary>
        private static Dictionary<Device.DeviceModel, String> _devices;

        static DeviceTypeWorkFlowTarget()
        {
            Devices = PrivateLabel.PrivateLabel.LabelingInformation.GetSupportedDevicesList();
        }

        protected DeviceTypeWorkFlowTarget(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Only the DeviceModel entry is read; going through the setter also refreshes the
            // cached model name.
            foreach (SerializationEntry item in info)
            {
                if (item.Name == DeviceModelPropertyString)
                {
                    DeviceModel = (Device.DeviceModel)info.GetValue(item.Name, typeof(Device.DeviceModel));
                }
            }
        }

        public static Dictionary<Device.DeviceModel, String> Devices
        {
            get { return _devices; }
            private set { _devices = value; }
        }

        public override string Name
        {
            get { return String.Format(Properties.WorkflowsRes.TypeTargetNameFormat, _modelName); }
        }

        public string ModelString { get { return _modelName; } }

        /// <summary>
        /// Null until DeviceModel is assigned a value different from the current one.
        /// </summary>
        private string _modelName;

        private Device.DeviceModel _DeviceModel;
        public Device.DeviceModel DeviceModel
        {
            get { return _DeviceModel; }
            set
            {
                if (value == _DeviceModel)
                {
                    return;
                }

                _DeviceModel = value;
                _modelName = PrivateLabel.PrivateLabel.LabelingInformation.GetDefaultDeviceName(value);
                OnPropertyChanged(DeviceModelPropertyString);
                OnPropertyChanged(NamePropertyString);
            }
        }

        public override bool IncludeInRule(VelleNix.Device d)
        {
            // A device matches when its model equals DeviceModel; the serial and the ID play no
            // part.
            return d.ModelInformation.Model == DeviceModel;
        }

        public override string GetDescription()
        {
            return Name;
        }

        public override WorkFlowTarget Clone()
        {
            return new DeviceTypeWorkFlowTarget(DeviceModel);
        }

        /// <summary>
        /// Example: a DeviceAndSerialWorkFlowTarget with the same model is similar whatever its
        /// serial, while one with another model, or a DeviceIDWorkFlowTarget, gives false.
        /// </summary>
        public override bool IsSimilar(WorkFlowTarget target)
        {
            if (target is AllDevicesWorkFlowTarget)
            {
                return true;
            }

            if (target is DeviceTypeWorkFlowTarget)
            {
                if ((target as DeviceTypeWorkFlowTarget).DeviceModel == DeviceModel)
                {
                    return true;
                }
            }
            else if (target is DeviceAndSerialWorkFlowTarget && (target as DeviceAndSerialWorkFlowTarget).Model == DeviceModel)
            {
                return true;
            }

            return false;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Equality, similarity and rule matching depend only on DeviceModel, and it is the
            // only value stored here.
            info.AddValue(DeviceModelPropertyString, DeviceModel);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceTypeWorkFlowTarget);
        }

        #region IEquatable<DeviceTypeWorkFlowTarget> Members

        public bool Equals(DeviceTypeWorkFlowTarget other)
        {
            if (other == null)
            {
                return false;
            }

            return DeviceModel == other.DeviceModel;
        }

        #endregion
    }
}
