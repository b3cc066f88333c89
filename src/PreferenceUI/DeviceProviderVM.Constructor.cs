/*
 * Holds the device provider this view model shows; only this assembly can construct it.
 */
using VelleNix.Communications;

namespace LORRIRIA.PreferenceUI
{
    public partial class DeviceProviderVM
    {
        internal DeviceProviderVM(DeviceProviderBase provider)
        {
            Provider = provider;
        }
    }
}
