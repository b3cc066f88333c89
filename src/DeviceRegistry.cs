using System.Collections.ObjectModel;
using VelleNix;
using VelleNix.Communications;

static class DeviceRegistry
{
    #region Static members
    internal static ObservableCollection<VelleNix.Device> devices = new ObservableCollection<VelleNix.Device>();
    internal static ObservableCollection<ICOMStreamProvider> comStreamProviders = new ObservableCollection<ICOMStreamProvider>();
    /// <summary>
    /// Devices that are not MiWi devices always count as owned; only MiWi devices answer from their
    /// own flag.
    /// </summary>
    public static bool IsMiWiMine(Device dev)
    {
        if (dev is MiWiDevice)
            return (dev as MiWiDevice).IsMine;
        else
            return true;
    }
    #endregion
}
