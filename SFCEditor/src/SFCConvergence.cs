/*
 * Represents a bar that gathers up to 128 transition inputs into at most one step output. The
 * connection checks enforce those types, SetConnectors resizes the bar to its connectors, and
 * Paint draws a horizontal line plus an arrow labelled with the names of inputs marked ShowAsJump.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml.Serialization;

namespace SFCEditor
{
	[Serializable()]
	public class SFCConvergence : SFCElement
	{
		public SFCConvergence() : base()
		{
			// Captures the size set up by the base constructor as DefaultSize.
			DefaultSize = Size;
		}
		internal override void SetConnectors(ArrayList inputs, ArrayList outputs)
		{
			base.SetConnectors(inputs, outputs);
			// Runs after the base call so the resize sees the connectors just stored.
			ResizeToFitConnectors();
		}
		#region Init
		internal override bool CanConnectTo(SFCElement el)
		{
			// Only one output is allowed: once Outputs holds an element, no further step can be
			// connected. A null argument asks whether any connection is possible at all.
			return (Outputs.Count == 0 && (el == null || el is SFCStep));
		}
		internal override bool CanConnectFrom(SFCElement el)
		{
			// A transition is accepted only while it has no outputs, so each transition feeds a
			// single element.
			return (el == null || (el is SFCTransition && el.NumOutputs == 0));
		}
		internal override bool CanConnectToTypeOf(SFCElement el)
		{
			return (el == null || el is SFCStep);
		}
		internal override bool CanConnectFromTypeOf(SFCElement el)
		{
			return (el == null || el is SFCTransition);
		}
		#endregion
		#region Properties
		internal override int MaxInputs
		{
			get
			{
				return 128;
			}
		}
		#endregion

		internal override Rectangle GetVisibleRect()
		{
			Rectangle r = Rect;
			// Only a 1-unit-high strip along the vertical middle of Rect counts as visible,
			// matching the line Paint draws; e.g. Rect (0,0,100,20) gives (0,10,100,1).
			r = new Rectangle(r.X, r.Y + r.Height / 2, r.Width, 1);
			return r;
		}

		internal override void Paint(Graphics g)
		{
			Pen linePen = new Pen(Editor.elementColour, 1);
			int x1 = Rect.Left + Editor.ElementWidth/2;
			int x2 = Rect.Right - Editor.ElementWidth/2;
			// With no inputs, or a single input not shown as a jump, the line spans the full Rect;
			// otherwise it is inset by half an element width at each end.
			if (Inputs.Count == 0 || (Inputs.Count == 1 && !FirstInput.ShowAsJump))
			{
				x1 = Rect.Left;
				x2 = Rect.Right;
			}
			
			g.DrawLine(linePen, new Point(x1, Rect.Top + Rect.Height / 2), new Point(x2, Rect.Top + Rect.Height/2));
			linePen.Dispose();
			DrawJumps(g);
		}

		internal override void DrawJumps(Graphics g)
		{
			// Builds the label from jump inputs: the first jump name, then "..." and a stop as
			// soon as a second appears; e.g. jumps A and B give "A...".
			string prev = "";
			bool first = false;
			foreach (SFCElement e in Inputs)
			{
				if (e.ShowAsJump)
				{
					if (prev != "")
					{
						prev += "...";
						break;
					}
					prev += e.Name;
					first = true;
				}
			}

			if (first)
			{
				Pen linePen = new Pen(Editor.elementColour, 1);
				Brush textBrush = new SolidBrush(Editor.elementColour);
				int x1 = Rect.Left + Editor.ElementWidth/2;
				// Draws a 10-unit stub left from the inset start of the bar, then a triangle with
				// its apex at the stub's end and its base 4 units further left, pointing back at
				// the bar.
				g.DrawLine(linePen, new Point(x1, Rect.Top + Rect.Height / 2), new Point(x1 - 10, Rect.Top + Rect.Height/2));
				
				Point[] points = new Point[3];
				points[0].X = x1 - 10;
				points[0].Y = Rect.Top + Rect.Height / 2;
				points[1].X = points[0].X - 4;
				points[1].Y = points[0].Y - 4;
				points[2].X = points[0].X - 4;
				points[2].Y = points[0].Y + 4;

				g.DrawPolygon(linePen, points);

				// Measured with one extra character in the larger text font, so the small-font
				// text has slack; the box's right edge sits on the arrow apex.
				Size textSize = g.MeasureString("" + prev + "h", Editor.textFont).ToSize();
				Rectangle r = new Rectangle(points[0].X - textSize.Width, points[1].Y - 2, textSize.Width, textSize.Height);
				g.DrawString(prev, Editor.smallTextFont, textBrush, r);
				linePen.Dispose();
				textBrush.Dispose();
			}
		}
		internal override string GetTypeName()
		{
			return "Convergence";
		}
		internal override string GetShortTypeName()
		{
			return "__Conv";
		}
	}
}
