/*
 * Preset of SterilizationSingleMathChannel that takes its title from Localization.F_Sub_0 and sets
 * Tmin 100, Tref 121.11111111111, Z 10.0 and trefSeconds 60 through the two overrides. Its
 * serialization constructor only forwards to the base.
 */
using System;

namespace LORRIRIA.Reports.DSViewStates
{
    [Serializable]
    public class F0SterilizationSingleMathChannel : SterilizationSingleMathChannel
    {
        public F0SterilizationSingleMathChannel()
        {
        }

        protected F0SterilizationSingleMathChannel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override void SetTitle() { Title = Localization.F_Sub_0; }

        protected override void InitializeSterilizationValues()
        {
            Tmin = 100;
            Tref = 121.11111111111;
            Z = 10.0;
            trefSeconds = 60; 
        }

    }
}
