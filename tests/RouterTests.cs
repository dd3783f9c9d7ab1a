using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Crainiate.ERM4;
using Xunit;

using static PrireNor.PM.Routing.Tests.Routes;

namespace PrireNor.PM.Routing.Tests
{
    /// <summary>
    /// One test a job of the library, on a diagram with a shape standing between the two a line
    /// joins.
    /// </summary>
    public class RouterTests
    {
        private Diagram diagram = new Diagram();
        private Shape start = new Shape(0, 100, 80, 40);
        private Shape between = new Shape(150, 95, 60, 60);
        private Shape end = new Shape(300, 100, 80, 40);

        public RouterTests()
        {
            diagram.Shapes.Add("between", between);
        }

        [Fact]
        public void DirectionalRouterRoutesAroundTheShapeInTheWay()
        {
            // From the start's right midpoint to the end's left midpoint, over the nearer side of the
            // shape between, at Padding 13 + 1 from it.
            AssertRoute(new DirectionalRouter(Connect(diagram, start, end)),
                80, 120, 136, 120, 136, 81, 224, 81, 224, 120, 300, 120);
        }

        [Fact]
        public void DirectionalRouterKeepsTheBendsOfAMovedLine()
        {
            Crainiate.ERM4.Line line = Connect(diagram, start, end);
            DirectionalRouter router = new DirectionalRouter(line);
            router.CalculateRoute();
            line.Points = router.SolutionArray;

            // A fresh route would now pass below the shape between with as many points; the line
            // keeps its way over it and only its last leg moves.
            end.Y = 110;
            AssertRoute(router, 80, 120, 136, 120, 136, 81, 224, 81, 224, 130, 300, 130);
        }

        [Fact]
        public void SimpleRouterRoutesAroundTheShapeInTheWayWithItsPadding()
        {
            AssertRoute(new SimpleRouter(Connect(diagram, start, end), new PointF(5, 5)),
                80, 120, 144, 120, 144, 89, 216, 89, 216, 120, 300, 120);
        }

        [Fact]
        public void LinesFromAPortAndAFreePointStartThere()
        {
            diagram.Shapes.Remove("between");
            diagram.Shapes.Add("start", start);
            Port port = new Port(start, 40, 140, PortOrientation.Bottom);

            // Down from the port's point, turning halfway to the shape below.
            AssertRoute(new DirectionalRouter(Connect(diagram, new Origin(port), new Origin(new Shape(20, 300, 80, 40)))),
                40, 140, 40, 220, 60, 220, 60, 300);
            AssertRoute(new DirectionalRouter(Connect(diagram, new Origin(new PointF(500, 20)), new Origin(end))),
                500, 20, 440, 20, 440, 120, 380, 120);
        }

        [Fact]
        public void RefinePointsDropsPointsInAStraightRun()
        {
            List<PointF> points = Points(0, 0, 10, 0, 20, 0, 20, 10, 20, 20, 30, 20);
            ArrayList array = new ArrayList(points);

            BaseRouter.RefinePoints(points);
            BaseRouter.RefinePoints(array);

            Assert.Equal(Points(0, 0, 20, 0, 20, 20, 30, 20), points);
            Assert.Equal(points, (PointF[])array.ToArray(typeof(PointF)));
        }

        [Fact]
        public void SettingsTurnOffAvoidanceAndRefuseAPaddingBelowOne()
        {
            DirectionalRouter router = new DirectionalRouter(Connect(diagram, start, end));
            router.AvoidShapes = false;
            AssertRoute(router, 80, 120, 300, 120);

            Assert.Throws<Exception>(() => router.Padding = new PointF(13, 0.5f));
        }
    }
}
