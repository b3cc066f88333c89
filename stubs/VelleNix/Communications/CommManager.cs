// Stand-in for VelleNix.Communications.CommManager (the VelleNix device SDK, not available): looks
// for loggers on its ports and reports those that come and go.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelleNix.Communications
{
    public sealed class DeviceEventArgs : EventArgs
    {
        internal DeviceEventArgs(Device device)
        {
            Device = device;
        }

        public Device Device { get; }
    }

    public static class CommManager
    {
        private static readonly object sync = new object();
        private static readonly List<DeviceProviderBase> providers = new List<DeviceProviderBase> { new SimulatedPort(), new MiWiManager() };
        private static bool searching;

        public static event EventHandler<DeviceEventArgs> DeviceConnected;

        public static event EventHandler<DeviceEventArgs> DeviceDisconnected;

        public static IEnumerable<DeviceProviderBase> Providers
        {
            get { return providers; }
        }

        /// <summary>
        /// Starts looking for loggers: each logger found on an enabled port is connected and
        /// reported.
        /// </summary>
        public static void StartCOMSearch()
        {
            var found = new List<Device>();
            lock (sync)
            {
                searching = true;
                foreach (DeviceProviderBase provider in providers.Where(p => p.Enabled))
                {
                    foreach (Device device in provider.Scan().Where(d => !provider.Attached.Contains(d)).ToList())
                    {
                        device.COMConnected = true;
                        provider.Attached.Add(device);
                        found.Add(device);
                    }
                }
            }
            foreach (Device device in found)
                DeviceConnected?.Invoke(null, new DeviceEventArgs(device));
        }

        /// <summary>
        /// Stops looking for loggers; those connected stay connected.
        /// </summary>
        public static void StopCOMSearch()
        {
            lock (sync)
                searching = false;
        }

        /// <summary>
        /// Lets go of every logger; they are found again at the next search.
        /// </summary>
        public static void Reset()
        {
            var lost = new List<Device>();
            lock (sync)
            {
                foreach (DeviceProviderBase provider in providers)
                {
                    lost.AddRange(provider.Attached);
                    provider.Attached.Clear();
                }
                foreach (Device device in lost)
                    device.COMConnected = false;
            }
            foreach (Device device in lost)
                DeviceDisconnected?.Invoke(null, new DeviceEventArgs(device));
            lock (sync)
            {
                if (!searching)
                    return;
            }
            StartCOMSearch();
        }
    }
}
