/*
 * Makes an annotation for an index, handing the other constructor an empty string.
 */
namespace LORRIRIA.Reports
{
    public partial class VSAnnotation
    {
        public VSAnnotation(int index)
            : this(index, string.Empty)
        {
        }
    }
}
