/*
 * Route headings and segment orientations shared by routers and segments.
 */
namespace PrireNor.PM.Routing
{
    public enum ERouteDirection : byte
    {
        Up,
        Down,
        Left,
        Right
    }

    public enum EOrientation
    {
        Horizontal,
        Vertical
    }
}
