// Stand-in for the feature description of a VelleNix device (the VelleNix device SDK, not
// available): what a model can do.
namespace VelleNix
{
    public enum TriggerType
    {
        None,
        ReadingPerTrigger
    }

    public sealed class TriggerFeatures
    {
        internal TriggerFeatures(TriggerType type)
        {
            TriggerType = type;
        }

        public bool HasTrigger
        {
            get { return TriggerType != TriggerType.None; }
        }

        public TriggerType TriggerType { get; }
    }

    public sealed class DeviceFeatures
    {
        internal DeviceFeatures(bool requiresCalibration, TriggerType triggerType)
        {
            RequiresCalibration = requiresCalibration;
            TriggerFeatures = new TriggerFeatures(triggerType);
        }

        public bool RequiresCalibration { get; }

        /// <summary>Whether the logger is reached wirelessly, at the rates its network allows.</summary>
        public bool IsWireless { get; internal set; }

        public RealTimeFeatures RealTime { get; } = new RealTimeFeatures();

        public TriggerFeatures TriggerFeatures { get; }

        public Device.SpecialDeviceType DeviceType
        {
            get { return Device.SpecialDeviceType.None; }
        }
    }

    /// <summary>The reading rates a logger allows in real time, in seconds.</summary>
    public sealed class RealTimeFeatures
    {
        public double MinInterval
        {
            get { return 1; }
        }

        public double MaxInterval
        {
            get { return 86400; }
        }
    }
}
