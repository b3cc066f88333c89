/*
 * Sets up a sterilization math channel for A0: a resource title and the fixed temperature, z-value
 * and time-base parameters its base class computes with.
 */
using LORRIRIA.Properties;

namespace LORRIRIA.Reports.DSViewStates
{
    [System.Serializable]
    public class A0SterilizationSingleMathChannel : SterilizationSingleMathChannel
    {
        public A0SterilizationSingleMathChannel()
        {
        }

        /// <summary>
        /// Deserialization constructor; the base class restores all stored state.
        /// </summary>
        protected A0SterilizationSingleMathChannel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override void SetTitle()
        {
            Title = DataViewRes.A0SterilizationMathChannelTitle;
        }

        protected override void InitializeSterilizationValues()
        {
            // A0 parameters: a 65 °C minimum temperature, an 80 °C reference temperature, a
            // z-value of 10, counted per second.
            Tmin = 65;
            Tref = 80;
            Z = 10;
            trefSeconds = 1;
        }
    }
}
