/*
 * A route endpoint paired with the heading the route takes there, as held in StartDirection and
 * EndDirection.
 */
namespace PrireNor.PM.Routing
{
    public struct PointDirection
    {
        public System.Drawing.PointF Point;
        public ERouteDirection Direction;

        #region Constructors

        /// <summary>
        /// Constructors that take no direction default to Right.
        /// </summary>
        public PointDirection(float x, float y) : this(new System.Drawing.PointF(x, y), ERouteDirection.Right)
        {
        }

        public PointDirection(float x, float y, ERouteDirection direction) : this(new System.Drawing.PointF(x, y), direction)
        {
        }

        public PointDirection(System.Drawing.PointF point) : this(point, ERouteDirection.Right)
        {
        }

        /// <summary>
        /// The other three constructors all chain here.
        /// </summary>
        public PointDirection(System.Drawing.PointF point, ERouteDirection direction)
        {
            this.Point = point;
            this.Direction = direction;
        }

        #endregion
    }
}
