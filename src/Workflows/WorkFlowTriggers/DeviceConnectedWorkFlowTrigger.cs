/*
 * Fires a workflow trigger whenever devices are added to the global device registry. Every
 * constructor calls Initialize, which refreshes the description and subscribes to the registry
 * collection through a weak event source. Each added device that passes IsMine goes to
 * OnTriggered, which checks enablement and the target before dispatching on a background task. The
 * description text depends on the kind of target.
 */
using VelleNix;
using MTControls.Helpers.WeakEventListener;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    /// <summary>
    /// Represents a trigger defined by a device connecting.
    /// </summary>
    [Serializable]
    public class DeviceConnectedWorkFlowTrigger : AsyncWorkFlowTrigger
    {
        /// <summary>
        /// The event source sits between the registry and this trigger and is not part of the
        /// serialized data, so each constructor wires it up again through Initialize.
        /// </summary>
        [NonSerialized]
        private CollectionChangedWeakEventSource _weakListener = new CollectionChangedWeakEventSource();

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="DeviceConnectedWorkFlowTrigger"/>.
        /// </summary>
        public DeviceConnectedWorkFlowTrigger()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DeviceConnectedWorkFlowTrigger"/>.
        /// </summary>
        /// <param name="trigger">Connect trigger.</param>
        protected DeviceConnectedWorkFlowTrigger(DeviceConnectedWorkFlowTrigger trigger)
            : base(trigger)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DeviceConnectedWorkFlowTrigger"/>.
        /// </summary>
        /// <param name="info">Serialization data.</param>
        /// <param name="context">Serialization Context.</param>
        protected DeviceConnectedWorkFlowTrigger(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialized instance must subscribe again, since the listener was not restored
            // from the stream.
            Initialize();
        }
        #endregion

        public override string Name
        {
            get { return Properties.WorkflowsRes.ConnectTriggerName; }
        }

        #region Initialization Methods

        /// <summary>
        /// Initializes the workflow trigger.
        /// </summary>
        private void Initialize()
        {
            this.UpdateDescription();

            this._weakListener.CollectionChanged += new NotifyCollectionChangedEventHandler(AttachedDevices_CollectionChanged);
            // The handler is attached before the source is set, so no notification from the
            // registry can arrive without it.
            _weakListener.SetEventSource(global::DeviceRegistry.devices);
        }
        #endregion

        #region Event Methods

        private void AttachedDevices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions trigger; Remove, Replace, Move and Reset notifications are ignored.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // OfType skips any non-Device items, and devices failing IsMine never reach
                // OnTriggered.
                foreach (var device in e.NewItems.OfType<Device>().Where(a => a.IsMine()))
                {
                    OnTriggered(device);
                }
            }
        }
        #endregion

        #region Overriden Methods

        public override WorkFlowTrigger Clone()
        {
            // The copy constructor runs Initialize, so the clone holds its own subscription to the
            // registry.
            return new DeviceConnectedWorkFlowTrigger(this);
        }
        #endregion

        protected override void UpdateDescription()
        {
            // A null target is described the same way as an all-devices target.
            if (this.Target == null || this.Target is LORRIRIA.Workflows.WorkFlowTargets.AllDevicesWorkFlowTarget)
            {
                this.Description = Properties.WorkflowsRes.ConnectTriggerDescAll;
            }
            else if (this.Target is LORRIRIA.Workflows.WorkFlowTargets.DeviceTypeWorkFlowTarget)
            {
                this.Description = string.Format(Properties.WorkflowsRes.ConnectTriggerDescType, (this.Target as LORRIRIA.Workflows.WorkFlowTargets.DeviceTypeWorkFlowTarget).ModelString);
            }
            else
            {
                // Other targets supply their own text, so a serial target inserts its serial into
                // the format.
                this.Description = string.Format(Properties.WorkflowsRes.ConnectTriggerDescFormat, this.Target.GetDescription());
            }
        }
    }
}
