using System.Collections.Generic;
using System.Drawing;

using Crainiate.ERM4;
using Xunit;

namespace PrireNor.PM.Routing.Tests
{
    /// <summary>
    /// Builds diagrams the way a caller does and compares routes with the points a test expects.
    /// </summary>
    internal static class Routes
    {
        /// <summary>
        /// Adds the line from start to end, and any shape not yet in the diagram.
        /// </summary>
        public static Crainiate.ERM4.Line Connect(Diagram diagram, Origin start, Origin end)
        {
            foreach (Origin origin in new Origin[] { start, end })
            {
                if (origin.Shape != null && !diagram.Shapes.ContainsValue(origin.Shape))
                    diagram.Shapes.Add("shape" + diagram.Shapes.Count, origin.Shape);
            }

            Crainiate.ERM4.Line line = new Crainiate.ERM4.Line(start, end);
            diagram.Lines.Add("line" + diagram.Lines.Count, line);
            return line;
        }

        public static Crainiate.ERM4.Line Connect(Diagram diagram, Shape start, Shape end)
        {
            return Connect(diagram, new Origin(start), new Origin(end));
        }

        /// <summary>
        /// Calculates the route and checks it against x, y pairs.
        /// </summary>
        public static void AssertRoute(IRouter router, params float[] xy)
        {
            Assert.True(router.CalculateRoute());
            Assert.Equal(Points(xy), router.Solution);
        }

        public static List<PointF> Points(params float[] xy)
        {
            List<PointF> points = new List<PointF>();
            for (int i = 0; i < xy.Length; i += 2) points.Add(new PointF(xy[i], xy[i + 1]));
            return points;
        }
    }
}
