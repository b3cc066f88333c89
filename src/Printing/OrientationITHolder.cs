/*
 * Pairs an icon-and-text entry with a page orientation; the property raises no change
 * notification.
 */
using System.Printing;

namespace LORRIRIA.Printing
{
    public class OrientationITHolder : IconAndTextHolder
    {
        private PageOrientation _orientation;

        public PageOrientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }
    }
}
