/*
 * Wraps an action's failure on one device, keeping the inner exception's message and that device
 * so the failure can be reported per device.
 */
using System;
using System.Collections.Generic;
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// An action's error on a device.
    /// </summary>
    public class DeviceWorkflowException : Exception
    {
        public DeviceWorkflowException(Exception innerException, Device device)
            : base(innerException.Message, innerException)
        {
            Devices = new[] { device };
        }

        public IEnumerable<Device> Devices { get; }
    }
}
