// Part of the VelleNix device SDK stand-in: the port on which the simulated logger answers, in
// place of a USB port with a logger plugged in.
using System.Collections.Generic;

namespace VelleNix.Communications
{
    internal sealed class SimulatedPort : DeviceProviderBase
    {
        private SimulatedLogger _logger;

        public override string HardwareName
        {
            get { return "USB"; }
        }

        public override string Name
        {
            get { return "Simulated USB port"; }
        }

        internal override IEnumerable<Device> Scan()
        {
            if (_logger == null)
                _logger = new SimulatedLogger("SIM0001", "Bench");
            yield return _logger;
        }
    }
}
