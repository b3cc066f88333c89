using MTCommon;
using VelleNix.Channels;

namespace LORRIRIA.Wizards
{
    /// <summary>
    /// The settings a wizard collects for one channel of a device.
    /// </summary>
    public abstract class WizardSettingModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The device's channel the settings are for.
        /// </summary>
        public Channel ReferenceChannel { get; set; }

        /// <summary>
        /// The channel's number, counted from 1.
        /// </summary>
        public int ChannelNumber { get; set; }

        /// <summary>
        /// Whether gain and offset are entered directly rather than as low and high values.
        /// </summary>
        public bool IsGainOffset { get; set; }
    }
}
