using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SFCEditor
{
	/// <summary>
	/// The selection frame drawn round a selected element, with the eight resize handles of the
	/// current element. Location and Size are in diagram units, like the element they frame.
	/// </summary>
	internal class Tracker
	{
		/// <summary>
		/// Side of a square handle; a point within one unit of a handle still counts as on it.
		/// </summary>
		private const int HandleSize = 5;

		private Rectangle rect;

		/// <summary>
		/// Set by SFCElement.DrawSelectionRect: handles are drawn only for the current element
		/// while the editor is not read-only.
		/// </summary>
		internal bool drawHandles = false;

		internal Point Location
		{
			get { return rect.Location; }
			set { rect.Location = value; }
		}

		internal Size Size
		{
			get { return rect.Size; }
			set { rect.Size = value; }
		}

		/// <summary>
		/// A selected element that is not current gets a dashed frame; the current one a solid
		/// frame with handles.
		/// </summary>
		internal void Paint(Graphics g)
		{
			using (Pen framePen = new Pen(Color.Black, 1.0F))
			{
				if (!drawHandles)
				{
					framePen.DashStyle = DashStyle.Dash;
				}
				Rectangle frame = rect;
				frame.Inflate(1, 1);
				g.DrawRectangle(framePen, frame);
			}
			if (drawHandles)
			{
				foreach (ResizingDirection dir in HandleDirections)
				{
					g.FillRectangle(Brushes.Black, GetHandleRect(dir));
				}
			}
		}

		private static readonly ResizingDirection[] HandleDirections =
		{
			ResizingDirection.TopLeft, ResizingDirection.Up, ResizingDirection.TopRight,
			ResizingDirection.Right, ResizingDirection.BottomRight, ResizingDirection.Down,
			ResizingDirection.BottomLeft, ResizingDirection.Left
		};

		/// <summary>
		/// Handles sit centred on the corners and on the middle of each side of the frame.
		/// </summary>
		private Rectangle GetHandleRect(ResizingDirection dir)
		{
			int x = rect.Left;
			int y = rect.Top;
			switch (dir)
			{
				case ResizingDirection.Up:
				case ResizingDirection.Down:
					x = rect.Left + rect.Width / 2;
					break;
				case ResizingDirection.TopRight:
				case ResizingDirection.Right:
				case ResizingDirection.BottomRight:
					x = rect.Right;
					break;
			}
			switch (dir)
			{
				case ResizingDirection.Left:
				case ResizingDirection.Right:
					y = rect.Top + rect.Height / 2;
					break;
				case ResizingDirection.BottomLeft:
				case ResizingDirection.Down:
				case ResizingDirection.BottomRight:
					y = rect.Bottom;
					break;
			}
			return new Rectangle(x - HandleSize / 2, y - HandleSize / 2, HandleSize, HandleSize);
		}

		/// <summary>
		/// Which handle lies under pt, or None when pt is on no handle.
		/// </summary>
		internal ResizingDirection GetResizeDirection(Point pt)
		{
			foreach (ResizingDirection dir in HandleDirections)
			{
				Rectangle r = GetHandleRect(dir);
				r.Inflate(1, 1);
				if (r.Contains(pt))
				{
					return dir;
				}
			}
			return ResizingDirection.None;
		}

		/// <summary>
		/// None gives the arrow: UpdateCursorForResizeFrame takes any other cursor to mean the
		/// pointer is on a handle.
		/// </summary>
		internal Cursor GetCursor(ResizingDirection dir)
		{
			switch (dir)
			{
				case ResizingDirection.Up:
				case ResizingDirection.Down:
					return Cursors.SizeNS;
				case ResizingDirection.Left:
				case ResizingDirection.Right:
					return Cursors.SizeWE;
				case ResizingDirection.TopLeft:
				case ResizingDirection.BottomRight:
					return Cursors.SizeNWSE;
				case ResizingDirection.TopRight:
				case ResizingDirection.BottomLeft:
					return Cursors.SizeNESW;
			}
			return Cursors.Arrow;
		}
	}
}
