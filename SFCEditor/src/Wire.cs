using System;
using System.Collections;
using System.Drawing;

namespace SFCEditor
{
	/// <summary>
	/// A connection from an element (Input, the source) to another (Output, the sink). It is
	/// drawn as a path of vertical and horizontal segments that leaves the bottom of Input and
	/// enters the top of Output. A wire going upwards, a loop back, runs down out of Input,
	/// sideways past both elements, up, and down into Output.
	/// </summary>
	public class Wire
	{
		/// <summary>
		/// Side routes are tried this many lanes out on each side before giving up.
		/// </summary>
		private const int MaxSideLanes = 40;

		private SFCEditorControl Editor;
		private SFCElement input;
		private SFCElement output;
		private string inputName = "";
		private string outputName = "";
		/// <summary>
		/// The routed path as a list of Points, in diagram units.
		/// </summary>
		private ArrayList path = new ArrayList();

		public Wire()
		{
		}

		internal SFCElement Input
		{
			get { return input; }
			set { input = value; }
		}

		internal SFCElement Output
		{
			get { return output; }
			set { output = value; }
		}

		/// <summary>
		/// Full ("Step:S1") or short name of Input, used to find Input after loading.
		/// </summary>
		public string InputName
		{
			get { return inputName; }
			set { inputName = value; }
		}

		/// <summary>
		/// Full or short name of Output, used to find Output after loading.
		/// </summary>
		public string OutputName
		{
			get { return outputName; }
			set { outputName = value; }
		}

		/// <summary>
		/// A jump is drawn by its ends, not as a wire: the transition draws the jump arrow and the
		/// target name (SFCTransition.DrawJumps), and the step or convergence it leads to draws
		/// the incoming mark. Only a transition draws such an arrow, so the flag counts only when
		/// Input is a transition; a wire from any other element stays drawn.
		/// </summary>
		internal bool ShowAsJump
		{
			get { return (input is SFCTransition) && input.ShowAsJump; }
		}

		/// <summary>
		/// The wire belongs to a copy of the selection when both of its ends are selected.
		/// </summary>
		internal bool IsSelected()
		{
			return (input != null && output != null && input.Selected && output.Selected);
		}

		internal void Initialise(SFCEditorControl editor)
		{
			Editor = editor;
		}

		/// <summary>
		/// Sets the default path: straight down, or down with one horizontal jog half way; a wire
		/// going upwards takes the nearest side route on the right.
		/// </summary>
		internal void SetPath()
		{
			if (Editor == null || input == null || output == null)
			{
				path = new ArrayList();
				return;
			}
			path = DefaultRoute(StartPt(), EndPt());
		}

		/// <summary>
		/// Scores the default path with the editor's intersect scores and, when it crosses more
		/// than MinAcceptableIntersectScore allows, tries the other jog heights and then side
		/// routes further and further out, right before left. The route with the lowest score
		/// wins; each alternative carries a small offset so that, score for score, the nearer and
		/// plainer route is kept.
		/// </summary>
		internal void AdjustToBestFit()
		{
			if (Editor == null || input == null || output == null || ShowAsJump)
			{
				return;
			}
			Point s = StartPt();
			Point e = EndPt();
			ArrayList best = DefaultRoute(s, e);
			int bestScore = Score(best, 0, int.MaxValue);
			if (bestScore > SFCEditorControl.MinAcceptableIntersectScore)
			{
				int offset = 1;
				int stub = Editor.CellSize.Height;
				// Other jog heights first, for a wire going down to another column.
				if (GoesDown(s, e) && s.X != e.X && e.Y - s.Y > 2 * stub)
				{
					int[] jogs = { s.Y + stub, e.Y - stub };
					foreach (int jogY in jogs)
					{
						Editor.Debug_VCount++;
						ArrayList route = JogRoute(s, e, jogY);
						int score = Score(route, offset++, bestScore);
						if (score < bestScore)
						{
							best = route;
							bestScore = score;
						}
					}
				}
				// Then side routes, one lane further out at a time.
				Rectangle ends = Rectangle.Union(input.GetWireSpacingRect(), output.GetWireSpacingRect());
				int lane = Editor.CellSize.Width * 2;
				for (int k = 1; k <= MaxSideLanes && bestScore > SFCEditorControl.MinAcceptableIntersectScore; k++)
				{
					int[] sides = { ends.Right + k * lane, ends.Left - k * lane };
					foreach (int x in sides)
					{
						if (x < 0)
						{
							continue;
						}
						Editor.Debug_HCount++;
						ArrayList route = SideRoute(s, e, x);
						int score = Score(route, offset++, bestScore);
						if (score < bestScore)
						{
							best = route;
							bestScore = score;
						}
					}
				}
			}
			path = best;
		}

