/*
 * Keeps observable lists of connected loggers and COM stream providers. Start copies the current
 * providers, subscribes to connect and disconnect events, then begins the search. Each event runs
 * on the thread that called Start, where a new device is labelled and counted in usage statistics
 * before it joins the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using VelleNix;
using VelleNix.Communications;

static class DeviceRegistry
{
    #region Static members
    internal static ObservableCollection<VelleNix.Device> devices = new ObservableCollection<VelleNix.Device>();
    internal static ObservableCollection<ICOMStreamProvider> comStreamProviders = new ObservableCollection<ICOMStreamProvider>();
    /// <summary>
    /// Any device that is not a MiWiDevice counts as mine.
    /// </summary>
    public static bool IsMiWiMine(Device dev)
    {
        if (dev is MiWiDevice)
            return (dev as MiWiDevice).IsMine;
        else
            return true;
    }

    /// <summary>
    /// Starts looking for loggers and keeps the registry current as they come and go. The
    /// collections change on the thread that started the search.
    /// </summary>
    internal static void Start()
    {
        SynchronizationContext context = SynchronizationContext.Current;
        // Runs inline when no context was captured or when already on it; otherwise posts
        // asynchronously, so the collections change on one thread.
        Action<Action> onStartingThread = action =>
        {
            if (context == null || SynchronizationContext.Current == context)
                action();
            else
                context.Post(_ => action(), null);
        };
        CommManager.DeviceConnected += (s, e) => onStartingThread(() =>
        {
            LORRIRIA.PrivateLabel.PrivateLabel.LabelingInformation.LabelDevice(e.Device);
            LORRIRIA.UsageStatistics.StatisticsManager.UsageStats?.AppendConnectionStatistics(e.Device);
            devices.Add(e.Device);
        });
        CommManager.DeviceDisconnected += (s, e) => onStartingThread(() => devices.Remove(e.Device));
        foreach (ICOMStreamProvider provider in CommManager.Providers)
            comStreamProviders.Add(provider);
        CommManager.StartCOMSearch();
    }
    #endregion
}
