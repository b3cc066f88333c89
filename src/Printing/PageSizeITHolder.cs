/*
 * Pairs an icon-and-text entry with a page media size plus a width and height, and formats those
 * two values for display.
 */
using System.Printing;
using System.Text;
using System.Windows.Controls;

namespace LORRIRIA.Printing
{
    public class PageSizeITHolder : IconAndTextHolder
    {
        private PageMediaSize _size;

        /// <summary>
        /// Converts each dimension with DisplayUnitConverter, formats it with one decimal in the
        /// current culture, and joins the two as width x height.
        /// </summary>
        public string FriendlySize
        {
            get
            {
                string wStr = DisplayUnitConverter.Convert(this.Width).ToString("F1");
                string separator = " x ";
                string hStr = DisplayUnitConverter.Convert(this.Height).ToString("F1");

                return wStr + separator + hStr;
            }
        }

        /// <summary>
        /// Stored apart from Width and Height; setting it neither updates them nor raises a
        /// notification.
        /// </summary>
        public PageMediaSize Size
        {
            get { return _size; }
            set { _size = value; }
        }

        private double _Width;
        public double Width
        {
            get { return _Width; }
            set
            {
                // Also notifies FriendlySize, because that text is derived from Width.
                if (value == _Width) return;
                _Width = value;
                OnPropertyChanged("Width");
                OnPropertyChanged("FriendlySize");
            }
        }

        private double _Height;
        public double Height
        {
            get { return _Height; }
            set
            {
                if (value == _Height) return;
                _Height = value;
                OnPropertyChanged("Height");
                OnPropertyChanged("FriendlySize");
            }
        }
    }
}
