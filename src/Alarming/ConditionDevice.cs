using MTCommon.Extensions;
using LORRIRIA.Properties;
using System;
using MTCommon;
using VelleNix;
using MTControls;

namespace LORRIRIA.Alarming
{
    /// <summary>
    /// Wraps a device for a condition. Serial and ID are kept separately so a virtual device built
    /// from a model and serial can stand in for a real one.
    /// </summary>
    public class ConditionDevice : MTCommon.NotifyPropertyChangedBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionDevice"/> class.
        /// </summary>
        /// <param name="dev">The device.</param>
        internal ConditionDevice(VelleNix.Device dev)
        {
            this.device = dev;
            this.serialNum = dev.SerialNumber;
            this.id = dev.ID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionDevice"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="serial">The serial.</param>
        internal ConditionDevice(VelleNix.Device.DeviceModel model, string serial)
            : this(model)
        {
            this.serialNum = serial;

            // The serial is copied onto the virtual device only when it is not blank. A blank
            // serial leaves the device's own serial.
            if (!string.IsNullOrWhiteSpace(this.serialNum))
                this.device.SerialNumber = this.serialNum;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionDevice"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        internal ConditionDevice(VelleNix.Device.DeviceModel model)
        {
            // Creates a virtual device from the model, so Device is never null after these
            // constructors.
            ChangeDevice(model);
        }

        #region Properties

        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <value>The device.</value>
        public Device Device
        {
            get { return device; }
        }

        /// <summary>
        /// Gets the serial.
        /// </summary>
        /// <value>The serial.</value>
        public string Serial
        {
            get { return serialNum; }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public string ID
        {
            get { return id; }
        }

        /// <summary>
        /// Gets the simple name.
        /// </summary>
        /// <value>The simple name.</value>
        public string SimpleName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.serialNum) && !string.IsNullOrWhiteSpace(this.id))
                    return string.Format(Constants.SERIAL_RECORDER_FORMAT, this.serialNum, this.id);

                return this.ToString();
            }
        }

        #endregion

        #region MyRegion

        /// <summary>
        /// Changes the device.
        /// </summary>
        /// <param name="model">The model.</param>
        internal void ChangeDevice(VelleNix.Device.DeviceModel model)
        {
            device = VelleNix.Device.CreateVirtualDevice(model);
            OnPropertyChanged("Device");
        }

        #endregion

        //=====================================================================================
        
        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj is ConditionDevice)
            {
                ConditionDevice cd = obj as ConditionDevice;
                // Two condition devices match when they have the same model and the same serial.
                // The ID is not compared; two blank serials of any device match.
                if (this.device.ModelInformation.Model == cd.device.ModelInformation.Model)
                    return string.Equals(cd.Serial, Serial);
            }
            else if (obj is Device)
            {
                Device dev = obj as Device;
                if (dev.ModelInformation.Model == device.ModelInformation.Model)
                {
                    // A blank serial matches any device of the same model. This is how an
                    // any-device condition matches a real device.
                    if (!string.IsNullOrWhiteSpace(Serial))
                        return dev.SerialNumber.Equals(Serial);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
        public override int GetHashCode()
        {
            // From the model and serial, as Equals compares them.
            return device.ModelInformation.Model.GetHashCode() ^ (Serial ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            if (device != null)
            {
                bool hasSerial = !string.IsNullOrWhiteSpace(this.serialNum);
                bool hasId = !string.IsNullOrWhiteSpace(this.id);

                if (hasSerial && hasId)
                    return String.Format(Constants.RECORDER_NAME_ID_FORMAT, serialNum, device.Name, id);

                // With an ID but no serial, the device name fills the serial position of the same
                // format.
                if(hasId)
                    return String.Format(Constants.SERIAL_RECORDER_FORMAT, device.Name, id);

                if (hasSerial)
                    return String.Format(Constants.SERIAL_RECORDER_FORMAT, serialNum, device.Name);

                // With neither serial nor ID, the condition applies to any device of this model.
                return String.Format(AlarmRuleRes.AnyDeviceAlarmConditionFormat, device.Name);
            }
            else
            {
                return Resources.UnknownDevice;
            }
        }

        //=====================================================================================

        private VelleNix.Device device;

        //These values are stored in a different location so we do not have to instantiate 
        //a device to get this information.
        private string serialNum = string.Empty, id = string.Empty;
    }
}
