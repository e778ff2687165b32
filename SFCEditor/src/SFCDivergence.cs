/*
 * Represents a bar that splits one step into up to 200 transition outputs and keeps an explicit
 * order of those outputs by name in OutPrecedence. With UseDefaultPrecedence set, outputs are
 * sorted left to right and the order follows; otherwise a user order is kept, drawn as numbers
 * beside the outputs and edited by clicking one (OnMouseDown, GetTextSize, ValidateSet). ToST
 * passes each output its rank as priority. SortByPositionClass does the sorting, taking its rules
 * from the first element's FirstInput. After loading, OutPrecedence is rebuilt from the
 * comma-split OutputNames text or from Precedence.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SFCEditor
{
	public class SortByPositionClass : IComparer  
	{
		int IComparer.Compare(Object x, Object y)  
		{
			// Nulls and elements whose first input is not a divergence compare equal, leaving
			// their order to the sort.
			if (x == null || y == null)
				return 0;

			SFCElement e1 = (SFCElement)x;
			SFCElement e2 = (SFCElement)y;
			// The ordering rules come from e1's first input alone.
			SFCElement e = e1.FirstInput;
			if (!(e is SFCDivergence))
				return 0;
			
			SFCDivergence A = (SFCDivergence) e;
			if (A.UseDefaultPrecedence)
			{
				if (e1.Location.X > e2.Location.X)
					return 1;

				if (e1.Location.X < e2.Location.X)
					return -1;

				return 0;
			}

			// Names missing from OutPrecedence get rank 1000 and sort after listed ones; e.g.
			// index 2 against an unlisted name gives 2 < 1000, so -1.
			int s1 = A.OutPrecedence.IndexOf(e1.Name);
			if (s1 == -1)
				s1 = 1000;
			int s2 = A.OutPrecedence.IndexOf(e2.Name);
			if (s2 == -1)
				s2 = 1000;
				
			if (s1 > s2)
				return 1;
			
			if (s1 < s2)
				return -1;
				
			return 0;
		}
	}

	[Serializable()]
	public class SFCDivergence : SFCElement
	{
		private SortByPositionClass	SortByPosition = new SortByPositionClass();
		private Size numSize = new Size();
		private Point numLocation = new Point();
		private bool displayPrecedence = false;
		private bool useDefaultPrecedence = true;
		[XmlArrayItem(ElementName="Transition", Type=typeof(string))]
		public ArrayList Precedence = new ArrayList();
		/// <summary>
		/// Working order: index 0 is precedence 1. Entries are transition names, so renaming an
		/// output must go through ChildNameChanged.
		/// </summary>
		internal ArrayList OutPrecedence = new ArrayList();
		/// <summary>
		/// Set only by the OutputNames setter; when non-null it wins over Precedence on load.
		/// </summary>
		internal string[] NewPrecedence = null;		// For backward compatibility
		private string PrecedenceNumText = "";
		/// <summary>
		/// 1-based rank of the number last hit by PtOverPrecedence, or -1; ValidateSet and
		/// GetTextSize read it.
		/// </summary>
		internal int PrecedenceNum = -1;
		
		public SFCDivergence() : base()
		{
			DefaultSize = Size;
		}

		[DefaultValue("")]
		[XmlAttribute("O")]
		public override string OutputNames
		{
			get
			{
				return base.OutputNames;
			}
			set
			{
				outputNames = value;
				// Splits by comma into the legacy order, e.g. "T1,T2" becomes T1, T2.
				NewPrecedence = outputNames.Split(',');
			}
		}
		internal bool DisplayPrecedence
		{
			get
			{
				return displayPrecedence;
			}
			set
			{
				displayPrecedence = value;
			}
		}
		[DefaultValue(true)]
		[XmlAttribute("DefPrec")]
		public bool UseDefaultPrecedence
		{
			get
			{
				return useDefaultPrecedence;
			}
			set
			{
				// Switching to default immediately re-sorts outputs and rebuilds the order;
				// switching off keeps the current order.
				useDefaultPrecedence = value;
				if (useDefaultPrecedence)
				{
					UpdateAfterPrecedenceChange();
				}
			}
		}
		[DefaultValue(true)]
		[XmlElement("UseDefaultPrecedence")]
		public bool __UseDefaultPrecedence
		{
			get
			{
				// The getter always returns true, equal to the DefaultValue, so XmlSerializer
				// never writes this element; a value read in is forwarded to UseDefaultPrecedence.
				return true;
			}
			set
			{
				UseDefaultPrecedence = value;
			}
		}
		internal override void SetConnectors(ArrayList inputs, ArrayList outputs)
		{
			base.SetConnectors(inputs, outputs);
			ResizeToFitConnectors();
			// Update transition names
			foreach (SFCElement e in Outputs)
			{
				// Outputs renamed since last seen have their old name replaced in OutPrecedence,
				// then PrevName is synced so each rename is applied once.
				if ((e is SFCTransition) && e.PrevName != "" && e.PrevName != e.Name)
				{
					ChildNameChanged(e.PrevName, e.Name);
					e.PrevName = e.Name;
				}
			}
			// Done last so the order sees the renamed names and the new output list.
			UpdateAfterPrecedenceChange();
		}
		internal override void PrepareToSerializeOut()
		{
			Precedence.Clear();
		}
		internal override void ProcessAfterSerializeIn()
		{
			base.ProcessAfterSerializeIn();

			OutPrecedence.Clear();
			if (NewPrecedence != null)
			{
				// Backwards compatibility for projects before precedence numbers.
				foreach (string s in NewPrecedence)
				{
					OutPrecedence.Add(s);
				}
			}
			else
			{
				for (int i = 0; i < Precedence.Count; i++)
				{
					OutPrecedence.Add(Precedence[i].ToString());
				}
			}
		}
		
		internal override Rectangle GetVisibleRect()
		{
			Rectangle r = Rect;
			r = new Rectangle(r.X, r.Y + r.Height / 2, r.Width, 1);
			return r;
		}

		#region Init
		internal override bool CanConnectTo(SFCElement el)
		{
			return (el == null || (el is SFCTransition && el.NumInputs == 0));
		}
		internal override bool CanConnectFrom(SFCElement el)
		{
			return (NumInputs == 0 && (el == null || el is SFCStep));
		}
		internal override bool CanConnectToTypeOf(SFCElement el)
		{
			return (el == null || el is SFCTransition);
		}
		internal override bool CanConnectFromTypeOf(SFCElement el)
		{
			return (el == null || el is SFCStep);
		}
		#endregion
		#region Properties
		internal override int MaxOutputs
		{
			get
			{
				return 200;
			}
		}
		#endregion
		#region Events
		internal override bool OnMouseDown(MouseEventArgs e, Point pt)
		{
			if ((e.Button == System.Windows.Forms.MouseButtons.Left))
			{
				// A left click on a shown precedence number starts editing it and consumes the
				// event; other clicks go to the base.
				PrecedenceNum = PtOverPrecedence(pt);
				if (PrecedenceNum != -1)
				{
					Editor.EditDivPrecedence();
					return true;
				}
			}
			return base.OnMouseDown(e, pt);
		}
		internal string GetPrecedenceNumText()
		{
			return PrecedenceNumText;
		}
		internal void ChildNameChanged(string origName, string newName)
		{
			// Empty names, unchanged names or a null list are ignored; every matching entry is
			// replaced.
			if (origName != "" && newName != "" && origName != newName && OutPrecedence != null)
			{
				for (int i = 0; i < OutPrecedence.Count; i++)
				{
					if (((string)OutPrecedence[i]) == origName)
						OutPrecedence[i] = newName;
				}
			}
		}
		#endregion

		#region Paint
		internal override void Paint(Graphics g)
		{
			if (Editor == null)
				return;
			Pen linePen = new Pen(Editor.elementColour, 1);
			Brush textBrush = new SolidBrush(Editor.elementColour);
			int x1 = Rect.Left + Editor.ElementWidth/2;
			int x2 = Rect.Right - Editor.ElementWidth/2;
			// With fewer than two outputs the line spans the full Rect; otherwise it is inset by
			// half an element width at each end.
			if (Outputs.Count < 2)
			{
				x1 = Rect.Left;
				x2 = Rect.Right;
			}
			g.DrawLine(linePen, new Point(x1, Rect.Top + Rect.Height / 2), new Point(x2, Rect.Top + Rect.Height/2));
			
			// Draw the precedence numbers.
			if (!UseDefaultPrecedence)
			{
				for (int i = 0; i < Outputs.Count; i++)
				{
					string s = "";
					SFCElement e = (SFCElement)Outputs[i];
					// Scanning the whole list means the last matching index wins; outputs missing
					// from OutPrecedence get an empty label.
					for (int j = 0; j < OutPrecedence.Count; j++)
					{
						if (OutPrecedence[j].ToString() == e.Name)
						{
							s = String.Format("{0}", j+1);
						}
					}
					Point pt = ConnectionPt(ConnectionPtType.Output, e);
					// Numbers sit 6 units right of the connection point, the same offset
					// PtOverPrecedence tests.
					pt.X += 6;
					g.DrawString(s, Editor.textFont, textBrush, pt);
				}
			}
			linePen.Dispose();
			textBrush.Dispose();
		}
		#endregion
		#region Manipulation
		private void SetPrecedenceString()
		{
			// Default mode copies Outputs straight across, which UpdateAfterPrecedenceChange has
			// already sorted.
			if (useDefaultPrecedence)
			{
				OutPrecedence.Clear();
				foreach (SFCElement e in Outputs)
				{
					OutPrecedence.Add(e.Name);
				}
			}
			else
			{
				// With fewer outputs than entries, names of removed outputs are dropped and the
				// rest keep their order; e.g. [T3,T1,T2] with outputs T1 and T3 becomes [T3,T1].
				if (Outputs.Count < OutPrecedence.Count)
				{
					ArrayList temp = new ArrayList();
					for (int i = 0; i < OutPrecedence.Count; i++)
					{
						foreach (SFCElement e in Outputs)
						{
							if (OutPrecedence[i].ToString() == e.Name)
							{
								temp.Add(e.Name);
								break;
							}
						}
					}
					OutPrecedence = temp;
				}
				else
				{
					// Otherwise outputs not yet listed are appended, taking the lowest precedence.
					foreach (SFCElement e in Outputs)
					{
						bool found = false;
						for (int i = 0; i < OutPrecedence.Count; i++)
						{
							if (OutPrecedence[i].ToString() == e.Name)
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							OutPrecedence.Add(e.Name);
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces the order with the given list's names and turns default precedence off without
		/// re-sorting.
		/// </summary>
		public void SetPrecedence(ArrayList outputs)
		{
			OutPrecedence.Clear();

			foreach (SFCElement e in outputs)
			{
				OutPrecedence.Add(e.Name);
			}

			useDefaultPrecedence = false;
		}

		internal void UpdateAfterPrecedenceChange()
		{
			// Sorting first matters: in default mode SetPrecedenceString copies Outputs in their
			// sorted order.
			Outputs.Sort(SortByPosition);
			SetPrecedenceString();
		}

		#endregion
		internal override string GetTypeName()
		{
			return "Divergence";
		}
		internal override string GetShortTypeName()
		{
			return "__Div";
		}

		// Check to see if the point is over a precedence number.
		private int PtOverPrecedence(Point pt)
		{
			// Numbers are drawn, and so can be hit, only when default precedence is off.
			if (UseDefaultPrecedence)
				return -1;
				
			for (int i = 0; i < Outputs.Count; i++)
			{
				SFCElement e = (SFCElement)Outputs[i];
				Point t = ConnectionPt(ConnectionPtType.Output, e);
				// The hit box is 20 by 20 units starting 6 units right of the connection point;
				// the result is the 1-based rank, also kept as text, or -1 for an unlisted output.
				if (pt.X >= t.X + 6 && pt.X <= t.X + 6 + 20 && pt.Y >= t.Y && pt.Y <= t.Y + 20)
				{
					int rtn = -1;
					for (int j = 0; j < OutPrecedence.Count; j++)
					{
						if (OutPrecedence[j].ToString() == e.Name)
						{
							PrecedenceNumText = String.Format("{0}", j+1);
							rtn = j + 1;
						}
					}
					return rtn;
				}
			}
			
			return -1;
		}

		/// <summary>
		/// The precedence number clicked last (PrecedenceNum) sits 6 units right of its output's
		/// connection point, where Paint draws it. When editing, the box is at least as wide as
		/// the 20-unit hit area of PtOverPrecedence and is placed in scrolled diagram units.
		/// </summary>
		internal override bool GetTextSize(SFCSubElement subEl, Graphics g, string text, bool editing, ref Size size, ref Point location)
		{
			if (Editor == null || subEl != SFCSubElement.DivPrecedence)
				return false;

			// Returns false when no output has the clicked rank.
			foreach (SFCElement e in Outputs)
			{
				// The rank is found as Paint finds it: the last matching index wins.
				int rank = -1;
				for (int j = 0; j < OutPrecedence.Count; j++)
				{
					if (OutPrecedence[j].ToString() == e.Name)
						rank = j + 1;
				}
				if (rank != PrecedenceNum)
					continue;

				// Without a caller Graphics, one is created from Editor for measuring and disposed
				// here.
				Graphics mg = (g != null) ? g : Editor.CreateGraphics();
				Size textSize = mg.MeasureString(text, Editor.textFont).ToSize();
				if (g == null)
					mg.Dispose();
				Point pt = ConnectionPt(ConnectionPtType.Output, e);
				pt.X += 6;
				if (editing)
				{
					size = new Size(Math.Max(textSize.Width + 8, 20), textSize.Height + 4);
					pt.X += Editor.UnScaleValue(Editor.AutoScrollPosition.X);
					pt.Y += Editor.UnScaleValue(Editor.AutoScrollPosition.Y);
				}
				else
				{
					size = textSize;
				}
				location = pt;
				return true;
			}
			return false;
		}

		internal override Cursor GetCursor(Point pt)
		{
			// An I-beam over a number of a selected divergence shows it can be edited.
			if (Selected && PtOverPrecedence(pt) != -1)
			{
				return Cursors.IBeam;
			}
			
			return base.GetCursor(pt);
		}
		internal override bool ValidateSet(SFCSubElement subEl, string newText)
		{
			bool valid = false;
			if (subEl != SFCSubElement.DivPrecedence)
				return false;

			// Extract the precedence.
			try
			{
				// Accepts 1 to the output count; non-numbers land in the catch. The entry at the
				// old rank moves to the new one and the others shift; e.g. [A,B,C] with old 1 and
				// new 3 gives [B,C,A]. An unchanged rank returns false with no message.
				int p = Convert.ToInt32(newText);
				if (p >= 1 && p <= Outputs.Count)
				{
					// Update the precedence.
					if (p == PrecedenceNum)
						return false;

					string s = (string)OutPrecedence[PrecedenceNum - 1];
					OutPrecedence.RemoveAt(PrecedenceNum - 1);
					OutPrecedence.Insert(p - 1, s);
					valid = true;
				}
			}
			catch (Exception)
			{
				valid = false;
			}
			
			// Any other rejected value shows an error message.
			if (Editor != null && !valid)
			{
				Editor.Show(Editor.GetResourceString("ErrorDivergencePrecedence"));
			}
			return valid;
		}

		public override string ToST(int priority)
		{
			// Only priority 0 produces text; each output is then given its 1-based rank from
			// OutPrecedence as its priority.
			if (priority != 0)
				return "";
			
			// Set new priority based on order in output list.
			string rtn = "";
			foreach (SFCElement e in Outputs)
			{
				for (int i = 0; i < OutPrecedence.Count; i++)
				{
					if (OutPrecedence[i].ToString() == e.Name)
					{
						priority = i + 1;
					}
				}
				rtn += e.ToST(priority);
			}

			return rtn;
		}

		internal override void CentreOn(int xPos)
		{
			// Centres only when outputNames holds no comma.
			if (outputNames.IndexOf(",") == -1)
			{
				CentreOnNormally(xPos);
			}
		}
	}
}
