using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// The base class for a <see cref="WorkFlowAction"/>.
    /// </summary>
    /// <remarks>
    /// Classes that inherit from this must be marked with the [Serializable] attribute in order to be serialized properly.
    /// </remarks>
    public abstract partial class WorkFlowAction : MTCommon.NotifyPropertyChangedBase, IComparable, ISerializable
    {
        #region Public Properties

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public abstract string Name { get; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Executes this <see cref="WorkFlowAction"/>.
        /// </summary>
        /// <param name="result"></param>
        public abstract void Execute(WorkFlowExecutionResult result);

        /// <summary>
        /// Important that all IWorkFlowActions can be deep copied to avoid shared reference problems.
        /// </summary>
        /// <returns></returns>
        public abstract WorkFlowAction Clone();

        /// <summary>
        /// Override Compare To to make actions sortable and searchable.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Any action sorts after null.
            if (obj == null)
            {
                return 1;
            }

            // Throws InvalidCastException when obj is not a WorkFlowAction. Actions are ordered by
            // culture-sensitive comparison of their display names.
            WorkFlowAction other = (WorkFlowAction)obj;
            return string.Compare(Name, other.Name);
        }

        /// <summary>
        /// Most workflow actions will not have any properties that will invalidate the actions. This will allow the workflow manager to check the
        /// validity of any properties.
        /// </summary>
        public virtual bool IsValid()
        {
            // Override this when an action has settings that must be set before it can run.
            return true;
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }

        #endregion Public Methods
    }
}
