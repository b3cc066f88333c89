using System;
using VelleNix;

namespace LORRIRIA.PrivateLabel
{
    /// <summary>
    /// Pairs a default name with a labeling function that may rename a device and returns a bool.
    /// </summary>
    public sealed class DeviceLabelingInfo
    {
        public DeviceLabelingInfo(string defaultName, Func<Device, bool> label)
        {
            DefaultName = defaultName;
            Label = label;
        }

        /// <summary>
        /// Gets the default name.
        /// </summary>
        /// <value>
        /// The default name.
        /// </value>
        public string DefaultName { get; private set; }
        /// <summary>
        /// Gets the labeling function.
        /// </summary>
        /// <value>
        /// The labeling function.
        /// </value>
        public Func<Device, bool> Label { get; private set; }
    }
}
