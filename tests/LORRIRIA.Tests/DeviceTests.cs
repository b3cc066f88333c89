/*
 * Checks that start-up registers the connected logger along with a COM stream provider. Also
 * checks that a template saved from a virtual logger is listed back with the same model info and
 * configuration.
 */
using System;
using System.IO;
using System.Linq;
using VelleNix;
using Xunit;

namespace LORRIRIA.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void StartUp_PutsTheConnectedLoggerInTheRegistry()
        {
            Device logger = ConnectedLogger.Instance;

            Assert.True(logger.COMConnected);
            Assert.Contains(logger, DeviceRegistry.devices);
            Assert.NotEmpty(DeviceRegistry.comStreamProviders);
        }

        [Fact]
        public void SavedTemplate_IsListedWithTheDevicesConfiguration()
        {
            Device device = Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger);
            // A unique name keeps this template apart from any saved earlier.
            string name = "test-" + Guid.NewGuid().ToString("N");

            DeviceTemplate.SaveTemplate(device, name);
            try
            {
                DevTemplate template = DeviceTemplate.GetTemplates(device).Single(t => t.Name == name);
                Assert.Equal(device.ModelInfo, template.Device.ModelInfo);
                Assert.Equal(device.Configuration, template.Device.Configuration);
            }
            finally
            {
                // Deletes the template file at the path under the device's name where this test
                // expects SaveTemplate to write it.
                File.Delete(Path.Combine(Preferences.PrefDir, "VelleNix", "Templates", device.Name, name + ".xml"));
            }
        }
    }
}
