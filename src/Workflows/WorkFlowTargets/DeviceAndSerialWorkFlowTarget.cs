/*
 * Identifies one device by its model and serial number. Whenever Model changes, the model is
 * mapped to a default device name through the private-label information. The Model and Serial
 * setters raise change notifications for themselves and for the name. Name, ShortName and
 * GetDescription format the serial, that name and an optional ID. Only Serial and Model are
 * serialized, and the deserializing constructor reads them back by entry name through the property
 * setters. Matching a device at run time uses the serial alone, while IsSimilar and Equals also
 * compare the model.
 */
using VelleNix;
using LORRIRIA.PrivateLabel;
using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    [Serializable]
    public partial class DeviceAndSerialWorkFlowTarget : WorkFlowTarget, IEquatable<DeviceAndSerialWorkFlowTarget>
    {
        private const String SerialPropertyString = "Serial";
        private const String ModelPropertyString = "Model";

        /// <summary>
        /// Set only by the device constructor; when non-empty it switches Name and ShortName to the
        /// formats that include the ID.
        /// </summary>
        private string _id;
        private string _deviceName;
        private Device.DeviceModel _Model;
        private String _Serial;
        public DeviceAndSerialWorkFlowTarget(Device device)
            : this(device.ModelInformation.Model, device.SerialNumber)
        {
            _id = device.ID;
        }

        protected DeviceAndSerialWorkFlowTarget(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Entries are matched by name, so their order in the stream doesn't matter and any
            // entry with another name is skipped; going through the setters also refreshes the
            // device name.
            foreach (SerializationEntry item in info)
            {
                switch(item.Name)
                {
                    case SerialPropertyString:
                        Serial = info.GetString(item.Name);
                        break;
                    case ModelPropertyString:
                        Model = (Device.DeviceModel)info.GetValue(item.Name, typeof(Device.DeviceModel));
                        break;
                }
            }
        }

        public override string Name
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(_id))
                {
                    return String.Format(Properties.WorkflowsRes.DeviceIDTargetNameFormat, Serial, _deviceName, _id);
                }
                else
                {
                    return String.Format(Properties.WorkflowsRes.DeviceTargetNameFormat, Serial, _deviceName);
                }
            }
        }

        public override string ShortName
        {
            get
            {
                // Without an ID there is no short form, so the full Name is returned.
                return !String.IsNullOrWhiteSpace(_id) ? String.Format(Properties.WorkflowsRes.ShortDeviceIDTargetNameFormat, Serial, _id) : Name;
            }
        }

        public Device.DeviceModel Model
        {
            get { return _Model; }
            set
            {
                // Assigning the current model again does nothing and raises no notifications.
                if (value == _Model)
                {
                    return;
                }

                _Model = value;
                // update device name
                _deviceName = PrivateLabel.PrivateLabel.LabelingInformation.GetDefaultDeviceName(value);
                OnPropertyChanged(ModelPropertyString);
                OnPropertyChanged(NamePropertyString);
            }
        }

        public String Serial
        {
            get { return _Serial; }
            set
            {
                if (value == _Serial)
                {
                    return;
                }

                _Serial = value;
                OnPropertyChanged(SerialPropertyString);
                OnPropertyChanged(NamePropertyString);
            }
        }

        public override string GetDescription()
        {
            return String.Format(Properties.WorkflowsRes.ShortDeviceIDTargetNameFormat, Serial, _deviceName);
        }

        public override bool IsValid()
        {
            // Both the serial and the resolved device name must be non-blank; the name only exists
            // once the Model setter has run.
            return !String.IsNullOrWhiteSpace(Serial) && !String.IsNullOrWhiteSpace(_deviceName);
        }

        public override WorkFlowTarget Clone()
        {
            // Only Model and Serial are passed, so the clone is built from those two values alone.
            return new DeviceAndSerialWorkFlowTarget(Model, Serial);
        }

        public override bool IncludeInRule(Device d)
        {
            // Run-time matching checks the serial only, with case-sensitive String.Equals, whereas
            // IsSimilar and Equals ignore case and also look at the model.
            return d.SerialNumber.Equals( Serial );
        }

        public override bool IsSimilar(WorkFlowTarget target)
        {
            // Example: against a DeviceTypeWorkFlowTarget whose DeviceModel equals this Model, the
            // result is true whatever the serial; against a SerialWorkFlowTarget, only the serials
            // are compared, ignoring case.
            if (target is AllDevicesWorkFlowTarget)
            {
                return true;
            }

            if (target is DeviceAndSerialWorkFlowTarget)
            {
                var deviceAndSerialTarget = target as DeviceAndSerialWorkFlowTarget;
                if (String.Equals(deviceAndSerialTarget.Serial, Serial, StringComparison.OrdinalIgnoreCase) && deviceAndSerialTarget.Model == Model)
                {
                    return true;
                }
            }
            else if(target is DeviceTypeWorkFlowTarget)
            {
                var deviceTypeTarget = target as DeviceTypeWorkFlowTarget;
                if(deviceTypeTarget.DeviceModel == Model)
                {
                    return true;
                }
            }
            else if (target is SerialWorkFlowTarget)
            {
                var serialTarget = target as SerialWorkFlowTarget;
                if (String.Equals(serialTarget.Serial, Serial, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(SerialPropertyString, Serial);
            info.AddValue(ModelPropertyString, Model);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceAndSerialWorkFlowTarget);
        }

        #region IEquatable<DeviceAndSerialWorkFlowTarget> Members

        public bool Equals(DeviceAndSerialWorkFlowTarget other)
        {
            if (other == null)
            {
                return false;
            }

            return Model == other.Model && String.Equals(Serial, other.Serial, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
