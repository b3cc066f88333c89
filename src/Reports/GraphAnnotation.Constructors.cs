/*
 * A new annotation starts from the constructor taking a string, given an empty one.
 */
namespace LORRIRIA.Reports
{
    public partial class GraphAnnotation
    {
        public GraphAnnotation()
            : this(string.Empty)
        {
        }
    }
}
