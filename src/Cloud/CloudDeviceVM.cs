using VelleNix;
using MTCommon;

namespace LORRIRIA.Cloud
{
    /// <summary>
    /// Cloud Upload Device View Model.
    /// </summary>
    public class CloudDeviceVM : NotifyPropertyChangedBase
    {
        private bool _isSelected;
        private Device _device;
        private int _readings;

        /// <summary>
        /// Constructor. Sets device.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="readings"></param>
        public CloudDeviceVM(Device device, int readings)
        {
            _device = device;
            _readings = readings;
            // New entries start selected, so every listed device is included until the user clears
            // it.
            _isSelected = true;
        }

        #region Properties

        /// <summary>
        /// Selected.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Setting the same value raises no change notification, which avoids needless
                // binding updates.
                if (_isSelected.Equals(value))
                    return;

                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Device SN.
        /// </summary>
        public string SerialNumber { get { return _device.SerialNumber; } }

        /// <summary>
        /// Device ID.
        /// </summary>
        public string ID { get { return _device.ID; } }

        /// <summary>
        /// Readings count.
        /// </summary>
        public int Readings { get { return _readings; } }

        #endregion

        /// <summary>
        /// Updates the underlying device instance. Used when stop logging occurs. Needed for saving at a new status.
        /// </summary>
        /// <param name="device"></param>
        public void UpdateDevice(Device device)
        {
            // Only ID is announced; SerialNumber also reads from the device but raises no
            // notification, so bound views keep the old serial number until they refresh.
            _device = device;
            // The device is replaced without a null check; a null device makes SerialNumber and ID
            // throw on the next read.
            OnPropertyChanged("ID");
        }

        /// <summary>
        /// Updates the underlying readings count. Used when stop logging occurs. Needed for new count.
        /// </summary>
        /// <param name="readings"></param>
        public void UpdateReadings(int readings)
        {
            // Notifies even when the count is unchanged, unlike IsSelected.
            _readings = readings;
            OnPropertyChanged("Readings");
        }
    }
}
