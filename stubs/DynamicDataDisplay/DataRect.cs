// Stand-in for DynamicDataDisplay's DataRect: a rectangle in data coordinates.
using System;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay
{
    [Serializable]
    public struct DataRect : IEquatable<DataRect>
    {
        public DataRect(double xMin, double yMin, double width, double height)
        {
            XMin = xMin;
            YMin = yMin;
            Width = width;
            Height = height;
        }

        public double XMin { get; set; }
        public double YMin { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double XMax { get { return XMin + Width; } }
        public double YMax { get { return YMin + Height; } }

        public Point Location
        {
            get { return new Point(XMin, YMin); }
            set { XMin = value.X; YMin = value.Y; }
        }

        internal bool IsEmpty { get { return Width <= 0 || Height <= 0 || double.IsNaN(Width) || double.IsNaN(Height); } }

        public Rect ToRect()
        {
            return new Rect(XMin, YMin, Math.Max(0, Width), Math.Max(0, Height));
        }

        internal static DataRect Union(DataRect a, DataRect b)
        {
            if (a.IsEmpty) return b;
            if (b.IsEmpty) return a;
            double xMin = Math.Min(a.XMin, b.XMin), yMin = Math.Min(a.YMin, b.YMin);
            return new DataRect(xMin, yMin, Math.Max(a.XMax, b.XMax) - xMin, Math.Max(a.YMax, b.YMax) - yMin);
        }

        public static implicit operator DataRect(Rect rect)
        {
            return rect.IsEmpty ? new DataRect() : new DataRect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public bool Equals(DataRect other)
        {
            return XMin == other.XMin && YMin == other.YMin && Width == other.Width && Height == other.Height;
        }

        public override bool Equals(object obj)
        {
            return obj is DataRect && Equals((DataRect)obj);
        }

        public override int GetHashCode()
        {
            return XMin.GetHashCode() ^ YMin.GetHashCode() ^ Width.GetHashCode() ^ Height.GetHashCode();
        }

        public static bool operator ==(DataRect a, DataRect b) { return a.Equals(b); }
        public static bool operator !=(DataRect a, DataRect b) { return !a.Equals(b); }
    }
}
