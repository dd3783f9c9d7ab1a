/*
 * Builds a diagram of three shapes and three lines to the end shape, one each from a shape, a port
 * and a free point, and prints each router's route. Print drives every router through IRouter
 * alone. The last call reuses the first router after the caller stores its route on the line and
 * moves the end shape, so that router then routes a line that already has points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Crainiate.ERM4;

namespace PrireNor.PM.Routing.Example
{
    /// <summary>
    /// Builds a small diagram, routes its lines and prints each route's points.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Diagram diagram = new Diagram();
            Shape start = new Shape(0, 100, 80, 40);
            // This shape stands across the straight run from start to end.
            Shape between = new Shape(150, 90, 60, 60);
            Shape end = new Shape(300, 100, 80, 40);
            diagram.Shapes.Add("start", start);
            diagram.Shapes.Add("between", between);
            diagram.Shapes.Add("end", end);

            Crainiate.ERM4.Line line = new Crainiate.ERM4.Line(new Origin(start), new Origin(end));
            Crainiate.ERM4.Line fromPort = new Crainiate.ERM4.Line(new Origin(new Port(start, 40, 140, PortOrientation.Bottom)), new Origin(end));
            Crainiate.ERM4.Line fromPoint = new Crainiate.ERM4.Line(new Origin(new PointF(500, 20)), new Origin(end));
            // Adding through Lines sets each line's Container to the diagram.
            diagram.Lines.Add("line", line);
            diagram.Lines.Add("fromPort", fromPort);
            diagram.Lines.Add("fromPoint", fromPoint);

            DirectionalRouter router = new DirectionalRouter(line);
            Print("Directional, around the shape between", router);
            Print("Simple, around the shape between", new SimpleRouter(line));
            Print("Directional, from a port", new DirectionalRouter(fromPort));
            Print("Directional, from a free point", new DirectionalRouter(fromPoint));

            // A caller keeps the route on its line, then moves a shape and routes again.
            line.Points = router.SolutionArray;
            end.Y = 180;
            Print("Directional, again after the end shape moved down", router);
        }

        private static void Print(string title, IRouter router)
        {
            // The returned bool is ignored, and Solution is read only after this call.
            router.CalculateRoute();

            List<string> points = new List<string>();
            foreach (PointF point in router.Solution) points.Add("(" + point.X + ", " + point.Y + ")");

            Console.WriteLine(title + ": " + string.Join(" ", points));
        }
    }
}
