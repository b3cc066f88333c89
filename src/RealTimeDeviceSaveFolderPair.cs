using VelleNix;

namespace LORRIRIA
{
    /// <summary>
    /// Represents a pair of Device and SaveFolder for use in 
    /// Real Time data collection.
    /// </summary>
    public class RealTimeDeviceSaveFolderPair
    {
        /// <summary>
        /// Both fields are readonly, so a pair never changes after construction.
        /// </summary>
        private readonly VelleNix.Device _device;
        private readonly string _saveFolder;

        /// <param name="device">The device that will be used to collect data</param>
        /// <param name="folder">The directory in which to save any generated data files</param>
        public RealTimeDeviceSaveFolderPair(VelleNix.Device device, string folder)
        {
            // Neither argument is checked, so a null device or folder is stored as given.
            _device = device;
            _saveFolder = folder;
        }

        public VelleNix.Device Device { get { return _device; } }
        public string SaveFolder { get { return _saveFolder; } }
    }
}
