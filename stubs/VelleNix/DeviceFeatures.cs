// Stand-in for the feature description of a VelleNix device (the VelleNix device SDK, not
// available): what a model can do.
namespace VelleNix
{
    public enum TriggerType
    {
        None,
        StartStop,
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

        public TriggerFeatures TriggerFeatures { get; }

        public Device.SpecialDeviceType DeviceType
        {
            get { return Device.SpecialDeviceType.None; }
        }
    }
}
