using System;
using System.Linq;
using VelleNix;

// The tests share the simulated logger, the preferences and the settings, so they run one at a
// time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LORRIRIA.Tests
{
    /// <summary>
    /// The logger the program finds at start-up, found once for all tests.
    /// </summary>
    internal static class ConnectedLogger
    {
        private static readonly Lazy<Device> logger = new Lazy<Device>(() =>
        {
            DeviceRegistry.Start();
            return DeviceRegistry.devices.Single();
        });

        public static Device Instance
        {
            get { return logger.Value; }
        }
    }
}
