/*
 * Defines a workflow target that matches one device by its serial number, which is the only state
 * it holds. The serial is read back from serialization data in the protected constructor and
 * written out in GetObjectData. Setting it raises a property-change notification only when the
 * value actually changes. IncludeInRule checks a single device against the serial, while IsSimilar
 * and Equals compare serials ordinally, ignoring case.
 */
using VelleNix;
using MTCommon;
using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTargets
{

    /// <summary>
    /// Represents a target defined by a device serial.
    /// </summary>
    [Serializable]
    public partial class SerialWorkFlowTarget : WorkFlowTarget, IEquatable<SerialWorkFlowTarget>
    {
        #region Primitive Serializtion Properties

        private const string SerialPropertyString = "Serial";
        #endregion

        #region Primitive Properties

        private string _Serial;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="SerialWorkFlowTarget"/>.
        /// </summary>
        /// <param name="info">Serialization data.</param>
        /// <param name="context">Serialization Context.</param>
        protected SerialWorkFlowTarget(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Scanning the entries instead of calling GetString directly means a missing "Serial"
            // entry leaves Serial null rather than throwing a SerializationException.
            foreach (var entry in info)
            {
                if (entry.Name == SerialPropertyString)
                {
                    // Assigning through the property raises the change notification during
                    // deserialization as well.
                    this.Serial = info.GetString(entry.Name);
                }
            }
        }
        #endregion


        public override string Name
        {
            get { return Properties.WorkflowsRes.SerialTargetName; }
        }

        #region Properties

        public string Serial
        {
            get { return this._Serial; }
            set
            {
                // A repeated value, including null to null, raises no notification.
                if (value != this._Serial)
                {
                    this._Serial = value;

                    base.OnPropertyChanged(SerialPropertyString);
                }
            }
        }
        #endregion

        #region Methods

        public override bool IncludeInRule(Device d)
        {
            // Case is ignored using the invariant culture, so a serial of "ab12" matches a device
            // that reports "AB12".
            return d.SerialNumber.Equals(Serial, StringComparison.InvariantCultureIgnoreCase);
        }

        public override string GetDescription()
        {
            return Serial;
        }

        public override bool IsValid()
        {
            // A null, empty or whitespace-only serial such as " " makes the target invalid.
            return !string.IsNullOrWhiteSpace(Serial);
        }

        public override WorkFlowTarget Clone()
        {
            // The copy carries only the serial.
            return new SerialWorkFlowTarget() { Serial = this.Serial };
        }
        #endregion

        /// <summary>
        /// Any all-devices target counts as similar whatever the serial. Device-and-serial targets
        /// and serial targets count as similar only when their serial matches ignoring case. Every
        /// other target kind returns false.
        /// </summary>
        public override bool IsSimilar(WorkFlowTarget target)
        {
            if (target is AllDevicesWorkFlowTarget)
            {
                return true;
            }
            else if (target is DeviceAndSerialWorkFlowTarget && string.Equals((target as DeviceAndSerialWorkFlowTarget).Serial, Serial, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else if (target is SerialWorkFlowTarget && string.Equals((target as SerialWorkFlowTarget).Serial, Serial, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes under the same key that the deserialization constructor looks for.
            info.AddValue(SerialPropertyString, this.Serial);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SerialWorkFlowTarget);
        }

        /// <summary>
        /// A null other gives false, and two targets whose serials are both null are equal.
        /// </summary>
        public bool Equals(SerialWorkFlowTarget other)
        {
            if (other == null)
                return false;

            return string.Equals(this.Serial, other.Serial, StringComparison.OrdinalIgnoreCase);
        }
    }
}
