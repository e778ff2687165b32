using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SFCEditor
{
	/// <summary>
	/// IEC 61131-3 action qualifiers. The order is the order offered in the in-place combo box.
	/// </summary>
	internal enum ActionBlockQualifier { N, R, S, L, D, P, SD, DS, SL, P0, P1 };

	/// <summary>
	/// An action block beside a step: qualifier | time | name | indicator. The step owns its
	/// blocks (SFCStep.actionBlocks) and lays them out; the blocks are also in the editor's element
	/// list so that they can be selected, edited, copied and saved. A block names either an action
	/// (an action body in the host) or, for a Boolean action, a BOOL variable.
	/// </summary>
	[Serializable]
	public class SFCActionBlock : SFCElement
	{
		private string displayName = "";
		private string actionQualifier = "N";
		private string actionQualifierTime = "";
		private string indicatorVariable = "";
		private string parentStepName = "";
		private bool boolAction = false;
		private bool displayIndicator = false;
		private SFCStep parentStep;

		public SFCActionBlock()
		{
			Name = prefixName;
		}

		/// <summary>
		/// A block created in the editor for the given step, sized as the step's blocks are.
		/// </summary>
		internal SFCActionBlock(SFCEditorControl editor, SFCStep step) : this()
		{
			SetParent(editor);
			parentStep = step;
			InitializeSize();
		}

		#region Properties

		/// <summary>
		/// The owning step. Not serialized: the XML carries its name in P.
		/// </summary>
		internal SFCStep ParentStep
		{
			get { return parentStep; }
			set { parentStep = value; }
		}

		/// <summary>
		/// The name of the owning step, kept up to date with a rename of the step. Read after
		/// loading to find the step again.
		/// </summary>
		[DefaultValue(""), XmlAttribute("P")]
		public string ParentStepName
		{
			get { return (parentStep != null) ? parentStep.Name : parentStepName; }
			set { parentStepName = value; }
		}

		/// <summary>
		/// The action, or for a Boolean action the BOOL variable, as the user sees and edits it.
		/// </summary>
		[DefaultValue(""), XmlAttribute("A")]
		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		/// <summary>
		/// The same value as DisplayName, under the name the host's symbol lists and the ST use.
		/// Text read back from ST may carry the symbol form of a physical address (__pa_...); it
		/// is turned back into the address, as SFCTransition.Expression does.
		/// </summary>
		internal string ActionName
		{
			get { return displayName; }
			set
			{
				SFCPhysicalAddress addr = new SFCPhysicalAddress();
				addr.SymbolName = value;
				displayName = addr.IsAvailable ? addr.Address : value;
			}
		}

		[DefaultValue("N"), XmlAttribute("Q")]
		public string ActionQualifier
		{
			get { return actionQualifier; }
			set { actionQualifier = value; }
		}

		/// <summary>
		/// The time of a time qualifier, a literal such as T#5s.
		/// </summary>
		[DefaultValue(""), XmlAttribute("T")]
		public string ActionQualifierTime
		{
			get { return actionQualifierTime; }
			set { actionQualifierTime = value; }
		}

		[DefaultValue(""), XmlAttribute("I")]
		public string IndicatorVariable
		{
			get { return indicatorVariable; }
			set { indicatorVariable = value; }
		}

		/// <summary>
		/// The block is a Boolean action: DisplayName is a BOOL variable, edited in the text box,
		/// rather than an action chosen from the host's action list.
		/// </summary>
		[DefaultValue(false), XmlAttribute("B")]
		public bool BoolAction
		{
			get { return boolAction; }
			set { boolAction = value; }
		}

		/// <summary>
		/// The indicator column belongs to the step's whole column of blocks, so a block with a
		/// parent reads and sets the step's flag; the step widens or narrows all its blocks. A
		/// block without a parent, such as one pasted on its own, keeps its own flag.
		/// </summary>
		[DefaultValue(false), XmlAttribute("ShowInd")]
		public bool DisplayIndicatorOnDiagram
		{
			get { return (parentStep != null) ? parentStep.DisplayIndicatorOnDiagram : displayIndicator; }
			set
			{
				displayIndicator = value;
				if (parentStep != null && parentStep.DisplayIndicatorOnDiagram != value)
				{
					parentStep.DisplayIndicatorOnDiagram = value;
					parentStep.RepositionActions();
				}
			}
		}

		/// <summary>
		/// The qualifier carries a time (L, D, SD, DS, SL), so the time column is shown and edited.
		/// </summary>
		internal bool AQTDisplayed
		{
			get
			{
				return (actionQualifier == "L" || actionQualifier == "D" || actionQualifier == "SD" ||
					actionQualifier == "DS" || actionQualifier == "SL");
			}
		}

		/// <summary>
		/// Blocks are shown while their step shows its actions.
		/// </summary>
		internal override bool Visible
		{
			get { return (parentStep != null) ? parentStep.ShowActions : visible; }
			set { visible = value; }
		}

		/// <summary>
		/// Column widths come from the step, so all its blocks line up.
		/// </summary>
		internal int QualifierTypeWidth
		{
			get
			{
				if (parentStep != null)
					return parentStep.QualifierTypeWidth;
				return (Editor != null) ? Editor.ABQualifierTypeWidth : SFCEditorControl.DefaultABQualifierTypeWidth;
			}
		}

		internal int QualifierTimeWidth
		{
			get
			{
				if (parentStep != null)
					return parentStep.QualifierTimeWidth;
				return (Editor != null) ? Editor.ABQualifierTimeWidth : SFCEditorControl.DefaultABQualifierTimeWidth;
			}
		}

		internal int QualifierWidth
		{
			get { return QualifierTypeWidth + QualifierTimeWidth; }
		}

		private int IndicatorWidth
		{
			get
			{
				if (!DisplayIndicatorOnDiagram)
					return 0;
				return (parentStep != null) ? parentStep.IndicatorWidth : SFCEditorControl.DefaultABIndicatorWidth;
			}
		}

		/// <summary>
		/// The name column takes what the qualifier and indicator columns leave of the block.
		/// Setting it changes the block's width; UpdateRect passes that on to the step.
		/// </summary>
		internal int NameWidth
		{
			get { return rect.Width - QualifierWidth - IndicatorWidth; }
			set { rect.Width = value + QualifierWidth + IndicatorWidth; }
		}

		internal override int MinInputs
		{
			get { return 0; }
		}

		internal override int MinOutputs
		{
			get { return 0; }
		}

		#endregion

		#region Layout

		internal override void InitializeSize()
		{
			int width = (parentStep != null) ? parentStep.ActionBlockWidth : Editor.ABWidth;
			Size = new Size(width, Editor.ElementHeight);
		}

		/// <summary>
		/// After NameWidth has changed, the step takes the new width for its whole column and lays
		/// its blocks out again.
		/// </summary>
		internal void UpdateRect()
		{
			if (parentStep != null)
			{
				parentStep.ActionBlockWidth = rect.Width;
				parentStep.RepositionActions();
			}
		}

		internal override void Resize(Point pt)
		{
			base.Resize(pt);
			if (parentStep != null)
			{
				parentStep.SetABWidths(rect.Width);
				parentStep.RepositionActions();
			}
		}

		internal override void FinishedResize()
		{
			base.FinishedResize();
			if (parentStep != null)
			{
				parentStep.SetABWidths(rect.Width);
				parentStep.RepositionActions();
			}
		}

		/// <summary>
		/// A block with a step is rescaled and snapped by its step (RescaleActions,
		/// RepositionActions); doing it here as well would move it twice.
		/// </summary>
		internal override void Rescale(Point origin, Size newCellSize, Size oldCellSize)
		{
			if (parentStep == null)
			{
				base.Rescale(origin, newCellSize, oldCellSize);
			}
		}

		internal override void SnapToGrid(int gridSize)
		{
			if (parentStep == null)
			{
				base.SnapToGrid(gridSize);
			}
		}

		internal override bool CanConnectTo(SFCElement el)
		{
			return false;
		}

		internal override bool CanConnectFrom(SFCElement el)
		{
			return false;
		}

		/// <summary>
		/// The rectangle of a column, for the in-place editors.
		/// </summary>
		internal override bool GetSubElPos(SFCSubElement subEl, ref Point loc, ref Size size)
		{
			int x = rect.X;
			int width;
			switch (subEl)
			{
				case SFCSubElement.ABQualifier:
					width = QualifierTypeWidth;
					break;
				case SFCSubElement.ABQualifierTime:
					x += QualifierTypeWidth;
					width = QualifierTimeWidth;
					break;
				case SFCSubElement.ABName:
				case SFCSubElement.ABBoolName:
					x += QualifierWidth;
					width = NameWidth;
					break;
				case SFCSubElement.ABIndicator:
					if (!DisplayIndicatorOnDiagram)
						return false;
					x += QualifierWidth + NameWidth;
					width = IndicatorWidth;
					break;
				default:
					return false;
			}
			loc = new Point(x, rect.Y);
			size = new Size(width, rect.Height);
			return true;
		}

		/// <summary>
		/// Text sits two units into its column, centred vertically. When editing, the box covers
		/// the column and is placed in scrolled diagram units.
		/// </summary>
		internal override bool GetTextSize(SFCSubElement subEl, Graphics g, string text, bool editing,
			ref Size size, ref Point location)
		{
			Point colLoc = new Point();
			Size colSize = new Size();
			if (Editor == null || !GetSubElPos(subEl, ref colLoc, ref colSize))
			{
				return false;
			}
			Graphics mg = (g != null) ? g : Editor.CreateGraphics();
			Size textSize = mg.MeasureString(text, Editor.textFont).ToSize();
			if (g == null)
			{
				mg.Dispose();
			}
			if (editing)
			{
				size = new Size(Math.Max(colSize.Width, textSize.Width + 8), textSize.Height + 4);
				location = new Point(colLoc.X + Editor.UnScaleValue(Editor.AutoScrollPosition.X),
					colLoc.Y + (colSize.Height - size.Height) / 2 + Editor.UnScaleValue(Editor.AutoScrollPosition.Y));
			}
			else
			{
				size = textSize;
				location = new Point(colLoc.X + 2, colLoc.Y + (colSize.Height - textSize.Height) / 2);
			}
			return true;
		}

		private SFCSubElement NameSubElement
		{
			get { return boolAction ? SFCSubElement.ABBoolName : SFCSubElement.ABName; }
		}

		/// <summary>
		/// The column under pt, or None.
		/// </summary>
		private SFCSubElement ColumnAt(Point pt)
		{
			if (!HitTest(pt))
			{
				return SFCSubElement.None;
			}
			int x = pt.X - rect.X;
			if (x < QualifierTypeWidth)
				return SFCSubElement.ABQualifier;
			if (x < QualifierWidth)
				return SFCSubElement.ABQualifierTime;
			if (x < QualifierWidth + NameWidth || !DisplayIndicatorOnDiagram)
				return NameSubElement;
			return SFCSubElement.ABIndicator;
		}

		#endregion

		#region Painting

		internal override void Paint(Graphics g)
		{
			if (Editor == null || !Visible)
			{
				return;
			}
			Pen pen = new Pen(Editor.actionColour, 1.0F);
			Brush textBrush = new SolidBrush(Editor.actionColour);
			Brush backBrush = new SolidBrush((Editor.Monitoring && active) ? Editor.monitoringColour : Editor.actionBackgroundColour);

			g.FillRectangle(backBrush, rect);
			g.DrawRectangle(pen, rect);
			int x1 = rect.X + QualifierTypeWidth;
			int x2 = rect.X + QualifierWidth;
			g.DrawLine(pen, x1, rect.Top, x1, rect.Bottom);
			g.DrawLine(pen, x2, rect.Top, x2, rect.Bottom);
			if (DisplayIndicatorOnDiagram)
			{
				int x3 = x2 + NameWidth;
				g.DrawLine(pen, x3, rect.Top, x3, rect.Bottom);
			}

			PaintColumn(g, textBrush, SFCSubElement.ABQualifier, actionQualifier);
			if (AQTDisplayed)
			{
				// The narrow time column shows the value without its T# prefix.
				PaintColumn(g, textBrush, SFCSubElement.ABQualifierTime, actionQualifierTime.Substring(actionQualifierTime.IndexOf('#') + 1));
			}
			PaintColumn(g, textBrush, NameSubElement, displayName);
			if (DisplayIndicatorOnDiagram)
			{
				PaintColumn(g, textBrush, SFCSubElement.ABIndicator, indicatorVariable);
			}
			pen.Dispose();
			textBrush.Dispose();
			backBrush.Dispose();
		}

		/// <summary>
		/// Draws one column's text, clipped to the column. The text being edited in place is left
		/// out so that it does not show under the edit box.
		/// </summary>
		private void PaintColumn(Graphics g, Brush brush, SFCSubElement subEl, string text)
		{
			if (text.Length == 0 || (Editor.currentElement == this && Editor.inPlaceEditSubEl == subEl))
			{
				return;
			}
			Point colLoc = new Point();
			Size colSize = new Size();
			Point textLoc = new Point();
			Size textSize = new Size();
			GetSubElPos(subEl, ref colLoc, ref colSize);
			GetTextSize(subEl, g, text, false, ref textSize, ref textLoc);
			g.SetClip(new Rectangle(colLoc, colSize));
			g.DrawString(text, Editor.textFont, brush, textLoc);
			g.ResetClip();
		}

		#endregion

		#region Editing

		internal override Cursor GetCursor(Point pt)
		{
			if (Selected && ColumnAt(pt) != SFCSubElement.None)
			{
				return Cursors.IBeam;
			}
			return base.GetCursor(pt);
		}

		/// <summary>
		/// A click on a column of the current block starts that column's editor.
		/// </summary>
		internal override bool OnMouseDown(MouseEventArgs e, Point pt)
		{
			if (e.Button == MouseButtons.Left && Editor != null)
			{
				switch (ColumnAt(pt))
				{
					case SFCSubElement.ABQualifier:
						Editor.EditActionQualifier();
						return true;
					case SFCSubElement.ABQualifierTime:
						if (AQTDisplayed)
						{
							Editor.EditActionQualifierTime();
							return true;
						}
						break;
					case SFCSubElement.ABName:
					case SFCSubElement.ABBoolName:
						Editor.EditActionName();
						return true;
					case SFCSubElement.ABIndicator:
						Editor.EditActionIndicator();
						return true;
				}
			}
			return base.OnMouseDown(e, pt);
		}

		/// <summary>
		/// With ABDblClickEditActions set, a double click on an action opens its body in the host's
		/// action editor; otherwise it edits the name in place.
		/// </summary>
		internal override void OnDoubleClick(Point pt)
		{
			if (Editor != null && Editor.ABDblClickEditActions && !boolAction)
			{
				Editor.OpenActionDef(displayName);
				return;
			}
			base.OnDoubleClick(pt);
		}

		internal override bool CanEdit()
		{
			return (Editor != null);
		}

		internal override bool Edit()
		{
			if (CanEdit())
			{
				Editor.SetCurrentElement(this);
				Editor.EditActionName();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks and sets a column from its in-place editor. A rejected value is reported and
		/// the editor opens again.
		/// </summary>
		internal override bool ValidateSet(SFCSubElement subEl, string newText)
		{
			if (Editor == null)
			{
				return false;
			}
			string text = newText.Trim();
			string errorMsg = "";
			switch (subEl)
			{
				case SFCSubElement.ABQualifier:
					ActionBlockQualifier aq = ActionBlockQualifier.N;
					if (!IsValidAQText(text, ref aq))
					{
						return Reject(errorMsg, newText);
					}
					ActionQualifier = aq.ToString();
					return true;

				case SFCSubElement.ABQualifierTime:
					if (text.Length > 0)
					{
						text = NormaliseTime(text);
						if (text == null)
						{
							return Reject(errorMsg, newText);
						}
					}
					ActionQualifierTime = text;
					return true;

				case SFCSubElement.ABName:
					if (text == ActionName)
					{
						return true;
					}
					if (text.Length == 0)
					{
						return Reject(Editor.GetResourceString("EmptyAction"), newText);
					}
					// A name from the host's action list is taken as it is; any other must be
					// acceptable to the host as the name of a new action.
					if (!Editor.ActionExists(text) &&
						!IsValidName(text, ref errorMsg, true, ValidationType.NewSymbolName))
					{
						return Reject(errorMsg, newText);
					}
					ActionName = text;
					return true;

				case SFCSubElement.ABBoolName:
					if (text == ActionName)
					{
						return true;
					}
					if (text.Length == 0)
					{
						return Reject(Editor.GetResourceString("EmptyAction"), newText);
					}
					// A Boolean action names a BOOL variable: an existing one is taken, and a new
					// one is created by the host.
					int numErrors = 0;
					if (!Editor.ValidateUsingContainer(text, ValidationType.ExistingSymbolName, ref numErrors, ref errorMsg))
					{
						errorMsg = "";
						if (!Editor.CreateBooleanSymbol(text, ref errorMsg))
						{
							return Reject(errorMsg, newText);
						}
					}
					ActionName = text;
					return true;

				case SFCSubElement.ABIndicator:
					if (text.Length > 0 && text != indicatorVariable &&
						!IsValidName(text, ref errorMsg, true, ValidationType.IndicatorVariable))
					{
						return Reject(errorMsg, newText);
					}
					IndicatorVariable = text;
					return true;
			}
			return false;
		}

		/// <summary>
		/// Shows why a value was refused, or that it is not valid when no reason was given.
		/// </summary>
		private bool Reject(string errorMsg, string text)
		{
			if (errorMsg == null || errorMsg.Length == 0)
			{
				errorMsg = Editor.GetResourceString("ErrorInvalidActionBlock") + text;
			}
			Editor.Show(errorMsg);
			return false;
		}

		/// <summary>
		/// A time literal (T#... or TIME#..., any case) comes back as T#..., the form SFCReader
		/// recognises; anything else gives null. The part after '#' must be one ST word, such as
		/// 5s or 1m30s, so that it reads back as one parameter.
		/// </summary>
		private static string NormaliseTime(string text)
		{
			int hash = text.IndexOf('#');
			if (hash < 0)
			{
				return null;
			}
			string prefix = text.Substring(0, hash).ToUpper();
			string value = text.Substring(hash + 1);
			if ((prefix != "T" && prefix != "TIME") || value.Length == 0 || !Char.IsDigit(value[0]))
			{
				return null;
			}
			foreach (char c in value)
			{
				if (!Char.IsLetterOrDigit(c) && c != '_')
				{
					return null;
				}
			}
			return "T#" + value;
		}

		/// <summary>
		/// Parses qualifier text, in any case, into aq; false when it is not a qualifier.
		/// </summary>
		internal bool IsValidAQText(string text, ref ActionBlockQualifier aq)
		{
			string upper = text.Trim().ToUpper();
			foreach (ActionBlockQualifier q in Enum.GetValues(typeof(ActionBlockQualifier)))
			{
				if (q.ToString() == upper)
				{
					aq = q;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The qualifiers offered by the in-place combo box.
		/// </summary>
		internal void GetAllActionQualifiers(out string[] qualifiers)
		{
			qualifiers = Enum.GetNames(typeof(ActionBlockQualifier));
		}

		/// <summary>
		/// The symbol monitored for a Boolean action: the symbol name of an address, otherwise
		/// the name as written.
		/// </summary>
		internal string GetBooleanSymbolName()
		{
			SFCPhysicalAddress addr = new SFCPhysicalAddress(displayName);
			return addr.IsAvailable ? addr.SymbolName : displayName;
		}

		#endregion

		#region Find and replace

		internal override int FindNext(string textToFind, int startIndex, bool matchCase, bool matchWholeWord)
		{
			return FindIn(displayName, textToFind, startIndex, matchCase, matchWholeWord);
		}

		/// <summary>
		/// Replaces in the name; each replaced name must pass the same checks as an in-place edit,
		/// and one that does not is taken back out of the count.
		/// </summary>
		internal override int FindReplace(string oldText, string newText, int startIndex, bool matchCase, bool matchWholeWord, bool replaceAll, ref int numReplaced)
		{
			int result;
			do
			{
				string nm = displayName;
				result = ReplaceIn(ref nm, oldText, newText, startIndex, matchCase, matchWholeWord, ref numReplaced);
				if (result >= 0 && !ValidateSet(NameSubElement, nm))
				{
					result = -1;
					numReplaced--;
				}
				// Continues after the inserted text, so a newText containing oldText is not
				// matched again.
				startIndex = result + newText.Length;
			}
			while (replaceAll && result >= 0);
			return result;
		}

		#endregion

		#region Names and ST

		internal override string GetTypeName()
		{
			return "ActionBlock";
		}

		internal override string GetShortTypeName()
		{
			return prefixName;
		}

		internal override string GetPrefixName()
		{
			return prefixName;
		}

		/// <summary>
		/// One action association of the step, as SFCReader.ReadActionCall reads it back:
		/// Name(Q[, T#..][, Indicator]); The time is written only for a time qualifier, and a
		/// Boolean action is written under its symbol name. The step writes its blocks (priority
		/// above 0); the chart-level call, priority 0, gives nothing.
		/// </summary>
		public override string ToST(int priority)
		{
			string name = boolAction ? GetBooleanSymbolName() : ActionName;
			if (priority == 0 || name.Length == 0)
			{
				return "";
			}
			string st = "\t" + name + "(" + actionQualifier;
			if (AQTDisplayed && actionQualifierTime.Length > 0)
			{
				st += ", " + actionQualifierTime;
			}
			if (indicatorVariable.Length > 0)
			{
				st += ", " + indicatorVariable;
			}
			st += ");\n";
			return st;
		}

		#endregion

		internal static string prefixName = "__AB";	// blocks are named this with a counter; the name is not shown
	}
}
