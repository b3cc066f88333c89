/*
 * Preset of SterilizationSingleMathChannel that takes its title from Localization.F_Sub_Devivo and
 * sets Tmin 100, Tref 250, Z 46.4 and trefSeconds 60 through the two overrides. Its serialization
 * constructor only forwards to the base.
 */
using System;

namespace LORRIRIA.Reports.DSViewStates
{
    [Serializable]
    public class FdSterilizationSingleMathChannel : SterilizationSingleMathChannel
    {
        public FdSterilizationSingleMathChannel()
        {
        }

        protected FdSterilizationSingleMathChannel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override void SetTitle() { Title = Localization.F_Sub_Devivo; }

        protected override void InitializeSterilizationValues()
        {
            Tmin = 100;
            Tref = 250;
            Z = 46.4;
            trefSeconds = 60;
        }

    }
}
