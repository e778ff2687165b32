/*
 * Describes a simultaneous-sequence divergence, which splits one transition into parallel steps
 * and is drawn as the same double bar as the convergence. It accepts one input, only from a
 * transition, and up to 200 outputs, only to steps that have no inputs yet. It resizes to fit
 * after its connectors are set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace SFCEditor
{
    /// <summary>
	/// Simultanious Sequence Divergence
	/// </summary>
	[System.Serializable]
	public class SFCSSDivergence : SFCElement 
	{
		public SFCSSDivergence()
		{
			DefaultSize  = this.Size;
		}

		internal override void SetConnectors(ArrayList inputs, ArrayList outputs)
		{
			base.SetConnectors(inputs, outputs);

			this.ResizeToFitConnectors();
		}

		internal override int MaxOutputs
		{
			get
			{
				return 200;
			}
		}

		internal override Rectangle GetVisibleRect()
		{
			Rectangle newRect = this.Rect;
			newRect = new Rectangle(newRect.X,newRect.Y + newRect.Height/2,newRect.Width,3);
			return newRect;
		}

		internal override bool CanConnectTo(SFCElement el)
		{
			// Each target step must still have no inputs when the connection is checked.
			return (el == null || (el is SFCStep && el.NumInputs == 0));
		}
		internal override bool CanConnectFrom(SFCElement el)
		{
			// A null argument asks whether an input may be added at all; once one input exists,
			// the answer is always false.
			return (this.NumInputs == 0 && (el == null || el is SFCTransition));
		}
		internal override bool CanConnectToTypeOf(SFCElement el)
		{
			return (el == null || el is SFCStep);
		}
		internal override bool CanConnectFromTypeOf(SFCElement el)
		{
			return (el == null || el is SFCTransition);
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
			return "SSDivergence";
		}
		internal override string GetShortTypeName()
		{
			return "__SSDiv";
		}

		internal override void CentreOn(int xPos)
		{
			// When outputNames contains a comma, meaning two or more outputs, the call does
			// nothing and the element keeps its place.
			if (this.outputNames.IndexOf(",") == -1)
				this.CentreOnNormally(xPos);
		}
	}


}
