/*
 * Tests private labelling. A fixed label instance supplies its own title, supported models in a
 * set order, default device names and interface labels, and it renames devices of its model. The
 * label chosen for the running program supplies the program's own title, leaves out the RFC1000_24
 * model and leaves device names unchanged.
 */
using System.Linq;
using LORRIRIA.PrivateLabel;
using VelleNix;
using Xunit;

namespace LORRIRIA.Tests
{
    public class PrivateLabelTests
    {
        [Fact]
        public void DorreDexLabel_NamesItsModelsAndLabels_AndShowsKeysItDoesntDefineAsTheyAre()
        {
            PrivateLabelInfo label = DorreDexPrivateLabelInfo.Instance;

            Assert.Equal("DorreDex Data Server", label.SoftwareTitle);
            // Supported models are expected in this order: the base logger model first, then the
            // label's own model.
            Assert.Equal(new[] { Device.DeviceModel.VelleNixDataLogger, Device.DeviceModel.DorreDexDataLogger }, label.GetSupportedDevicesList().Keys.ToArray());
            Assert.Equal("DorreDexPC", label.GetDefaultDeviceName(Device.DeviceModel.DorreDexDataLogger));
            Assert.Equal("Database Installation - DorreDex® Data Server", label.GetInterfaceLabel("(main)title"));
            // A key the label doesn't define is returned unchanged.
            Assert.Equal("ThermoMaster", label.GetInterfaceLabel("ThermoMaster"));

            Device device = Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger);
            // True means the device was renamed to the label's default name for its model.
            Assert.True(label.LabelDevice(device));
            Assert.Equal("DorreDexPC", device.Name);
        }

        [Fact]
        public void OwnLabel_SupportsTheModelsThatLog_UnderTheirOwnNames()
        {
            // The test host isn't named after a private label.
            PrivateLabelInfo label = PrivateLabel.PrivateLabel.LabelingInformation;
            // The name is read before labelling so any rename would show.
            Device device = Device.CreateVirtualDevice(Device.DeviceModel.VelleNixDataLogger);
            string name = device.Name;

            Assert.Equal("LORRIRIA", label.SoftwareTitle);
            Assert.DoesNotContain(Device.DeviceModel.RFC1000_24, label.GetSupportedDevicesList().Keys.ToArray());
            Assert.Equal(name, label.GetDefaultDeviceName(Device.DeviceModel.VelleNixDataLogger));
            // False means no rename took place, which the next assert confirms.
            Assert.False(label.LabelDevice(device));
            Assert.Equal(name, device.Name);
        }
    }
}
