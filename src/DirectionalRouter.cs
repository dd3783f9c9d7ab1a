/*
 * Computes an orthogonal route of corner points for a diagram line, choosing exit and entry sides
 * from how the start and end shape rectangles lie. CalculateRoute first tries to keep an existing
 * polyline of four or more points by moving only its end segments onto the newly chosen sides. If
 * that adjusted path passes isSolutionValid, it is compared with a fresh route. A fresh route
 * always runs createDirectionalPoints, then buildInitialSolution, then the inherited avoidance
 * steps when AvoidShapes is set. Each step reads and rewrites the shared StartDirection,
 * EndDirection and Solution in that order.
 */
using System;
using System.Collections.Generic;

using Crainiate.ERM4;

namespace PrireNor.PM.Routing
{
    public class DirectionalRouter : BaseRouter
    {
        #region Constructors

        /// <summary>
        /// A padding of 13 in X and Y sets how far buildInitialSolution pushes a same-heading route
        /// past the farther endpoint.
        /// </summary>
        public DirectionalRouter(Crainiate.ERM4.Line line) : base(line, new System.Drawing.PointF(13, 13))
        {
        }

        #endregion

        /// <summary>
        /// Reuses the line's current polyline when it can, otherwise builds a fresh route; every
        /// path returns true, so callers read the outcome from Solution.
        /// </summary>
        public override bool CalculateRoute()
        {
            // Four or more points keep the start edits (first two indices) and end edits (last two
            // indices) on separate points; shorter lines go straight to a fresh route.
            if (Line.Points != null && Line.Points.Count > 3)
            {
                //Get the current points.
                List<System.Drawing.PointF> points =
                    new List<System.Drawing.PointF>((System.Drawing.PointF[])Line.Points.ToArray(typeof(System.Drawing.PointF)));

                //Store the current directions so can test if they have changed.
                PointDirection startDirection = StartDirection;
                // Copied before createDirectionalPoints overwrites the properties, so the tests
                // below can tell whether a side's heading changed.
                PointDirection endDirection = EndDirection;

                //Since we have a polyline we need to recreate the entry exit directions so we can
                //determine the correct initial solution.
                this.createDirectionalPoints();

                //Determine if we can get away with keeping the current segments.
                if (!IsPointInOrigin(points[0], StartOrigin) && startDirection.Direction == StartDirection.Direction)
                {
                    // A vertical first segment moves its second point to StartDirection's X, a
                    // horizontal one to StartDirection's Y, so the first leg stays axis-aligned
                    // once the start point moves.
                    if (points[0].X == points[1].X)
                    {
                        // After RemoveAt, the points[1] in the Insert argument is the old third
                        // point, so its Y (or X below) is reused; in an orthogonal polyline that
                        // equals the removed point's value.
                        points.RemoveAt(1);
                        points.Insert(1, new System.Drawing.PointF(StartDirection.Point.X, points[1].Y));
                    }
                    else
                    {
                        points.RemoveAt(1);
                        points.Insert(1, new System.Drawing.PointF(points[1].X, StartDirection.Point.Y));
                    }

                    // The start point is replaced only after the branch above has compared the
                    // original first two points.
                    points.RemoveAt(0);
                    points.Insert(0, StartDirection.Point);
                }

                //End stuff.
                if (!IsPointInOrigin(points[points.Count - 1], EndOrigin) && endDirection.Direction == EndDirection.Direction)
                {
                    // Mirror of the start edit: after RemoveAt(Count - 2) the list is one shorter,
                    // so Insert at Count - 1 lands just before the end point, and points[Count -
                    // 2] is the old third-from-last point.
                    if (points[points.Count - 1].X == points[points.Count - 2].X)
                    {
                        points.RemoveAt(points.Count - 2);
                        points.Insert(points.Count - 1, new System.Drawing.PointF(EndDirection.Point.X, points[points.Count - 2].Y));
                    }
                    else
                    {
                        points.RemoveAt(points.Count - 2);
                        points.Insert(points.Count - 1, new System.Drawing.PointF(points[points.Count - 2].X, EndDirection.Point.Y));
                    }

                    points.RemoveAt(points.Count - 1);
                    points.Add(EndDirection.Point);
                }

                //Refine the point array as plenty of duplicates may exist between the original shape exit and 
                //entry points.
                RefinePoints(points);

                //If the existing array isn't valid then work out the best direct path.
                if (isSolutionValid(points, StartOrigin, EndOrigin))
                {
                    // The adjusted polyline passed, but a fresh route is still built so the two
                    // can be compared.
                    calculateSolution();

                    // Ties go to the kept polyline: with 5 kept points and a 5-point fresh route,
                    // SetSolution(points) replaces the fresh one.
                    if (points.Count <= this.Solution.Count) this.SetSolution(points);
                    return true;
                }
            }

            // Reached for short lines and for any adjusted polyline that fails isSolutionValid.
            return calculateSolution();
        }

