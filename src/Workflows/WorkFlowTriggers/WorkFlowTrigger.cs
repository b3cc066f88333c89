/*
 * Base of the triggers that start a workflow; it holds a target, an enabled flag and a
 * description. Setting Target raises its change notice and then has the subclass rebuild
 * Description. GetObjectData saves only the target and the enabled flag, and the serialization
 * constructor sets the fields directly, so Description is neither saved nor rebuilt on load here.
 * The copy constructor clones the target so that the two triggers don't share it.
 */
using System;
using System.Runtime.Serialization;
using LORRIRIA.Workflows.WorkFlowTargets;
using MTCommon;
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    /// <summary>
    /// What makes a workflow run, for the devices its target names. Saved with its target and
    /// whether it is enabled.
    /// </summary>
    [Serializable]
    public abstract class WorkFlowTrigger : NotifyPropertyChangedBase, ISerializable
    {
        private const string TargetPropertyString = "Target";
        private const string IsEnabledPropertyString = "IsEnabled";

        private WorkFlowTarget _target;
        /// <summary>
        /// New triggers start enabled; a restored trigger keeps its saved flag, or true when the
        /// entry is absent.
        /// </summary>
        private bool _isEnabled = true;
        private string _description;

        protected WorkFlowTrigger()
        {
        }

        protected WorkFlowTrigger(WorkFlowTrigger trigger)
        {
            // A null target stays null, which TestTarget reads as naming every device.
            _target = trigger.Target == null ? null : trigger.Target.Clone();
            _isEnabled = trigger.IsEnabled;
        }

        protected WorkFlowTrigger(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name, so unknown ones are skipped and missing ones leave the
            // field defaults.
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == TargetPropertyString)
                    _target = (WorkFlowTarget)info.GetValue(entry.Name, typeof(WorkFlowTarget));
                else if (entry.Name == IsEnabledPropertyString)
                    _isEnabled = info.GetBoolean(entry.Name);
            }
        }

        public abstract string Name { get; }

        public abstract WorkFlowTrigger Clone();

        /// <summary>Describes the trigger with its target in <see cref="Description"/>.</summary>
        protected abstract void UpdateDescription();

        public WorkFlowTarget Target
        {
            get { return _target; }
            set
            {
                _target = value;
                OnPropertyChanged(TargetPropertyString);
                UpdateDescription();
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged(IsEnabledPropertyString);
            }
        }

        public string Description
        {
            get { return _description; }
            protected set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Whether the device is one the target names; a missing target names every device.
        /// </summary>
        protected bool TestTarget(Device d)
        {
            // A target that is set but not valid names no device, so it gives false for every
            // device, while no target at all gives true.
            return Target == null || (Target.IsValid() && Target.IncludeInRule(d));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(TargetPropertyString, Target);
            info.AddValue(IsEnabledPropertyString, IsEnabled);
        }
    }
}
