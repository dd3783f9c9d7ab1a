/*
 * Value type for one route segment, deriving heading, orientation and length from its two
 * endpoints.
 */
using System;

namespace PrireNor.PM.Routing
{
    public struct Line
    {
        public System.Drawing.PointF Start;
        public System.Drawing.PointF End;

        #region Constructors

        public Line(System.Drawing.PointF start, System.Drawing.PointF end)
        {
            this.Start = start;
            this.End = end;
        }


        #endregion

        /// <summary>
        /// X is tested first, so a diagonal segment reports Left or Right and a zero-length one
        /// reports Up.
        /// </summary>
        public ERouteDirection Direction
        {
            get
            {
                if (Start.X < End.X) return ERouteDirection.Right;
                else if (Start.X > End.X) return ERouteDirection.Left;
                else if (Start.Y < End.Y) return ERouteDirection.Down;

                return ERouteDirection.Up;
            }
        }

        /// <summary>
        /// Only equal X counts as vertical, so a zero-length segment is Vertical and a diagonal one
        /// Horizontal.
        /// </summary>
        public EOrientation Orientation
        {
            get
            {
                if (Start.X == End.X) return EOrientation.Vertical;
                return EOrientation.Horizontal;
            }
        }

        /// <summary>
        /// Axis-aligned segments use the absolute difference; others use Euclidean distance, so
        /// (0,0) to (3,4) gives 5.
        /// </summary>
        public float Long
        {
            get
            {
                if (Start.X == End.X)
                {
                    return Math.Abs(End.Y - Start.Y);
                }
                else if (Start.Y == End.Y)
                {
                    return Math.Abs(End.X - Start.X);
                }

                return (float)Math.Sqrt(Math.Pow(End.X - Start.X, 2) + Math.Pow(End.Y - Start.Y, 2));
            }
        }
    }
}
