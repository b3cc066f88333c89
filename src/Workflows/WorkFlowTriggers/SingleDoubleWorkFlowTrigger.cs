/*
 * Adds a single double Value to a synchronous trigger. The value is restored from serialization
 * data and written back after the base data. On a change it raises a notification and rebuilds the
 * description.
 */
using System;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    [Serializable]
    public abstract class SingleDoubleWorkFlowTrigger : SyncWorkFlowTrigger
    {
        private const string ValuePropertyString = "Value";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="SingleDoubleWorkFlowTrigger"/>.
        /// </summary>
        /// <param name="info">Serialization data.</param>
        /// <param name="context">Serialization Context.</param>
        protected SingleDoubleWorkFlowTrigger(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A missing "Value" entry leaves Value at its default of 0 instead of throwing.
            foreach (var entry in info)
            {
                if (entry.Name == ValuePropertyString)
                {
                    this.Value = info.GetDouble(entry.Name);
                }
            }
        }
        #endregion

        #region Primitive Properties

        private double _Value;
        #endregion

        #region Properties

        public double Value
        {
            get { return this._Value; }
            set
            {
                // The comparison is exact, and because NaN != NaN, assigning NaN always counts as
                // a change.
                if (value != this._Value)
                {
                    this._Value = value;

                    base.OnPropertyChanged(ValuePropertyString);
                    // Called from the deserialization constructor, this virtual call runs before
                    // any derived constructor body has executed.
                    this.UpdateDescription();
                }
            }
        }
        #endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then the value under the key the constructor reads.
            base.GetObjectData(info, context);
            info.AddValue(SingleDoubleWorkFlowTrigger.ValuePropertyString, this.Value);
        }
    }
}
