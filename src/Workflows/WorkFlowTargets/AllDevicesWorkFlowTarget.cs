/*
 * A target that matches every device: IncludeInRule and IsSimilar return true for any argument,
 * and Name comes from a resource string that GetDescription reuses.
 */
using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    [Serializable]
    public class AllDevicesWorkFlowTarget : WorkFlowTarget, IEquatable<AllDevicesWorkFlowTarget>
    {
        public AllDevicesWorkFlowTarget()
        {
        }

        protected AllDevicesWorkFlowTarget(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override bool IncludeInRule(VelleNix.Device d)
        {
            return true;
        }

        public override string GetDescription()
        {
            return Name;
        }

        public override string Name
        {
            get { return Properties.WorkflowsRes.AllTargetName; }
        }

        /// <summary>
        /// Returns the same instance instead of a copy, because this class declares no fields of
        /// its own that a copy would need.
        /// </summary>
        public override WorkFlowTarget Clone()
        {
            return this;
        }

        public override bool IsSimilar(WorkFlowTarget target)
        {
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AllDevicesWorkFlowTarget);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region IEquatable<AllDevicesWorkFlowTarget> Members

        /// <summary>
        /// Any non-null instance of this type equals any other, since there are no fields to
        /// compare.
        /// </summary>
        public bool Equals(AllDevicesWorkFlowTarget other)
        {
            return other != null;
        }

        #endregion
    }
}
