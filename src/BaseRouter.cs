/*
 * Holds the shared state and geometry helpers for routing a diagram line as a path of axis-aligned
 * points around the shapes in its container. Setting Line copies the line's container and both
 * origins into fields, and every hit test reads those fields. So Line must be set before any route
 * work. Derived classes implement CalculateRoute and work on the shared solution list. That list
 * can be swapped with SetSolution or changed in place. The protected helpers insert detours around
 * padded shapes (VerifySolutionPoints, VerifySolutionLines) or merge staircase corners
 * (RefineSolution, through ChangeCorner). RefinePoints drops the middle point of any three that
 * lie on one vertical or horizontal run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Crainiate.ERM4;
using System.Drawing;

namespace PrireNor.PM.Routing
{
	public abstract class BaseRouter : IRouter
	{
		#region "Variables"
		private bool avoidShapes = true;

		private IContainer container;
		private Crainiate.ERM4.Line line;
		private PointF padding;

		/// <summary>
		/// The Line setter keeps these in step with the line's ends, and GetShapeFromPoint uses
		/// their shapes so the route is not blocked by the shapes it connects.
		/// </summary>
		protected Origin StartOrigin;
		protected Origin EndOrigin;
		protected PointDirection StartDirection;
		protected PointDirection EndDirection;

		/// <summary>
		/// Ordered bend points of the route, first to last. The helpers below insert and remove
		/// points here in place, so their indexes shift as they run.
		/// </summary>
		private List<PointF> solution;
		#endregion

		#region "Constructors"
		/// <summary>
		/// Defaults the clearance kept around every shape to 13 units on each axis.
		/// </summary>
		protected BaseRouter(Crainiate.ERM4.Line line)
			: this(line, new PointF(13, 13))
		{

		}

		protected BaseRouter(Crainiate.ERM4.Line line, PointF padding)
		{
			// Line is assigned first so its setter fills Container and the origins, and Padding
			// goes through its range check.
			this.Line = line;
			this.Padding = padding;

			this.solution = new List<PointF>();
		}
		#endregion

		#region "Properties"
		public bool AvoidShapes
		{
			get { return avoidShapes; }
			set { avoidShapes = value; }
		}

		public IContainer Container
		{
			get { return container; }
			set { container = value; }
		}

		public Crainiate.ERM4.Line Line
		{
			get { return line; }
			// Clearing the line also clears the container and origins. Hit tests then find no
			// shapes, and a null origin is never treated as an endpoint shape.
			set
			{
				line = value;

				if (line != null)
				{
					Container = line.Container;
					StartOrigin = line.Start;
					EndOrigin = line.End;
				}
				else
				{
					Container = null;
					StartOrigin = null;
					EndOrigin = null;
				}
			}
		}

		public PointF Padding
		{
			get { return padding; }
			set
			{
				// Each axis must be at least 1. For example, (0.5, 13) is rejected with a plain
				// Exception and the old padding is kept.
				if (value.X < 1 || value.Y < 1)
					throw new Exception("Invalid value for the Padding property of the CRouter class." + Environment.NewLine +
						"The X and Y values must be 1 or greater.");

				padding = value;
			}
		}

		public List<PointF> Solution
		{
			get { return solution; }
		}

		/// <summary>
		/// Builds a new ArrayList from the points each time it is read, so adding to or removing
		/// from the returned list leaves the solution unchanged.
		/// </summary>
		public ArrayList SolutionArray
		{
			get { return new ArrayList(solution); }
		}
		#endregion

		#region "Methods"
		public abstract bool CalculateRoute();

		/// <summary>
		/// Merges three corners into one. Points index to index+2 are replaced by newPoint, but
		/// only when newPoint is clear of every padded shape, both neighbours index-1 and index+3
		/// exist, and the straight segments from each neighbour to newPoint cross no shape.
		/// Example: A(0,0) B(0,10) C(10,10) D(10,20) E(20,20) with index 1 and newPoint (0,20)
		/// becomes A (0,20) E. Returns false and leaves the list untouched otherwise.
		/// </summary>
		protected bool ChangeCorner(int index, PointF newPoint)
		{
			Shape shape = GetShapeFromPoint(newPoint.X, newPoint.Y);

			if (shape == null)
			{
				if ((index - 1) < 0 | (index + 3) > (solution.Count - 1)) return false;

				PointF startPoint = solution[index - 1];
				PointF endPoint = solution[index + 3];

				Shape[] shapes1 = GetIntersectedShapes(startPoint, newPoint);
				Shape[] shapes2 = GetIntersectedShapes(newPoint, endPoint);

				if (shapes1.Length == 0 && shapes2.Length == 0)
				{
					solution.RemoveAt(index);
					solution.RemoveAt(index);
					solution.RemoveAt(index);

					solution.Insert(index, newPoint);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reports shapes that a horizontal or vertical segment passes fully across. The segment's
		/// fixed coordinate must lie within the shape's unpadded bounds, and its ends must lie on
		/// both sides of the shape. A segment that ends inside a shape, or a diagonal one, finds
		/// nothing. Group and pool shapes are never reported.
		/// </summary>
		protected Shape[] GetIntersectedShapes(PointF startPoint, PointF endPoint)
		{
			ArrayList shapes = new ArrayList();

			if (container != null)
			{
				foreach (Shape shape in container.Shapes.Values)
				{
					if (!(shape is IRoutingGroup || shape is IRoutingPool))
					{
						if (startPoint.Y == endPoint.Y && startPoint.Y >= shape.Y && startPoint.Y <= shape.Y + shape.Height)
						{
							if ((startPoint.X <= shape.X && endPoint.X >= shape.X + shape.Width) ||
								(endPoint.X <= shape.X && startPoint.X >= shape.X + shape.Width))
							{
								shapes.Add(shape);
							}
						}
						else if (startPoint.X == endPoint.X && startPoint.X >= shape.X && startPoint.X <= shape.X + shape.Width)
						{
							if ((startPoint.Y <= shape.Y && endPoint.Y >= shape.Y + shape.Height) ||
								(endPoint.Y <= shape.Y && startPoint.Y >= shape.Y + shape.Height))
							{
								shapes.Add(shape);
							}
						}
					}
				}
			}

			return (Shape[])shapes.ToArray(typeof(Shape));
		}

		/// <summary>
		/// Collects lines leaving and/or entering the element. With both flags set, a line whose
		/// two ends dock on the element is added twice.
		/// </summary>
		protected Crainiate.ERM4.Line[] GetLines(Element element, bool outputLines, bool inputLines)
		{
			List<Crainiate.ERM4.Line> lines = new List<Crainiate.ERM4.Line>();

			if (this.Container != null)
			{
				foreach (Crainiate.ERM4.Line line in this.Container.Lines.Values)
				{
					if (outputLines && line.Start.DockedElement == element) lines.Add(line);
					if (inputLines && line.End.DockedElement == element) lines.Add(line);
				}
			}

			return lines.ToArray();
		}

		/// <summary>
		/// Returns only lines that run from startElement to endElement in that direction, in the
		/// container's dictionary order.
		/// </summary>
		protected Crainiate.ERM4.Line[] GetLines(Element startElement, Element endElement)
		{
			List<Crainiate.ERM4.Line> lines = new List<Crainiate.ERM4.Line>();

			if (this.Container != null)
			{
				foreach (Crainiate.ERM4.Line line in this.Container.Lines.Values)
				{
					if (line.Start.DockedElement == startElement && line.End.DockedElement == endElement) lines.Add(line);
				}
			}

			return lines.ToArray();
		}

		protected Shape GetShapeFromPoint(float x, float y)
		{
			return GetShapeFromPoint(x, y, true);
		}

		/// <summary>
		/// Returns the first shape, in the container's dictionary order, whose rectangle grown by
		/// Padding contains the point, edges included. Example: a shape at X=100 with Width 50 and
		/// padding 13 covers x from 87 to 163. Group and pool shapes never match, and the line's
		/// own end shapes are skipped unless ignoreOriginShapes is false.
		/// </summary>
		protected Shape GetShapeFromPoint(float x, float y, bool ignoreOriginShapes)
		{
			if (container != null)
			{
				foreach (Shape shape in container.Shapes.Values)
				{
					bool click = true;

					if (ignoreOriginShapes)
					{
						if ((StartOrigin != null && shape == StartOrigin.Shape) ||
							(EndOrigin != null && shape == EndOrigin.Shape)) click = false;
					}

					if (shape is IRoutingGroup || shape is IRoutingPool) click = false;

					if (click)
					{
						if ((x >= (shape.X - padding.X) && x <= (shape.X + shape.Width + padding.X)) &&
							(y >= (shape.Y - padding.Y) && y <= (shape.Y + shape.Height + padding.Y)))
						{
							return shape;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Slides a window of four consecutive segments (points i-1 to i+3) along the route. Each
		/// case below tries to swap a staircase for one corner through ChangeCorner, depending on
		/// which of the segments point the same Direction and how their Long values compare. After
		/// a merge, i is stepped back so the shortened route is checked again from earlier points.
		/// </summary>
		protected virtual void RefineSolution()
		{
			int i = 1;

			// The window needs point i+3, so the loop ends once fewer than four segments remain
			// from i-1.
			while (i < solution.Count - 3)
			{
				Line line1 = new Line(solution[i - 1], solution[i]);
				Line line2 = new Line(solution[i], solution[i + 1]);
				Line line3 = new Line(solution[i + 1], solution[i + 2]);
				Line line4 = new Line(solution[i + 2], solution[i + 3]);

				if (line1.Direction == line3.Direction)
				{
					if (line2.Direction == line4.Direction)
					{
						if (line1.Orientation == EOrientation.Vertical)
						{
							PointF newPoint = new PointF(line1.Start.X, line4.Start.Y);

							if (ChangeCorner(i, newPoint))
								i--;
						}
						else
						{
							PointF newPoint = new PointF(line4.Start.X, line1.Start.Y);

							if (ChangeCorner(i, newPoint))
								i--;
						}
					}
					else if (line2.Long == line4.Long)
					{
						if (line1.Orientation == EOrientation.Vertical)
						{
							PointF newPoint = new PointF(line1.Start.X, line4.Start.Y);

							if (ChangeCorner(i, newPoint))
							{
								solution.RemoveAt(i);
								if (solution.Count > (i + 1)) solution.RemoveAt(i);
								i = i - 2;
							}
						}
						else
						{
							PointF newPoint = new PointF(line4.Start.X, line1.Start.Y);

							if (ChangeCorner(i, newPoint))
							{
								solution.RemoveAt(i);
								if (solution.Count > (i + 1)) solution.RemoveAt(i);
								i = i - 2;
							}
						}
					}
					else if (line4.Long > line2.Long)
					{
						if (line1.Orientation == EOrientation.Vertical)
						{
							PointF newPoint = new PointF(line1.Start.X, line4.Start.Y);

							if (ChangeCorner(i, newPoint))
								i = i - 2;
						}
						else
						{
							PointF newPoint = new PointF(line4.Start.X, line1.Start.Y);

							if (ChangeCorner(i, newPoint))
								i = i - 2;
						}
					}
					else if (line2.Long > line4.Long)
					{
						// ChangeCorner at i+1 needs a neighbour at i+4, so this case runs only
						// when that point exists.
						if ((i < solution.Count - 4))
						{
							if (line1.Orientation == EOrientation.Vertical)
							{
								PointF newPoint = new PointF(line4.End.X, line2.Start.Y);

								if (ChangeCorner((i + 1), newPoint))
									i = i - 2;
							}
							else
							{
								PointF newPoint = new PointF(line2.Start.X, line4.End.Y);

								if (ChangeCorner((i + 1), newPoint))
									i = i - 2;
							}
						}
					}
				}
				else if (line2.Direction == line4.Direction)
				{
					if (line1.Long > line3.Long)
					{
						if (line1.Orientation == EOrientation.Vertical)
						{
							PointF newPoint = new PointF(line1.Start.X, line4.Start.Y);

							if (ChangeCorner(i, newPoint))
								i = i - 2;
						}
						else
						{
							PointF newPoint = new PointF(line4.Start.X, line1.Start.Y);

							if (ChangeCorner(i, newPoint))
								i = i - 2;
						}
					}
					else if (line3.Long > line1.Long)
					{
						// ChangeCorner at i-1 needs a neighbour at i-2, which exists only when i
						// is above 1.
						if (i > 1)
						{
							if (line1.Orientation == EOrientation.Vertical)
							{
								PointF newPoint = new PointF(line3.Start.X, line1.Start.Y);

								if (ChangeCorner((i - 1), newPoint))
									i = i - 2;
							}
							else
							{
								PointF newPoint = new PointF(line1.Start.X, line3.Start.Y);

								if (ChangeCorner((i - 1), newPoint))
									i = i - 2;
							}
						}
					}
				}

				// Stepping back can push i to zero or below, and the window cannot start before
				// point 1. So i restarts at 1 instead of incrementing.
				if (i > 0)
					i++;
				else
					i = 1;
			}
		}

		protected void SetSolution(List<PointF> solution)
		{
			this.solution = solution;
		}

		/// <summary>
		/// Checks each interior point for being inside a padded shape. A point that is inside is
		/// replaced by three points that route around a corner of the shape, one unit beyond the
		/// padding. The list grows as it goes, so the inserted points are checked on later passes.
		/// </summary>
		protected virtual void VerifySolutionPoints()
		{
			for (int i = 2; i < (solution.Count); i++)
			{
				PointF change = solution[i - 1];
				Shape shape = GetShapeFromPoint(change.X, change.Y);

				if (shape != null)
				{
					PointF point1 = solution[i - 2];
					PointF point2 = solution[i];

					float detourX, detourY;

					// When the incoming segment is horizontal, the detour column is taken on
					// point1's side of the shape and the detour row on point2's side. Otherwise
					// the roles swap. Example: a shape at X=100 with Width 50 and padding 13 gives
					// 164 on the right or 86 on the left.
					if (point1.Y == change.Y)
					{
						detourX = (point1.X > shape.X) ? ((shape.X + shape.Width) + padding.X + 1) : (shape.X - padding.X - 1);
						detourY = (point2.Y > shape.Y) ? ((shape.Y + shape.Height) + padding.Y + 1) : (shape.Y - padding.Y - 1);
					}
					else
					{
						detourX = (point2.X > shape.X) ? ((shape.X + shape.Width) + padding.X + 1) : (shape.X - padding.X - 1);
						detourY = (point1.Y > shape.Y) ? ((shape.Y + shape.Height) + padding.Y + 1) : (shape.Y - padding.Y - 1);
					}

					// The detour is used only when its outer corner and both new elbow points are
					// clear of padded shapes. Otherwise the original point stays.
					if (GetShapeFromPoint(detourX, detourY) == null)
					{
						if (point1.Y == change.Y)
						{
							if (GetShapeFromPoint(point2.X, detourY) == null &&
								GetShapeFromPoint(detourX, point1.Y) == null)
							{
								// Each insert goes at the same index, so the last one inserted
								// ends up first. The final order runs from point1's side, through
								// the outer corner, to point2's side.
								solution.RemoveAt(i - 1);
								solution.Insert(i - 1, new PointF(point2.X, detourY));
								solution.Insert(i - 1, new PointF(detourX, detourY));
								solution.Insert(i - 1, new PointF(detourX, point1.Y));
							}
						}
						else
						{
							if (GetShapeFromPoint(detourX, point2.Y) == null &&
								GetShapeFromPoint(point1.X, detourY) == null)
							{
								solution.RemoveAt(i - 1);
								solution.Insert(i - 1, new PointF(detourX, point2.Y));
								solution.Insert(i - 1, new PointF(detourX, detourY));
								solution.Insert(i - 1, new PointF(point1.X, detourY));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For each segment that crosses shapes, builds a four-point detour around the joint
		/// unpadded bounds of those shapes and inserts it between the segment's ends. The later
		/// passes then check the new segments too.
		/// </summary>
		protected virtual void VerifySolutionLines()
		{
			for (int i = 1; i < solution.Count; i++)
			{
				PointF start = solution[i - 1];
				PointF end = solution[i];

				Shape[] shapes = GetIntersectedShapes(start, end);

				if (shapes.Length > 0)
				{
					float left = 0;
					float top = 0;
					float right = 0;
					float bottom = 0;

					//Calculate the area with shapes inside
					for (int j = 0; j < shapes.Length; j++)
					{
						Shape shape = shapes[j];

						if (j == 0)
						{
							left = shape.X;
							top = shape.Y;
							right = left + shape.Width;
							bottom = top + shape.Height;
						}
						else
						{
							if (left > shape.X) left = shape.X;
							if (top > shape.Y) top = shape.Y;
							if (right < (shape.X + shape.Width)) right = shape.X + shape.Width;
							if (bottom < (shape.Y + shape.Height)) bottom = shape.Y + shape.Height;
						}
					}

					bool changed = true;
					PointF p1, p2, p3, p4;

					// A vertical segment detours on the nearer side. Example: from (120,0) to
					// (120,300) past bounds 100..150 by 100..140 with padding 13: 20 < 30, so
					// detourX is 86, giving (120,86) (86,86) (86,154) (120,154).
					if (start.X == end.X)
					{
						float detourX = ((start.X - left) < (right - start.X)) ? left - Padding.X - 1 : right + Padding.X + 1;

						p1 = new PointF(start.X, (start.Y < end.Y) ? top - Padding.Y - 1 : bottom + Padding.Y + 1);
						p2 = new PointF(detourX, (start.Y < end.Y) ? top - Padding.Y - 1 : bottom + Padding.Y + 1);
						p3 = new PointF(detourX, (start.Y < end.Y) ? bottom + Padding.Y + 1 : top - Padding.Y - 1);
						p4 = new PointF(start.X, (start.Y < end.Y) ? bottom + Padding.Y + 1 : top - Padding.Y - 1);
					}
					else
					{
						// A horizontal segment goes below when its Y is nearer the bottom edge and
						// above otherwise, stepping out before the left or right edge depending on
						// travel direction.
						float detourY = ((bottom - start.Y) < (start.Y - top)) ? bottom + Padding.Y + 1 : top - Padding.Y - 1;

						p1 = new PointF((start.X < end.X) ? left - Padding.X - 1 : right + Padding.X + 1, start.Y);
						p2 = new PointF((start.X < end.X) ? left - Padding.X - 1 : right + Padding.X + 1, detourY);
						p3 = new PointF((start.X < end.X) ? right + Padding.X + 1 : left - Padding.X - 1, detourY);
						p4 = new PointF((start.X < end.X) ? right + Padding.X + 1 : left - Padding.X - 1, start.Y);
					}

					// The detour is dropped if any new point is inside a padded shape, or if any
					// of the three new segments between them crosses a shape.
					if (GetShapeFromPoint(p1.X, p1.Y) != null ||
						GetShapeFromPoint(p2.X, p2.Y) != null ||
						GetShapeFromPoint(p3.X, p3.Y) != null ||
						GetShapeFromPoint(p4.X, p4.Y) != null) changed = false;

					if (GetIntersectedShapes(p1, p2).Length > 0 ||
						GetIntersectedShapes(p2, p3).Length > 0 ||
						GetIntersectedShapes(p3, p4).Length > 0) changed = false;

					if (changed)
					{
						// Inserting at i in reverse order leaves p1 to p4 in travel order between
						// start and end.
						solution.Insert(i, p4);
						solution.Insert(i, p3);
						solution.Insert(i, p2);
						solution.Insert(i, p1);
					}
				}
			}
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Chooses where a route leaves an origin and which way it heads. A shape origin exits from
		/// the midpoint of the side facing the target: right if the target lies wholly past its
		/// right edge, then left, then up, otherwise down. A port uses its own orientation, and
		/// anything other than right, left or top counts as down. A free point heads right, left,
		/// up or down from itself. Against a free target it heads only right or left.
		/// </summary>
		protected static PointDirection CreatePointDirection(Origin origin, Origin target)
		{
			if (origin.Shape != null)
			{
				if (target.Shape != null || target.Port != null)
				{
					// A target docked to a port takes the port's parent. If that parent is not a
					// Shape, the route defaults to heading right.
					Shape shape = target.Shape != null ? target.Shape : target.Port.Parent as Shape;

					if (shape != null)
					{
						if (shape.X > (origin.Shape.X + origin.Shape.Width))
						{
							return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Right);
						}
						else if ((shape.X + shape.Width) < origin.Shape.X)
						{
							return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Left);
						}
						else if ((shape.Y + shape.Height) < origin.Shape.Y)
						{
							return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Up);
						}
						else
						{
							return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Down);
						}
					}
					else
					{
						return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Right);
					}
				}
				else
				{
					if (target.Location.X > origin.Shape.X + origin.Shape.Width)
					{
						return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Right);
					}
					else if (target.Location.X < origin.Shape.X)
					{
						return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Left);
					}
					else if (target.Location.Y < origin.Shape.Y)
					{
						return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Up);
					}
					else
					{
						return BaseRouter.CreatePointDirection(origin.Shape, ERouteDirection.Down);
					}
				}
			}
			else
			{
				if (origin.Port != null)
				{
					switch (origin.Port.Orientation)
					{
						case PortOrientation.Right:
							return new PointDirection((int)origin.Port.X, (int)origin.Port.Y, ERouteDirection.Right);
						case PortOrientation.Left:
							return new PointDirection((int)origin.Port.X, (int)origin.Port.Y, ERouteDirection.Left);
						case PortOrientation.Top:
							return new PointDirection((int)origin.Port.X, (int)origin.Port.Y, ERouteDirection.Up);
						default:
							return new PointDirection((int)origin.Port.X, (int)origin.Port.Y, ERouteDirection.Down);
					}
				}
				else
				{
					if (target.Shape != null || target.Port != null)
					{
						Shape shape = target.Shape != null ? target.Shape : target.Port.Parent as Shape;

						if (shape != null)
						{
							if (shape.X > origin.Location.X)
							{
								return new PointDirection((int)origin.Location.X, (int)origin.Location.Y, ERouteDirection.Right);
							}
							else if ((shape.X + shape.Width) < origin.Location.X)
							{
								return new PointDirection((int)origin.Location.X, (int)origin.Location.Y, ERouteDirection.Left);
							}
							else if ((shape.Y + shape.Height) < origin.Location.Y)
							{
								return new PointDirection((int)origin.Location.X, (int)origin.Location.Y, ERouteDirection.Up);
							}
							else
							{
								return new PointDirection((int)origin.Location.X, (int)origin.Location.Y, ERouteDirection.Down);
							}
						}
						else
						{
							return new PointDirection((int)origin.Location.X, (int)origin.Location.Y, ERouteDirection.Right);
						}
					}
					else
					{
						if (target.Location.X > origin.Location.X)
						{
							return new PointDirection((int)origin.Location.X, (int)origin.Location.Y, ERouteDirection.Right);
						}
						else
						{
							return new PointDirection((int)origin.Location.X, (int)origin.Location.Y, ERouteDirection.Left);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the midpoint of the chosen side, truncating each term separately. Example:
		/// X=10.7 and Width=5 give 10 + 2 = 12 as the middle of the top edge.
		/// </summary>
		protected static PointDirection CreatePointDirection(Shape shape, ERouteDirection direction)
		{
			switch (direction)
			{
				case ERouteDirection.Up:
					return new PointDirection(new PointF((int)shape.X + (int)(shape.Width / 2),
						(int)shape.Y), direction);
				case ERouteDirection.Down:
					return new PointDirection(new PointF((int)shape.X + (int)(shape.Width / 2),
						(int)shape.Y + (int)shape.Height), direction);
				case ERouteDirection.Left:
					return new PointDirection(new PointF((int)shape.X,
						(int)shape.Y + (int)(shape.Height / 2)), direction);
				default:
					return new PointDirection(new PointF((int)shape.X + (int)shape.Width,
						(int)shape.Y + (int)(shape.Height / 2)), direction);
			}
		}

		/// <summary>
		/// Normalises two corners in any order into a rectangle with non-negative width and height.
		/// </summary>
		protected static RectangleF CreateRectangle(PointF point1, PointF point2)
		{
			RectangleF rectangle = new RectangleF();

			rectangle.X = (point1.X < point2.X) ? point1.X : point2.X;
			rectangle.Y = (point1.Y < point2.Y) ? point1.Y : point2.Y;
			rectangle.Width = Math.Abs(point2.X - point1.X);
			rectangle.Height = Math.Abs(point2.Y - point1.Y);

			return rectangle;
		}

		/// <summary>
		/// Uses exact equality on the same truncated side midpoints that
		/// CreatePointDirection(Shape, ...) produces, so only points built that way match a shape
		/// origin. A port or free origin matches only its own truncated coordinates.
		/// </summary>
		protected static bool IsPointInOrigin(PointF point, Origin origin)
		{
			if (origin.Shape != null)
			{
				RectangleF rectangle = origin.Shape.Rectangle;

				if (point.X == (int)rectangle.X && point.Y == ((int)rectangle.Y + (int)(rectangle.Height / 2))) return true;
				if (point.X == ((int)rectangle.X + (int)rectangle.Width) && point.Y == ((int)rectangle.Y + (int)(rectangle.Height / 2))) return true;

				if (point.Y == (int)rectangle.Y && point.X == ((int)rectangle.X + (int)(rectangle.Width / 2))) return true;
				if (point.Y == ((int)rectangle.Y + (int)rectangle.Height) && point.X == ((int)rectangle.X + (int)(rectangle.Width / 2))) return true;
			}
			else if (origin.Port != null)
			{
				if (point.X == (int)origin.Port.X && point.Y == (int)origin.Port.Y) return true;
			}
			else
			{
				if (point.X == (int)origin.Location.X)
				{
					if (point.Y == (int)origin.Location.Y) return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes every middle point of three that share an X or share a Y. j is stepped back so
		/// the new neighbour is rechecked. Example: (0,0) (0,5) (0,10) (5,10) loses (0,5). Lists of
		/// two points or fewer are left unchanged.
		/// </summary>
		public static void RefinePoints(ArrayList points)
		{
			if (points != null && points.Count > 2)
			{
				for (int j = 1; j < (points.Count - 1); j++)
				{
					PointF p1 = (PointF)points[j - 1];
					PointF p2 = (PointF)points[j];
					PointF p3 = (PointF)points[j + 1];

					if (((p1.X == p2.X) && (p2.X == p3.X)) ||
						((p1.Y == p2.Y) && (p2.Y == p3.Y)))
					{
						points.RemoveAt(j);
						j--;
					}
				}
			}
		}

		/// <summary>
		/// Does the same as the ArrayList overload for a typed list, changing the given list in
		/// place.
		/// </summary>
		public static void RefinePoints(List<PointF> points)
		{
			if (points != null && points.Count > 2)
			{
				for (int j = 1; j < (points.Count - 1); j++)
				{
					PointF p1 = points[j - 1];
					PointF p2 = points[j];
					PointF p3 = points[j + 1];

					if (((p1.X == p2.X) && (p2.X == p3.X)) ||
						((p1.Y == p2.Y) && (p2.Y == p3.Y)))
					{
						points.RemoveAt(j);
						j--;
					}
				}
			}
		}
		#endregion
	}
}
