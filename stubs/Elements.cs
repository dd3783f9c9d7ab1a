// Stand-in for the outside diagram library Crainiate.ERM4: only the members the routing library and
// its callers use.
namespace Crainiate.ERM4
{
    /// <summary>
    /// Anything a line's end can be docked to: a shape or a port.
    /// </summary>
    public abstract class Element
    {
    }

    public class Shape : Element
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;

        public Shape(float x, float y, float width, float height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public System.Drawing.RectangleF Rectangle
        {
            get { return new System.Drawing.RectangleF(X, Y, Width, Height); }
        }
    }

    public enum PortOrientation
    {
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>
    /// A point on an element, in diagram coordinates, that lines leave or enter in its orientation.
    /// </summary>
    public class Port : Element
    {
        public float X;
        public float Y;
        public PortOrientation Orientation;
        public Element Parent;

        public Port(Element parent, float x, float y, PortOrientation orientation)
        {
            this.Parent = parent;
            this.X = x;
            this.Y = y;
            this.Orientation = orientation;
        }
    }
}
