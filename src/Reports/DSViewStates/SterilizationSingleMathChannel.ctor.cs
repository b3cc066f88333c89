namespace LORRIRIA.Reports.DSViewStates
{
    public abstract partial class SterilizationSingleMathChannel
    {
        /// <summary>
        /// A new channel starts from its preset's title, values and unit.
        /// </summary>
        protected SterilizationSingleMathChannel()
        {
            SetTitle();
            InitializePrecisionResolution();
            InitializeSterilizationValues();
            UpdateUnit(null, null);
            Modified = false;
        }
    }
}
