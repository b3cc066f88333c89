/*
 * Sets up the value line properties model on a graph report, handing "Name" to the base.
 */
namespace LORRIRIA.Reports.Graph
{
    public sealed partial class ValueLinePropertiesVM
    {
        public ValueLinePropertiesVM(MTGraph report)
            : base(report, "Name")
        {
        }
    }
}
