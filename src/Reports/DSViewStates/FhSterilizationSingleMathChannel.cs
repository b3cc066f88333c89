using System;

namespace LORRIRIA.Reports.DSViewStates
{
    [Serializable]
    public class FhSterilizationSingleMathChannel : SterilizationSingleMathChannel
    {
        public FhSterilizationSingleMathChannel()
        {
        }

        protected FhSterilizationSingleMathChannel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override void SetTitle() { Title = Localization.F_Sub_H; }

        /// <summary>
        /// Same minimum and reference time as the other presets; only Tref and Z differ.
        /// </summary>
        protected override void InitializeSterilizationValues()
        {
            Tmin = 100;
            Tref = 170;
            Z = 20.0;
            trefSeconds = 60;
        }

    }
}
