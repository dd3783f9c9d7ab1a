using System.Drawing;

namespace PrireNor.PM.Routing
{
    /// <summary>
    /// Routers fill Solution with the computed path; CalculateRoute returns whether a route was
    /// produced.
    /// </summary>
    public interface IRouter
    {
        #region Properties

        bool AvoidShapes { get; set; }
        Crainiate.ERM4.IContainer Container { get; set; }
        Crainiate.ERM4.Line Line { get; set; }
        System.Drawing.PointF Padding { get; set; }
        System.Collections.Generic.List<PointF> Solution { get; }
        System.Collections.ArrayList SolutionArray { get; }

        #endregion

        bool CalculateRoute();
    }

    /// <summary>
    /// Marks a group shape: routes may cross it.
    /// </summary>
    public interface IRoutingGroup
    {
    }

    /// <summary>
    /// Marks a pool shape: routes may cross it.
    /// </summary>
    public interface IRoutingPool
    {
    }
}
