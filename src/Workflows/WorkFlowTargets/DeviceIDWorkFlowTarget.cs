/*
 * Identifies a single device by its ID string, which IncludeInRule compares with each device's ID
 * and which also serves as the description. DeviceID raises a change notification when it changes,
 * and it is written after the base data during serialization and read back by name.
 */
using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    [Serializable]
    public partial class DeviceIDWorkFlowTarget : WorkFlowTarget, IEquatable<DeviceIDWorkFlowTarget>
    {
        public const String DeviceIDPropertyString = "DeviceID";

        private string _DeviceID;

        /// <summary>
        /// Scans every entry and assigns DeviceID only from the one named DeviceID; if that entry
        /// is absent the ID stays null and IsValid returns false.
        /// </summary>
        public DeviceIDWorkFlowTarget(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry item in info)
            {
                if (item.Name == DeviceIDPropertyString)
                {
                    DeviceID = info.GetString(item.Name);
                }
            }
        }

        public string DeviceID
        {
            get { return _DeviceID; }
            set
            {
                if (value == _DeviceID)
                {
                    return;
                }

                _DeviceID = value;
                OnPropertyChanged(DeviceIDPropertyString);
            }
        }

        public override string Name
        {
            get
            {
                return Properties.WorkflowsRes.IDTargetName;
            }
        }

        public override string GetDescription()
        {
            return DeviceID;
        }

        public override bool IsValid()
        {
            return !String.IsNullOrWhiteSpace(DeviceID);
        }

        public override bool IncludeInRule(VelleNix.Device d)
        {
            // The comparison is ordinal and case-sensitive and is called on DeviceID itself, so
            // this target's ID must be set; IsSimilar and Equals ignore case.
            return DeviceID.Equals( d.ID );
        }

        public override WorkFlowTarget Clone()
        {
            // The copy gets DeviceID through the setter, so the new instance raises its own change
            // notification.
            var target = new DeviceIDWorkFlowTarget();
            target.DeviceID = DeviceID;
            return target;
        }

        /// <summary>
        /// Similar to an all-devices target, or to another ID target whose ID matches when case is
        /// ignored; any other kind of target gives false.
        /// </summary>
        public override bool IsSimilar(WorkFlowTarget target)
        {
            if (target is AllDevicesWorkFlowTarget)
            {
                return true;
            }

            var deviceIdTarget = target as DeviceIDWorkFlowTarget;
            if (deviceIdTarget != null)
            {
                if (String.Equals(deviceIdTarget.DeviceID, DeviceID, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(DeviceIDPropertyString, DeviceID);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceIDWorkFlowTarget);
        }

        #region IEquatable<DeviceIDWorkFlowTarget> members

        public bool Equals(DeviceIDWorkFlowTarget other)
        {
            if (other == null)
            {
                return false;
            }

            return String.Equals(DeviceID, other.DeviceID, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