		/// <summary>
		/// True when any segment of the path meets r. A jump has no drawn path.
		/// </summary>
		internal bool IntersectsWith(Rectangle r)
		{
			if (ShowAsJump)
			{
				return false;
			}
			Rectangle rc = new Rectangle();
			for (int i = 0; i < path.Count - 1; i++)
			{
				SFCEditorControl.GetRectFromPts((Point)path[i], (Point)path[i + 1], ref rc);
				// A segment is one pixel wide, so a vertical or horizontal one still has an area.
				rc.Width++;
				rc.Height++;
				if (rc.IntersectsWith(r))
				{
					return true;
				}
			}
			return false;
		}

		internal void Paint(Graphics g)
		{
			if (Editor == null || ShowAsJump || path.Count < 2)
			{
				return;
			}
			using (Pen pen = new Pen(Editor.elementColour, 1.0F))
			{
				g.DrawLines(pen, (Point[])path.ToArray(typeof(Point)));
			}
		}

		private Point StartPt()
		{
			return input.ConnectionPt(ConnectionPtType.Output, output);
		}

		private Point EndPt()
		{
			return output.ConnectionPt(ConnectionPtType.Input, input);
		}

		/// <summary>
		/// Output counts as below Input unless its top is more than a cell above Input's bottom:
		/// an element hanging from a divergence bar starts a little above the bar's line.
		/// </summary>
		private bool GoesDown(Point s, Point e)
		{
			return (e.Y >= s.Y - Editor.CellSize.Height);
		}

		private ArrayList DefaultRoute(Point s, Point e)
		{
			if (GoesDown(s, e))
			{
				return JogRoute(s, e, (s.Y + e.Y) / 2);
			}
			Rectangle ends = Rectangle.Union(input.GetWireSpacingRect(), output.GetWireSpacingRect());
			return SideRoute(s, e, ends.Right + Editor.CellSize.Width * 2);
		}

		/// <summary>
		/// Straight down when both ends share a column, otherwise down to jogY, across and down.
		/// </summary>
		private ArrayList JogRoute(Point s, Point e, int jogY)
		{
			ArrayList route = new ArrayList();
			route.Add(s);
			if (s.X != e.X)
			{
				route.Add(new Point(s.X, jogY));
				route.Add(new Point(e.X, jogY));
			}
			route.Add(e);
			return route;
		}

		/// <summary>
		/// Down one cell out of Input, across to the lane at x, along it to one cell above Output,
		/// across and down into Output.
		/// </summary>
		private ArrayList SideRoute(Point s, Point e, int x)
		{
			int stub = Editor.CellSize.Height;
			ArrayList route = new ArrayList();
			route.Add(s);
			route.Add(new Point(s.X, s.Y + stub));
			route.Add(new Point(x, s.Y + stub));
			route.Add(new Point(x, e.Y - stub));
			route.Add(new Point(e.X, e.Y - stub));
			route.Add(e);
			return route;
		}

		/// <summary>
		/// Scores a route with GetIntersectScore, leaving out the parts of the first and last
		/// segments that lie inside the two end elements: every route touches them, so only what
		/// lies between counts. A clean route scores 0.
		/// </summary>
		private int Score(ArrayList route, int offset, int maxScore)
		{
			ArrayList pts = new ArrayList(route);
			Point first = (Point)pts[0];
			first.Y = Math.Max(first.Y, input.GetWireSpacingRect().Bottom + 1);
			Point last = (Point)pts[pts.Count - 1];
			last.Y = Math.Min(last.Y, output.GetWireSpacingRect().Top - 1);
			if (pts.Count == 2)
			{
				if (first.Y >= last.Y)
				{
					return 0;
				}
				pts[0] = first;
				pts[1] = last;
			}
			else
			{
				// A first or last segment that lies wholly inside its element is dropped.
				if (first.Y < ((Point)pts[1]).Y)
					pts[0] = first;
				else
					pts.RemoveAt(0);
				if (last.Y > ((Point)pts[pts.Count - 2]).Y)
					pts[pts.Count - 1] = last;
				else
					pts.RemoveAt(pts.Count - 1);
			}
			return Editor.GetIntersectScore(pts, this, offset, maxScore);
		}
	}
}
