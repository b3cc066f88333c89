/*
 * Base class for workflow targets. Subclasses decide per device whether it belongs, through
 * IncludeInRule. GetTargets applies that rule to the global device registry, keeping only devices
 * that pass IsMine and are COM-connected. Targets sort by Name, and subclasses add their own
 * serialization data in GetObjectData.
 */
using VelleNix;
using MTCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    public abstract partial class WorkFlowTarget : NotifyPropertyChangedBase, IComparable, ISerializable
    {
        #region Base Implemenation
        public abstract string Name { get; }

        public abstract bool IncludeInRule(Device d);
        public abstract WorkFlowTarget Clone();
        public abstract string GetDescription();
        public abstract bool IsSimilar(WorkFlowTarget target);
        #endregion


        public virtual string ShortName
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Orders targets by Name. A null argument sorts first, and a non-target argument throws
        /// InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            WorkFlowTarget target = (WorkFlowTarget)obj;

            return string.Compare(Name, target.Name);
        }

        public virtual bool IsValid()
        {
            return true;
        }

        public IEnumerable<Device> GetTargets()
        {
            // Where is deferred, so each enumeration re-reads the registry and evaluates all three
            // conditions afresh for each device.
            return global::DeviceRegistry.devices.Where(val => val.IsMine() && val.COMConnected && this.IncludeInRule(val));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {

        }
    }
}
