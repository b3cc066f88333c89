/*
 * Lets derived calculated lines on one channel be created without arguments.
 */
namespace LORRIRIA.Reports.Graph
{
    public abstract partial class SingleChannelCalculatedValueLine
    {
        protected SingleChannelCalculatedValueLine()
        {
        }
    }
}
