// Stand-in for the outside diagram library Crainiate.ERM4: only the members the routing library and
// its callers use.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Crainiate.ERM4
{
    /// <summary>
    /// One end of a line: docked to a shape, to a port, or free at a location.
    /// </summary>
    public class Origin
    {
        public Shape Shape;
        public Port Port;
        public PointF Location;

        public Origin(Shape shape)
        {
            this.Shape = shape;
        }

        public Origin(Port port)
        {
            this.Port = port;
        }

        public Origin(PointF location)
        {
            this.Location = location;
        }

        public Element DockedElement
        {
            get { return Shape != null ? (Element)Shape : Port; }
        }
    }

    public class Line
    {
        public Origin Start;
        public Origin End;
        /// <summary>The line's current path, as PointF values.</summary>
        public ArrayList Points;
        public IContainer Container;

        public Line(Origin start, Origin end)
        {
            this.Start = start;
            this.End = end;
        }
    }

    public interface IContainer
    {
        Dictionary<string, Shape> Shapes { get; }
        Lines Lines { get; }
    }

    /// <summary>
    /// The lines of a container, by key; a line added here reports the container as its own.
    /// </summary>
    public class Lines : Dictionary<string, Line>
    {
        private IContainer container;

        public Lines(IContainer container)
        {
            this.container = container;
        }

        public new void Add(string key, Line line)
        {
            line.Container = container;
            base.Add(key, line);
        }
    }

    public class Diagram : IContainer
    {
        private Dictionary<string, Shape> shapes = new Dictionary<string, Shape>();
        private Lines lines;

        public Diagram()
        {
            lines = new Lines(this);
        }

        public Dictionary<string, Shape> Shapes
        {
            get { return shapes; }
        }

        public Lines Lines
        {
            get { return lines; }
        }
    }
}