        /// <summary>
        /// Fills Solution with a first orthogonal path from StartDirection.Point to
        /// EndDirection.Point, with corners chosen only by the two headings; shapes are not
        /// consulted here.
        /// </summary>
        private void buildInitialSolution()
        {
            this.Solution.Clear();
            this.Solution.Add(new System.Drawing.PointF(StartDirection.Point.X, StartDirection.Point.Y));

            // With the same heading on both ends, the route runs out past whichever endpoint lies
            // farther that way, by Padding, then back. Example for Right with Padding 13: start
            // (100,50) and end (40,200) give start.X > end.X, so Solution becomes (100,50),
            // (113,50), (113,200), (40,200).
            if (StartDirection.Direction == EndDirection.Direction)
            {
                switch (StartDirection.Direction)
                {
                    case ERouteDirection.Right:
                        if (StartDirection.Point.X > EndDirection.Point.X)
                        {
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X + this.Padding.X, StartDirection.Point.Y));
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X + this.Padding.X, EndDirection.Point.Y));
                        }
                        else
                        {
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X + this.Padding.X, StartDirection.Point.Y));
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X + this.Padding.X, EndDirection.Point.Y));
                        }
                        break;
                    // Left mirrors Right, offsetting the smaller X by minus Padding.X.
                    case ERouteDirection.Left:
                        if (StartDirection.Point.X < EndDirection.Point.X)
                        {
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X - this.Padding.X, StartDirection.Point.Y));
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X - this.Padding.X, EndDirection.Point.Y));
                        }
                        else
                        {
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X - this.Padding.X, StartDirection.Point.Y));
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X - this.Padding.X, EndDirection.Point.Y));
                        }
                        break;
                    // Up subtracts Padding.Y from the smaller Y, and Down adds it to the larger Y.
                    case ERouteDirection.Up:
                        if (StartDirection.Point.Y < EndDirection.Point.Y)
                        {
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X, StartDirection.Point.Y - this.Padding.Y));
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X, StartDirection.Point.Y - this.Padding.Y));
                        }
                        else
                        {
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X, EndDirection.Point.Y - this.Padding.Y));
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X, EndDirection.Point.Y - this.Padding.Y));
                        }
                        break;
                    case ERouteDirection.Down:
                        if (StartDirection.Point.Y > EndDirection.Point.Y)
                        {
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X, StartDirection.Point.Y + this.Padding.Y));
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X, StartDirection.Point.Y + this.Padding.Y));
                        }
                        else
                        {
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X, EndDirection.Point.Y + this.Padding.Y));
                            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X, EndDirection.Point.Y + this.Padding.Y));
                        }
                        break;
                }
            }
            else
            {
                // With different headings, two horizontal sides get a vertical jog at the midpoint
                // X, while a horizontal start with a vertical end gets one corner at (end X, start
                // Y).
                if (StartDirection.Direction == ERouteDirection.Left || StartDirection.Direction == ERouteDirection.Right)
                {
                    if (EndDirection.Direction == ERouteDirection.Left || EndDirection.Direction == ERouteDirection.Right)
                    {
                        // Equal Y leaves a straight segment with only the two endpoints. Example:
                        // start (0,10) and end (100,50) give width 100 and corners (50,10),
                        // (50,50).
                        if (StartDirection.Point.Y != EndDirection.Point.Y)
                        {
                            float width = EndDirection.Point.X - StartDirection.Point.X;
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X + width / 2, StartDirection.Point.Y));
                            Solution.Add(new System.Drawing.PointF(StartDirection.Point.X + width / 2, EndDirection.Point.Y));
                        }
                    }
                    else
                    {
                        Solution.Add(new System.Drawing.PointF(EndDirection.Point.X, StartDirection.Point.Y));
                    }
                }
                else if (EndDirection.Direction == ERouteDirection.Up || EndDirection.Direction == ERouteDirection.Down)
                {
                    // Two vertical sides get a jog at the midpoint Y unless their X values already
                    // match.
                    if (StartDirection.Point.X != EndDirection.Point.X)
                    {
                        float height = EndDirection.Point.Y - StartDirection.Point.Y;
                        Solution.Add(new System.Drawing.PointF(StartDirection.Point.X, StartDirection.Point.Y + height / 2));
                        Solution.Add(new System.Drawing.PointF(EndDirection.Point.X, StartDirection.Point.Y + height / 2));
                    }
                }
                else
                {
                    // A vertical start with a horizontal end gets one corner at (start X, end Y).
                    Solution.Add(new System.Drawing.PointF(StartDirection.Point.X, EndDirection.Point.Y));
                }
            }

            // The end point is always appended, so Solution holds at least two points afterwards.
            Solution.Add(new System.Drawing.PointF(EndDirection.Point.X, EndDirection.Point.Y));
        }

        /// <summary>
        /// Rebuilds directions and the initial route, then, when AvoidShapes is set, passes
        /// Solution through VerifySolutionPoints, VerifySolutionLines, RefineSolution and
        /// RefinePoints in that order; the result is the constant true.
        /// </summary>
        private bool calculateSolution()
        {
            //Create points on the start and end shape that will match the route
            //directions.
            this.createDirectionalPoints();

            //Build initial directional route.
            this.buildInitialSolution();

            if (AvoidShapes)
            {
                //Verify points on route are not in any shapes.
                VerifySolutionPoints();

                //Verify the lines on the route do not cross any shapes.
                VerifySolutionLines();

                //Refine route to produce a final solution.
                RefineSolution();

                //Clean up any duplicates.
                RefinePoints(this.Solution);
            }

            return true;
        }

        /// <summary>
        /// Returns early when either origin is null, leaving both directions unchanged. Otherwise,
        /// directions come from the origins alone and are overridden from rectangles when both
        /// origins have a shape.
        /// </summary>
        private void createDirectionalPoints()
        {
            if (StartOrigin == null || EndOrigin == null) return;

            StartDirection = CreatePointDirection(StartOrigin, EndOrigin);
            EndDirection = CreatePointDirection(EndOrigin, StartOrigin);

            if (StartOrigin.Shape != null && EndOrigin.Shape != null)
            {
                createDirectionalPoints(StartOrigin.Shape, EndOrigin.Shape);
            }
        }

        /// <summary>
        /// Picks sides in three cases: end wholly right of start, end wholly left of start, or the
        /// two overlapping horizontally. Larger Y counts as below, matching the comparisons against
        /// Bottom.
        /// </summary>
        private void createDirectionalPoints(Shape startShape, Shape endShape)
        {
            System.Drawing.RectangleF sr = startShape.Rectangle;
            System.Drawing.RectangleF er = endShape.Rectangle;

            //Start to the finish.
            if (sr.Right < er.X)
            {
                //End outbound direction. If the shape has other lines then try to route
                //the line properly if not route at shape mid point.
                if (this.GetLines(endShape, false, true).Length > 1)
                {
                    //Target below source.
                    if (sr.Bottom < er.Y)
                    {
                        // The wider gap decides the side. Example: start right edge 50 and bottom
                        // 50, end at X 80 and Y 200, give a vertical gap of 150 against 30, so the
                        // end is entered from Up; equal gaps fall to Left.
                        if (er.Y - sr.Bottom > er.X - sr.Right)
                        {
                            EndDirection = CreatePointDirection(endShape, ERouteDirection.Up);
                        }
                        else
                        {
                            EndDirection = CreatePointDirection(endShape, ERouteDirection.Left);
                        }
                    }
                        //Target above source.
                    else if (sr.Y > er.Bottom)
                    {
                        // For an end above the start, a wider vertical gap enters from Down;
                        // otherwise the end is entered from Left.
                        if (sr.Y - er.Bottom > er.X - sr.Right)
                        {
                            EndDirection = CreatePointDirection(endShape, ERouteDirection.Down);
                        }
                        else
                        {
                            EndDirection = CreatePointDirection(endShape, ERouteDirection.Left);
                        }
                    }
                    else
                    {
                        EndDirection = CreatePointDirection(endShape, ERouteDirection.Left);
                    }
                }
                else
                {
                    // When GetLines returns at most one line for the end shape, it is entered from
                    // Left whatever the vertical placement.
                    EndDirection = CreatePointDirection(endShape, ERouteDirection.Left);
                }

                //Start outbound direction. If the shape has other lines then try to route
                //the line properly if not route at shape mid point.
                if (this.GetLines(startShape, true, false).Length > 1)
                {
                    //Target above source.
                    if (sr.Y > er.Bottom)
                    {
                        // The start side uses the same strict gap comparison, choosing Up or Down,
                        // else Right.
                        if (sr.Y - er.Bottom > er.X - sr.Right)
                        {
                            StartDirection = CreatePointDirection(startShape, ERouteDirection.Up);
                        }
                        else
                        {
                            StartDirection = CreatePointDirection(startShape, ERouteDirection.Right);
                        }
                    }
                        //Target below source.
                    else if (sr.Bottom < er.Y)
                    {
                        if (er.Y - sr.Bottom > er.X - sr.Right)
                        {
                            StartDirection = CreatePointDirection(startShape, ERouteDirection.Down);
                        }
                        else
                        {
                            StartDirection = CreatePointDirection(startShape, ERouteDirection.Right);
                        }
                    }
                    else
                    {
                        StartDirection = CreatePointDirection(startShape, ERouteDirection.Right);
                    }
                }
                else
                {
                    StartDirection = CreatePointDirection(startShape, ERouteDirection.Right);
                }
            }
                //Target before start.
            else if (sr.X > er.Right)
            {
                //Target above source.
                if (sr.Y > er.Bottom)
                {
                    // With the end wholly left, the route leaves vertically and enters from the
                    // opposite vertical side; with vertical overlap both use Up, so the route
                    // passes above both direction points.
                    StartDirection = CreatePointDirection(startShape, ERouteDirection.Up);
                    EndDirection = CreatePointDirection(endShape, ERouteDirection.Down);
                }
                    //Target below source.
                else if (sr.Bottom < er.Y)
                {
                    StartDirection = CreatePointDirection(startShape, ERouteDirection.Down);
                    EndDirection = CreatePointDirection(endShape, ERouteDirection.Up);
                }
                    //Target is ouroboros'd
                else
                {
                    StartDirection = CreatePointDirection(startShape, ERouteDirection.Up);
                    EndDirection = CreatePointDirection(endShape, ERouteDirection.Up);
                }
            }
                //Target above or below. 
            else
            {
                //Target above source.
                if (sr.Y > er.Bottom)
                {
                    // When GetLines(endShape, startShape) returns any line, both sides become
                    // Right, so buildInitialSolution loops out to the right; otherwise the route
                    // goes straight up.
                    if (GetLines(endShape, startShape).Length > 0)
                    {
                        StartDirection = CreatePointDirection(startShape, ERouteDirection.Right);
                        EndDirection = CreatePointDirection(endShape, ERouteDirection.Right);
                    }
                    else
                    {
                        StartDirection = CreatePointDirection(startShape, ERouteDirection.Up);
                        EndDirection = CreatePointDirection(endShape, ERouteDirection.Down);
                    }
                }
                    //Target below source.
                else
                {
                    // Rectangles overlapping on both axes also land here, giving Down from the
                    // start and Up into the end.
                    StartDirection = CreatePointDirection(startShape, ERouteDirection.Down);
                    EndDirection = CreatePointDirection(endShape, ERouteDirection.Up);
                }
            }
        }

        /// <summary>
        /// Accepts a polyline only if it has at least two points, starts in start and ends in end
        /// per IsPointInOrigin, has no inner corner on a shape, and has no segment crossing a
        /// shape.
        /// </summary>
        private bool isSolutionValid(List<System.Drawing.PointF> solution, Origin start, Origin end)
        {
            if (solution == null || solution.Count < 2) return false;

            //Check is first point in start.
            if (!IsPointInOrigin(solution[0], start)) return false;

            //Check is last point in end.
            if (!IsPointInOrigin(solution[solution.Count - 1], end)) return false;

            //Check no lines cross a shape.
            for (int i = 1; i < solution.Count; i++)
            {
                System.Drawing.PointF p1 = solution[i - 1];
                System.Drawing.PointF p2 = solution[i];

                //Check if any lines not finishing on the end point cross a shape.
                if (i < (solution.Count - 1))
                {
                    // The loop starts at index 1 and skips the last point, so only inner corners
                    // are probed.
                    Shape s = GetShapeFromPoint(p2.X, p2.Y, false);

                    if (s != null) return false;
                }

                // Every segment, including the first and last, is tested for crossing shapes.
                Shape[] shapes = GetIntersectedShapes(p1, p2);

                if (shapes.Length > 0) return false;
            }

            return true;
        }
    }
}
