/*
 * Describes a simultaneous-sequence convergence, which joins several steps into one transition and
 * is drawn as a double horizontal bar. It takes inputs only from steps that have no outputs yet,
 * gives at most one output and only to a transition, and resizes itself after its connectors are
 * set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;


namespace SFCEditor
{
    /// <summary>
	/// Simultanious Sequence Convergence
	/// </summary>
	[System.Serializable]
	public class SFCSSConvergence : SFCElement 
	{
		public SFCSSConvergence()
		{
			DefaultSize  = this.Size;
		}
	
		internal override void SetConnectors(ArrayList inputs, ArrayList outputs)
		{
			base.SetConnectors(inputs, outputs);

			// Resizing comes after the base call, so the new connector lists are already in place
			// when the element is sized.
			this.ResizeToFitConnectors();
		}
		internal override Rectangle GetVisibleRect()
		{
			// Only a 3-pixel strip from the vertical midpoint counts as visible; for Rect
			// (10,20,100,40) the result is (10,40,100,3), which covers the two bars Paint draws.
			Rectangle newRect = this.Rect;
			newRect = new Rectangle(newRect.X,newRect.Y + newRect.Height/2,newRect.Width,3);
			return newRect;
		}

		internal override int MaxInputs
		{
			get
			{
				return  128;
			}
		}


		internal override bool CanConnectTo(SFCElement el)
		{
			// A null argument asks whether any output may be added at all; once one output exists,
			// every further connection is refused.
			return (this.Outputs.Count == 0 && (el == null || el is SFCTransition));
		}
		internal override bool CanConnectFrom(SFCElement el)
		{
			return (el == null || (el is SFCStep && el.NumOutputs == 0));
		}
		internal override bool CanConnectToTypeOf(SFCElement el)
		{
			return (el == null || el is SFCTransition);
		}
		internal override bool CanConnectFromTypeOf(SFCElement el)
		{
			return (el == null || el is SFCStep);
		}

		internal override void Paint(Graphics g)
		{
			Pen p = new Pen(Editor.elementColour, 1);
			g.DrawLine(p, new Point(Rect.Left, Rect.Top + Rect.Height/2), new Point(Rect.Left + Rect.Width, Rect.Top + Rect.Height/2));
			g.DrawLine(p, new Point(Rect.Left, Rect.Top  + Rect.Height/2 + 3), new Point(Rect.Left + Rect.Width, Rect.Top + Rect.Height/2 + 3));
			p.Dispose();
		}
		internal override string GetTypeName()
		{
			return "SSConvergence";
		}
		internal override string GetShortTypeName()
		{
			return "__SSConv";
		}

	}
}
