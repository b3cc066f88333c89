/*
 * Raises Triggered on a background task for a device, but only when the trigger is enabled and
 * TestTarget accepts the device.
 */
using VelleNix;
using MTControls;
using MTControls.Helpers;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    public abstract partial class AsyncWorkFlowTrigger : WorkFlowTrigger
    {
        public event EventHandler<DeviceTriggerEventArgs> Triggered;

        protected void OnTriggered(Device d)
        {
            if (this.IsEnabled && TestTarget(d))
            {
                // Copying the delegate to a local keeps the null check and the call on the same
                // handler, even if subscribers change in between.
                var handler = this.Triggered;

                if (handler != null)
                {
                    Task.Factory.StartNew(() =>
                    {
                        // The pool thread takes the localization culture, so resources resolved
                        // inside handlers match the current UI language.
                        Thread.CurrentThread.CurrentUICulture = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture;

                        handler(this, new DeviceTriggerEventArgs(d));
                    });
                }
            }
        }
    }
}
