/*
 * Carries the device that caused a trigger to fire; only code inside the class can set it.
 */
using VelleNix;
using System;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    public partial class DeviceTriggerEventArgs : EventArgs
    {
        private Device _device;
        public Device Device
        {
            get { return this._device; }
            private set { this._device = value; }
        }
    }
}
