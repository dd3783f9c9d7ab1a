using System.Collections;

using Crainiate.ERM4;
using Xunit;

using static PrireNor.PM.Routing.Tests.Routes;

namespace PrireNor.PM.Routing.Tests
{
    /// <summary>
    /// The rules the routers' jobs rest on: the choice of sides, same-facing ends, shapes that
    /// routes may cross, the clean-up and the reuse of an existing path.
    /// </summary>
    public class RoutingRuleTests
    {
        private class GroupShape : Shape, IRoutingGroup
        {
            public GroupShape(float x, float y, float width, float height) : base(x, y, width, height) { }
        }

        private class PoolShape : Shape, IRoutingPool
        {
            public PoolShape(float x, float y, float width, float height) : base(x, y, width, height) { }
        }

        private Diagram diagram = new Diagram();
        private Shape start = new Shape(200, 200, 80, 40);

        [Theory]
        // The end shape to the right, left and above, left and below, above, below.
        [InlineData(400, 200, false, new float[] { 280, 220, 400, 220 })]
        [InlineData(0, 50, false, new float[] { 240, 200, 240, 145, 40, 145, 40, 90 })]
        [InlineData(0, 350, false, new float[] { 240, 240, 240, 295, 40, 295, 40, 350 })]
        [InlineData(200, 50, false, new float[] { 240, 200, 240, 90 })]
        [InlineData(200, 350, false, new float[] { 240, 240, 240, 350 })]
        // To the right and far below, with other lines on both shapes: the larger vertical gap
        // turns both ends to face down and up instead of right and left.
        [InlineData(300, 400, true, new float[] { 240, 240, 240, 320, 340, 320, 340, 400 })]
        public void DirectionalRouterPicksSidesFromWhereTheEndShapeLies(float x, float y, bool busy, float[] route)
        {
            Shape end = new Shape(x, y, 80, 40);
            Crainiate.ERM4.Line line = Connect(diagram, start, end);

            if (busy)
            {
                Shape other = new Shape(600, 600, 40, 40);
                Connect(diagram, start, other);
                Connect(diagram, other, end);
            }

            AssertRoute(new DirectionalRouter(line), route);
        }

        [Fact]
        public void EndsFacingTheSameWayGoPastTheFartherEnd()
        {
            // Beside and overlapping in height: both leave by the top, above the higher one.
            AssertRoute(new DirectionalRouter(Connect(diagram, start, new Shape(0, 180, 80, 40))),
                240, 200, 240, 167, 40, 167, 40, 180);

            // Above, with a line already back from it: both by the right, past the wider one.
            Shape above = new Shape(200, 50, 120, 40);
            Connect(diagram, above, start);
            AssertRoute(new DirectionalRouter(Connect(diagram, start, above)),
                280, 220, 333, 220, 333, 70, 320, 70);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GroupAndPoolShapesAreCrossed(bool groupOnCorner)
        {
            // The first corner falls inside one, the second leg runs right through the other.
            Shape corner = groupOnCorner ? new GroupShape(170, 200, 40, 40) : new PoolShape(170, 200, 40, 40);
            Shape leg = groupOnCorner ? new PoolShape(185, 250, 10, 40) : new GroupShape(185, 250, 10, 40);
            diagram.Shapes.Add("corner", corner);
            diagram.Shapes.Add("leg", leg);

            AssertRoute(new DirectionalRouter(Connect(diagram, new Shape(0, 200, 80, 40), new Shape(300, 300, 80, 40))),
                80, 220, 190, 220, 190, 320, 300, 320);
        }

        [Theory]
        // Start, between and end shapes, then the route. The turn at the midpoint falls in the
        // shape between; its detour round the near corner adds two corners, which the clean-up
        // takes out again: reached along a horizontal leg, then along a vertical one.
        [InlineData(new float[] { 0, 100, 80, 40, 150, 90, 60, 60, 300, 180, 80, 40 }, new float[] { 80, 120, 136, 120, 136, 200, 300, 200 })]
        [InlineData(new float[] { 100, 0, 40, 80, 100, 170, 30, 40, 130, 300, 40, 80 }, new float[] { 120, 80, 120, 156, 150, 156, 150, 300 })]
        public void CleanUpTakesTheStairStepsOutOfADetour(float[] shapes, float[] route)
        {
            diagram.Shapes.Add("between", new Shape(shapes[4], shapes[5], shapes[6], shapes[7]));
            Shape from = new Shape(shapes[0], shapes[1], shapes[2], shapes[3]);

            AssertRoute(new DirectionalRouter(Connect(diagram, from, new Shape(shapes[8], shapes[9], shapes[10], shapes[11]))), route);
        }

        [Theory]
        // Valid and as short as a fresh route: kept, also from a shape at fractional coordinates
        // that the path leaves by its right or bottom side.
        [InlineData(0, true, new float[] { 80, 120, 110, 120, 110, 20, 250, 20, 250, 120, 300, 120 })]
        [InlineData(0.5f, true, new float[] { 80, 120, 110, 120, 110, 20, 250, 20, 250, 120, 300, 120 })]
        [InlineData(400, true, new float[] { 440, 40, 440, 60, 340, 60, 340, 100 }, 0.5f, 40.6f)]
        // A leg through the shape between, or more points than a fresh route: replaced by it.
        [InlineData(0, false, new float[] { 80, 120, 120, 120, 120, 100, 230, 100, 230, 120, 300, 120 })]
        [InlineData(0, false, new float[] { 80, 120, 110, 120, 110, 20, 250, 20, 250, 60, 260, 60, 260, 120, 300, 120 })]
        public void DirectionalRouterKeepsAnExistingPathOnlyWhileValidAndNotLonger(float startX, bool kept, float[] path, float startY = 100, float startHeight = 40)
        {
            diagram.Shapes.Add("between", new Shape(150, 90, 60, 60));
            Crainiate.ERM4.Line line = Connect(diagram, new Shape(startX, startY, 80.6f, startHeight), new Shape(300, 100, 80, 40));
            line.Points = new ArrayList(Points(path));

            AssertRoute(new DirectionalRouter(line), kept ? path : new float[] { 80, 120, 136, 120, 136, 76, 224, 76, 224, 120, 300, 120 });
        }
    }
}
