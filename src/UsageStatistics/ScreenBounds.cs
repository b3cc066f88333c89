/*
 * Holds a rectangle's position and size as four XML attributes.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// The bounds of one monitor, in pixels.
    /// </summary>
    public class ScreenBounds
    {
        [XmlAttribute]
        public int X { get; set; }
        [XmlAttribute]
        public int Y { get; set; }
        [XmlAttribute]
        public int Width { get; set; }
        [XmlAttribute]
        public int Height { get; set; }

        /// <summary>
        /// Copies the four values only; right and bottom edges follow as X + Width and Y + Height.
        /// </summary>
        public static ScreenBounds FromRectangle(Rectangle bounds)
        {
            return new ScreenBounds { X = bounds.X, Y = bounds.Y, Width = bounds.Width, Height = bounds.Height };
        }
    }
}
