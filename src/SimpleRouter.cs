/*
 * Lays a basic orthogonal route between the line's two origins with at most two corners, then,
 * when AvoidShapes is set, runs the inherited shape-avoidance steps on Solution.
 */
using System.Drawing;

using Crainiate.ERM4;

namespace PrireNor.PM.Routing
{
    public class SimpleRouter : BaseRouter
    {
        #region Constructors

        /// <summary>
        /// Default padding is 10 in X and Y; the second constructor takes it from the caller.
        /// </summary>
        public SimpleRouter(Crainiate.ERM4.Line line) : base(line, new System.Drawing.PointF(10, 10))
        {
        }

        public SimpleRouter(Crainiate.ERM4.Line line, PointF padding) : base(line, padding)
        {
        }

        #endregion

        /// <summary>
        /// Headings come only from the origins, with no shape-layout override and no reuse of
        /// existing points; the result is always true.
        /// </summary>
        public override bool CalculateRoute()
        {
            StartDirection = CreatePointDirection(StartOrigin, EndOrigin);
            EndDirection = CreatePointDirection(EndOrigin, StartOrigin);

            this.buildInitialSolution();

            if (AvoidShapes)
            {
                //Verify points on route are not in any shapes.
                VerifySolutionPoints();

                //Verify the lines on the route do not cross any shapes.
                VerifySolutionLines();

                //Refine route to produce a final solution.
                RefineSolution();
            }

            return true;
        }

        /// <summary>
        /// Has no same-heading case, so two Right headings at different Y still get a midpoint jog:
        /// start (0,0) and end (60,40) give corners (30,0) and (30,40). A horizontal-vertical pair
        /// gets one corner.
        /// </summary>
        protected void buildInitialSolution()
        {
            this.Solution.Clear();
            this.Solution.Add(new PointF(StartDirection.Point.X, StartDirection.Point.Y));

            if (StartDirection.Direction == ERouteDirection.Left || StartDirection.Direction == ERouteDirection.Right)
            {
                if (EndDirection.Direction == ERouteDirection.Left || EndDirection.Direction == ERouteDirection.Right)
                {
                    // Matching Y here, or matching X below, leaves just the two endpoints.
                    if (StartDirection.Point.Y != EndDirection.Point.Y)
                    {
                        float width = EndDirection.Point.X - StartDirection.Point.X;
                        Solution.Add(new PointF(StartDirection.Point.X + width / 2, StartDirection.Point.Y));
                        Solution.Add(new PointF(StartDirection.Point.X + width / 2, EndDirection.Point.Y));
                    }
                }
                else
                {
                    Solution.Add(new PointF(EndDirection.Point.X, StartDirection.Point.Y));
                }
            }
            else if (EndDirection.Direction == ERouteDirection.Up || EndDirection.Direction == ERouteDirection.Down)
            {
                if (StartDirection.Point.X != EndDirection.Point.X)
                {
                    float height = EndDirection.Point.Y - StartDirection.Point.Y;
                    Solution.Add(new PointF(StartDirection.Point.X, StartDirection.Point.Y + height / 2));
                    Solution.Add(new PointF(EndDirection.Point.X, StartDirection.Point.Y + height / 2));
                }
            }
            else
            {
                Solution.Add(new PointF(StartDirection.Point.X, EndDirection.Point.Y));
            }

            Solution.Add(new PointF(EndDirection.Point.X, EndDirection.Point.Y));
        }
    }
}
