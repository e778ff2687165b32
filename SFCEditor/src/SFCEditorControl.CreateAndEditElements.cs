/*
 * Creates, inserts, deletes and in-place edits the elements of a chart held in the control's
 * Elements list, with its wires in Connectors. Each Create method builds an element and registers
 * it through AddElement, which names it, indexes it by full name and places it. When the current
 * element is a type that may precede the new one, AddElementAfter splices it in below: it moves
 * clashing elements down, redirects the existing outgoing wire onto the new element and adds a
 * wire with CreateWire. Composite creators wrap nested Create calls in
 * BeginMultipleChanges/EndMultipleChanges and rely on currentElement as shared state: each Create
 * call makes its element current, so the next call attaches below it. The Edit methods lay
 * textBox1 or comboBox1 over a sub-element and record inPlaceEditSubEl and the original text, and
 * the key and focus handlers commit or restore that text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
namespace SFCEditor
{
	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{
		#region PublicFunctions
		/// <summary>
		/// Deletes every selected element and wire, then moves the current element to a neighbour
		/// of the old one. It does nothing while an in-place edit is active, that is while
		/// inPlaceEditSubEl is not None.
		/// </summary>
		public void Delete()
		{
			int numSel;
			SFCElement newElementToSelect;
			if (inPlaceEditSubEl != SFCSubElement.None)
			{
				return;
			}
			numSel = GetNumberSelected();
			if (numSel > 0)
			{
				// The search starts from the element that was current before deletion;
				// GetNextElement updates it through ref, trying downward first, then upward, and
				// sets it to null if neither direction finds one.
				newElementToSelect = CurrentElement;

				DeleteElements(this.Elements, this.Connectors, SelectionType.Selected);
				if (!GetNextElement(ref newElementToSelect, FindDirection.Down))
				{
					if (!GetNextElement(ref newElementToSelect, FindDirection.Up))
					{
						newElementToSelect = null;
					}
				}
				else
				{
					SetCurrentElement(newElementToSelect, true);
				}
				// If the downward search succeeded, the element was already made current above and
				// is set again here. If only the upward search found one, this is the call that
				// selects it, provided CurrentElement is still non-null.
				if (CurrentElement != null)
				{
					SetCurrentElement(newElementToSelect, true);
				}

				UpdateAfterChange();
			}
		}
		#endregion PublicFunctions
		#region ConnectorCreation
		/// <summary>
		/// Neither ConnectFrom nor ConnectTo creates a wire; they only enter connector-drawing mode
		/// from the current element, with ShowAsJump false.
		/// </summary>
		public void ConnectFrom()
		{
			CreateConnector(ConnectorDrawingStatus.ConnectingFrom, this.currentElement, false);
		}
		public void ConnectTo()
		{
			CreateConnector(ConnectorDrawingStatus.ConnectingTo, this.currentElement, false);
		}
		/// <summary>
		/// Stores the direction and start element, and sets the same ShowAsJump value on the
		/// element (when it is not null) and on the control.
		/// </summary>
		internal void CreateConnector(ConnectorDrawingStatus direction, SFCElement el, bool showasjump)
		{
			connectorDrawingStatus = direction;
			this.startConnector = el;
			if (el != null)
			{
				el.ShowAsJump = showasjump;
			}
			this.ShowAsJump = showasjump;
		}
		/// <summary>
		/// Returns null without a message when either end is null or both ends are the same
		/// element. It shows InvalidConnection and returns null when CanConnectTo refuses.
		/// Otherwise it appends one wire to Connectors and returns it.
		/// </summary>
		internal Wire CreateWire(SFCElement inElement, SFCElement outElement)
		{
			SFCConvergence conv;
			if (inElement == null || outElement == null || inElement == outElement) return null;
			if (!inElement.CanConnectTo(outElement))
			{
				Show(GetResourceString("InvalidConnection"));
				return null;
			}
			// If the target is a step already fed by a transition, a convergence is inserted above
			// the step and the new wire ends at that convergence instead. For example, a second
			// transition wired to such a step yields trans→conv→step, with the first transition
			// also feeding conv.
			if (outElement is SFCStep && outElement.FirstInput is SFCTransition)
			{
				conv = InsertConvergence(outElement);
				//This can happen if it converts a trans/trans into a trans/conv/trans and we aren't allowed convs after trans
				if (conv == null)
				{
					return null;
				}
				else
				{
					outElement = conv;
				}
			}
			Wire wire = new Wire();
			wire.Input = inElement;
			wire.Output = outElement;
			Connectors.Add(wire);

			return wire;
		}
		#endregion ConnectorCreation
		#region InsertingElements
		/// <summary>
		/// Shifts down by delta every element whose top is at or below VertPos, including those
		/// exactly at it. For example, with VertPos 200 and delta 70, an element at Y=200 moves to
		/// 270 and one at Y=199 stays.
		/// </summary>
		private void MoveAllBelow(int VertPos, int delta)
		{
			Point pt;
			foreach (SFCElement el in Elements)
			{
				if (el.Location.Y >= VertPos)
				{
					pt = new Point(el.Location.X, el.Location.Y + delta);
					el.Location = pt;
				}
			}
		}
		private void AddElementAfterCurrent(SFCElement el)
		{
			AddElementAfter(this.currentElement, el);
		}
		/// <summary>
		/// Places el under elToAddAfter and splices it into the wiring. First it centres el on the
		/// connection point for a new output, one VerticalSpacing lower. Next it clears room below,
		/// then redirects an existing wire to start at el so that the old target hangs under el.
		/// Last it wires elToAddAfter to el and pushes aside items on a crowded divergence.
		/// </summary>
		private void AddElementAfter(SFCElement elToAddAfter, SFCElement el)
		{
			Point firstOut;
			Point startPoint;
			SFCElement clashingEl;
			Rectangle rect;
			firstOut = elToAddAfter.ConnectionPt(ConnectionPtType.NewOutput, el);
			
			//Position in centre
			if (el.Convergence || el.Divergence)
			{
				// Both branches subtract half the width, so el's centre lines up with the
				// connection point; a point at X=300 and a width of 80 give a left edge of 260.
				// For a convergence or divergence, el.Rect still holds its position from before
				// the move made further down, and the strip to its right, widened by
				// HorizontalElementGap, is cleared with MoveRightOf.
				firstOut.X -= el.Rect.Width / 2;

				//move right of interfering items
				rect = el.Rect;
				rect = new Rectangle(rect.Right + 1, rect.Location.Y, rect.Width + HorizontalElementGap, rect.Height);
				MoveRightOf(rect, null);
			}
			else
			{
				firstOut.X -= el.Rect.Width / 2;
			}


			startPoint = 
				new Point(firstOut.X, 
									firstOut.Y + VerticalSpacing);
			// A non-null hit means the target spot is occupied. Everything at or below
			// startPoint.Y is then pushed down by one spacing plus el's height; spacing 40 and
			// height 30 move them down 70.
			clashingEl = HitTest(startPoint, el, true);
            //Check there's space immediately below
            //if there's space at the end of the current wire we don't need to do anything
			if (clashingEl != null)
			{
				//move everything at or below down
				MoveAllBelow(startPoint.Y, (this.VerticalSpacing + el.Rect.Height));
			}
			el.Location = startPoint;
			el.TidyWidth();
			//Now we know where we're putting it, we can set up the connecting wires	
            
            //In the simple case where we're just adding after elToAddAfter, we need to reconnect
            //moving down
            if ((elToAddAfter is SFCStep || elToAddAfter is SFCTransition || 
				elToAddAfter.Convergence) || ConvOrDivBranchEl != null)
			{
                
				// Only the first matching wire is redirected, because of the break. When
				// ConvOrDivBranchEl is set, the match is the wire ending at that element, which
				// picks one particular branch instead of elToAddAfter's first outgoing wire.
				// elToAddAfter.Outputs is cleared before the redirect. If CanConnectTo refuses,
				// ElementAddedInvalid is shown and the wire is left as it is.
				foreach (Wire w in this.Connectors)
				{
					if ((w.Input == elToAddAfter && ConvOrDivBranchEl == null) || (ConvOrDivBranchEl == w.Output))
					{
						elToAddAfter.Outputs.Clear();
						if (elToAddAfter.CanConnectTo(el))
						{
							w.Input = el;
							// The old target is moved below el by el's height plus
							// VerticalSpacing, so it stays under the inserted element.
							w.Output.MoveBelow(el, new Point(0, (el.Rect.Height + VerticalSpacing)));
						}
						else
						{
							Show(GetResourceString("ElementAddedInvalid"));
						}
						break;
					}
				}
			}

			// CreateWire can return null for an invalid pair, and then el stays unwired.
			// SetConnectors and SetWires run in either case.
			CreateWire(elToAddAfter, el);
			SetConnectors();
			SetWires();

            //Move the first output down
			Point offset;
            if (elToAddAfter.FirstOutput != null)
            {
                // The first output of elToAddAfter, normally the new element, is placed below it
                // at the height of its diagram spacing rectangle.
                offset = new Point(0, (elToAddAfter.GetDiagramSpacingRect()).Height);
                elToAddAfter.FirstOutput.MoveBelow(elToAddAfter, offset);
            }
			//move right of interfering items

			if (elToAddAfter.Divergence && elToAddAfter.NumOutputs > 1 && el.NumOutputs == 0)
			{
				// When el is an output-less new branch of a divergence that already has more than
				// one output, a tall strip is cleared with MoveRightOf. The strip starts
				// HorizontalSpacing in from el's right edge and reaches two vertical spacings
				// above and below el. For example, Y=300, height 30 and spacing 40 give a strip
				// from 220 to 410.
				rect = el.Rect;
				rect.Location = new Point(el.Rect.Right - HorizontalSpacing, (el.Rect.Y));
				rect = new Rectangle(rect.Left,
												(rect.Location.Y - VerticalSpacing * 2),
												HorizontalSpacing + HorizontalElementGap, //Weird why HorizontalSpacing here
												rect.Height + VerticalSpacing * 4);

				MoveRightOf(rect, el);
			}
		}
		private void AddElement(SFCElement el, bool setNewName)
		{
			// A new element is rescaled from the default cell size to the current CellSize, then
			// InitializeSize runs.
			AddElement(el, setNewName, new Size(DefaultCellSize, DefaultCellSize));
			el.InitializeSize();
		}
		private void AddElement(SFCElement el, bool newElement, Size oldCellSize)
		{
			// The unique name is set before the ElementIndex.Add call because the index key is
			// el.FullName(). Rescale uses a zero offset and maps from oldCellSize to CellSize. New
			// elements placed by mouse (neither MainMenuOp nor action blocks) go to MousePoint.
			// Any other element is moved to the default position only when its right edge or top
			// is at or before zero.
			el.SetParent(this);
			if (newElement)
			{
				SetNewElementName(el);
			}
			this.Elements.Add(el);
			ElementIndex.Add(el.FullName(), el);
			Point offsetToNew = new Point(0, 0);
			el.Rescale(offsetToNew, CellSize, oldCellSize);
			if (newElement && !MainMenuOp && !(el is SFCActionBlock))
			{
				el.Location = new Point(MousePoint.X, MousePoint.Y);
			}
			else
			{
				//default if it's offscreen
				if (el.Rect.Right <= 0 || el.Rect.Top <= 0)
				{
					el.Location = new Point(DefaultAddXPos, DefaultAddYPos);
				}
			}
		}
        #endregion InsertingElements
        #region CreateElements
        public SFCStep CreateStep(SFCStepType steptype)
		{
			BeginMultipleChanges();
			SFCStep step = new SFCStep();
			step.Initialize(this);
			step.SetTypeAndResize(steptype);
			if (step.StepType == SFCStepType.Subchart)
			{
				
				// A subchart step takes the first comma-separated entry of SubchartList, so "A,B"
				// gives "A". A list with no comma, or one starting with a comma (commaPos 0), is
				// used whole.
				string subchartName = SubchartList;
				int commaPos = SubchartList.IndexOf(",");
				if (commaPos > 0)
				{
					subchartName = SubchartList.Substring(0, commaPos);
				}
				step.SubchartName = subchartName;
			}
			AddElement(step, true);
			// The step is spliced below the current element only when that element is a type a
			// step may follow; otherwise it stays where AddElement put it.
			if (currentElement is SFCTransition || currentElement is SFCConvergence || currentElement is SFCSSDivergence)
			{
				AddElementAfterCurrent(step);
				//Don't want to show the jumps if they've been automatically inserted
				if (currentElement is SFCTransition)
				{
					//Inefficient - sends changedsaved
					currentElement.ShowAsJump = false;
				}
			}
			// Making the new step current is what lets a following Create call attach below it.
			// Unlike most other creators here, this one edits only when UIEnabled is also true.
			SetCurrentElement(step);
			EndMultipleChanges();
			if (this.UIEnabled && AutoEditNewElements) {
				step.Edit(); }
			return step;
		}
		public SFCStep CreateStep(string name)
		{
			// The name is assigned after AddElement has already given the step a generated one, so
			// it replaces that generated name.
			SFCStep step = CreateStep(SFCStepType.Normal);
			step.Name = name;
			return step;
		}
		public SFCTransition CreateTransition()
		{
			// There is no Begin/EndMultipleChanges pair here; UpdateAfterChange is called
			// directly. The name shows if either auto-show flag is set. The transition is spliced
			// below a step, an SSConvergence or a divergence, after TidyWidth has set its width.
			SFCTransition trans = new SFCTransition();
			trans.Initialize(this);
			trans.DisplayName = (this.AutoShowNewTransNames || this.AutoShowAllTransitionNames);
			AddElement(trans, true);
			if (currentElement is SFCStep || currentElement is SFCSSConvergence || currentElement is SFCDivergence)
			{
				trans.TidyWidth();
				AddElementAfterCurrent(trans);
			}
			SetCurrentElement(trans);
			UpdateAfterChange();
			if (this.UIEnabled && AutoEditNewElements) {
				trans.Edit(); }
			return trans;
		}
		public SFCTransition CreateTransition(string name)
		{
			SFCTransition trans = CreateTransition();
			trans.Name = name;
			return trans;
		}
		public SFCDivergence CreateDivergence()
		{
			// If the current element is a step, the divergence goes below it. Otherwise a new step
			// is created first and the divergence is placed under that step, with
			// DeselectAutomatically off until the end. At least two transitions are then hung
			// below the divergence, and the first one ends up current. The new step is edited if
			// one was made, otherwise the first transition.
			BeginMultipleChanges();
			SFCElement div = new SFCDivergence();
			AddElement(div, true);
			SFCStep outstep1 = null;
			if (currentElement is SFCStep)
			{
				AddElementAfterCurrent(div);
			}
			else
			{
				outstep1 = CreateStep(SFCStepType.Normal);
				div.AddBelow(outstep1);
				this.DeselectAutomatically = false;
			}
			SetCurrentElement(div);
			SFCTransition trans = CreateTransition();
			//Make sure at least two are created
			if (div.Outputs.Count < 2)
			{
				SetCurrentElement(div);
				CreateTransition();
			}
			SetCurrentElement(trans);
			EndMultipleChanges();
			if (outstep1 != null)
			{
				if (this.AutoEditNewElements) {
					outstep1.Edit(); }
				this.DeselectAutomatically = true;
			}
			else
			{
				if (this.AutoEditNewElements) {
					trans.Edit(); }
			}
			return (SFCDivergence)div;
		}
		public SFCConvergence CreateConvergence()
		{
			// Under a current transition, the convergence is attached directly. Otherwise it is
			// placed under a new transition, and InsertConvergentTransitionAbove adds a second
			// transition above it, so it starts with two inputs. A step is created below only if
			// the convergence still has no output.
			SFCTransition trans = null;
			BeginMultipleChanges();
			SFCElement conv = new SFCConvergence();
			AddElement(conv, true);
			//Either link it directly to the current element, or create a new transition below
			if (currentElement is SFCTransition)
			{
				AddElementAfterCurrent(conv);
			}
			else
			{
				//Create transition instead
				trans = CreateTransition();
				this.DeselectAutomatically = false;
				conv.AddBelow(trans);
				SetCurrentElement(conv);
				//See if there's a convergent trans above and insert a transition there if so
				InsertConvergentTransitionAbove();
			}
			SetCurrentElement(conv);
			//Now create a step under
			SFCStep step = null;
			if (conv.Outputs.Count == 0)
			{
				step = CreateStep(SFCStepType.Normal);
			}
			EndMultipleChanges();
			if (trans != null && this.AutoEditNewElements) {
				trans.Edit(); }
			else
			{
				if (step != null && this.AutoEditNewElements) {
					step.Edit(); }
			}
			this.DeselectAutomatically = true;
			return (SFCConvergence)conv;
		}
		//Create a diverging branch
		public SFCSSDivergence CreateSSDivergence()
		{
			// The divergence is attached under the current transition or, failing that, under a
			// new transition. Two steps are then created beneath it.
			SFCTransition trans = null;
			BeginMultipleChanges();
			SFCElement div = new SFCSSDivergence();
			AddElement(div, true);
			//Either link it directly to the current element, or create a new transition above
			if (currentElement is SFCTransition)
			{
				AddElementAfterCurrent(div);
			}
			else
			{
				//Create transition instead
				trans = CreateTransition();
				div.AddBelow(trans);
				this.DeselectAutomatically = false;
			}
			SetCurrentElement(div);
			//Now create a step under
			SFCStep step = CreateStep(SFCStepType.Normal);
			//Need to add another branch when we create the divergence
			if (div.Outputs.Count < 2)
			{
				SetCurrentElement(div);
				SFCStep step2 = CreateStep(SFCStepType.Normal);
				
				// All outputs except the last are levelled to step2's Y, so the branches line up;
				// with three outputs, indices 0 and 1 move.
				for (int i = 0; i < div.Outputs.Count - 1; i++)
				{
					SFCElement output = (SFCElement)div.Outputs[i];
					
					output.Location = new Point(output.Location.X, step2.Location.Y);
				}
			}
			EndMultipleChanges();
			if (this.AutoEditNewElements)
			{
				if (trans != null)
				{
					trans.Edit();
				}
				else
				{
					step.Edit();
				}
			}
			this.DeselectAutomatically = true;
			return (SFCSSDivergence)div;
		}
		public SFCSSConvergence CreateSSConvergence()
		{
			// With any current element, the convergence is attached below it and gets a transition
			// if it has no output. With none, it builds step→convergence→transition, and
			// InsertSSConvergentStepAbove adds a second step above the convergence, so it has two
			// feeding steps.
			SFCStep step = null;
			SFCTransition trans = null;
			BeginMultipleChanges();
			SFCElement conv = new SFCSSConvergence();
			
			AddElement(conv, true);
			//Either link it directly to the current element, or create a new step above
			if (currentElement != null)
			{
				AddElementAfterCurrent(conv);

				SetCurrentElement(conv);
				if (conv.Outputs.Count == 0)
				{
					trans = CreateTransition();
				}
			}
			else
			{
				//Create step instead
				step = CreateStep(SFCStepType.Normal);
				this.DeselectAutomatically = false;

				conv.AddBelow(step);

				SetCurrentElement(null);
				trans = CreateTransition();
				trans.AddBelow(conv);
				SetCurrentElement(conv);
				//See if there's a convergent step above and insert a step there if so
				InsertSSConvergentStepAbove();
			}
			EndMultipleChanges();
			if(this.AutoEditNewElements)
			{
				if (step != null)
				{
					step.Edit();
				}
				else if (trans != null)
				{
					trans.Edit();
				}
			}
			this.DeselectAutomatically = true;
			return (SFCSSConvergence)conv;
		}
		public SFCTransition CreateTransitionStep()
		{
			// This runs only when a transition may follow the current element, or when there is
			// none; otherwise it returns null and changes nothing. The step chains under the
			// transition because CreateTransition made the transition current.
			if(currentElement == null || currentElement is SFCStep || 
				currentElement is SFCSSConvergence || currentElement is SFCDivergence)
			{
				BeginMultipleChanges();
				SFCTransition trans = CreateTransition();
				CreateStep(SFCStepType.Normal);
				EndMultipleChanges();
				if (this.AutoEditNewElements) {
					trans.Edit(); }
				return trans;
			}
			else
			{
				return null;
			}
		}
		public SFCStep CreateStepTransition()
		{
			// This is the mirror of CreateTransitionStep, for places where a step may follow: step
			// first, then a transition chained under it.
			if (currentElement == null || currentElement is SFCTransition || 
				currentElement is SFCConvergence || currentElement is SFCSSDivergence)
			{
				BeginMultipleChanges();
				SFCStep step = CreateStep(SFCStepType.Normal);
				CreateTransition();
				EndMultipleChanges();
				if (this.AutoEditNewElements) {
					step.Edit(); }
				return step;
			}
			else
			{
				return null;
			}
		}
		public SFCTransition InsertConvergentTransitionAbove()
		{
			// The current element is cleared before CreateTransition so the transition is not
			// spliced after anything; AddAbove then hangs it above the convergence. Returns null
			// when the current element is not a convergence.
			if (currentElement is SFCConvergence)
			{
				BeginMultipleChanges();
				SFCElement conv = currentElement;
				SetCurrentElement(null);
				SFCTransition trans = CreateTransition();
				trans.AddAbove(conv);
				EndMultipleChanges();
				if (this.AutoEditNewElements) {
					trans.Edit(); }
				return trans;
			}
			else 
			{
				return null;
			}
		}
		public SFCStep InsertSSConvergentStepAbove()
		{
			// Works the same way as InsertConvergentTransitionAbove for an SSConvergence; returns
			// null otherwise.
			SFCStep step = null;
			if (currentElement is SFCSSConvergence)
			{
				BeginMultipleChanges();
				SFCElement conv = currentElement;
				SetCurrentElement(null);
				step = CreateStep(SFCStepType.Normal);
				step.AddAbove(conv);
				EndMultipleChanges();
				if (this.AutoEditNewElements) {
					step.Edit(); }
			}
			return step;
		}
		public SFCStep InsertStepTransitionAbove()
		{
			if (currentElement is SFCStep || currentElement is SFCSSDivergence)
			{
				// If the element has an input, the selection moves to that input and
				// ConvOrDivBranchEl marks curEl. AddElementAfter then redirects exactly the wire
				// ending at curEl, and the step and transition land between the two. If it has no
				// input, a free step and transition are built at curEl's position and curEl is
				// pushed below them.
				if (currentElement.FirstInput == null || currentElement.FirstInput is SFCTransition || currentElement.FirstInput is SFCConvergence || 
					currentElement.FirstInput is SFCSSDivergence)
				{
					SFCElement curEl = currentElement;
					if (currentElement.FirstInput != null)
					{
						SetCurrentElement(currentElement.FirstInput);
						ConvOrDivBranchEl = curEl;
						SFCStep newStep = CreateStepTransition();
						if (!this.AutoEditNewElements)
						{
							SetCurrentElement(curEl);
						}
						return newStep;
					}
					else
					{
						BeginMultipleChanges();
						SetCurrentElement(null);
						SFCStep step = CreateStep(SFCStepType.Normal);
						if (curEl is SFCSSDivergence)
						{
							step.Location = new Point(curEl.Location.X, curEl.Location.Y);
						}
						else
						{
							// The step is aligned by centre; for example, a centre at X=200 and an
							// ElementWidth of 100 give X=150. An SSDivergence uses its left edge
							// as is.
							step.Location = new Point(curEl.Centre.X - ElementWidth / 2, curEl.Location.Y);
						}
						SFCTransition trans = CreateTransition();
						
						// movedist brings curEl's top to VerticalSpacing below the transition's
						// bottom; a bottom of 260, a spacing of 40 and a top of 200 give 100.
						int movedist = trans.Rect.Bottom + VerticalSpacing - curEl.Rect.Top;
						CreateWire(trans, curEl);
						
						curEl.MoveBelow(trans, new Point(0, movedist));
						EndMultipleChanges();
						if (this.AutoEditNewElements)
						{
							step.Edit();
						}
						return step;
					}
				}
			}
			return null;
		}
		public SFCTransition InsertTransitionStepAbove()
		{
			// This is the mirror of InsertStepTransitionAbove for a transition or divergence. It
			// uses CreateTransitionStep when there is an input, and builds a free transition and
			// step when there is none.
			if (currentElement is SFCTransition || currentElement is SFCDivergence)
			{
				SFCElement curEl = currentElement;
				if (currentElement.FirstInput == null || currentElement.FirstInput is SFCStep || 
					currentElement.FirstInput is SFCDivergence || currentElement.FirstInput is SFCSSConvergence)
				{
					if (currentElement.FirstInput != null)
					{
						SFCElement orig = currentElement;
						SetCurrentElement(currentElement.FirstInput);
						this.ConvOrDivBranchEl = curEl;
						CreateTransitionStep();
						if (!this.AutoEditNewElements)
						{
							SetCurrentElement(orig);
						}
					}
					else
					{
						BeginMultipleChanges();
						SetCurrentElement(null);
						SFCTransition trans = CreateTransition();
						if (curEl is SFCDivergence)
						{
							trans.Location = new Point(curEl.Location.X, curEl.Location.Y);
						}
						else
						{
							trans.Location = new Point(curEl.Centre.X - ElementWidth / 2, curEl.Location.Y);
						}
						SFCStep step = CreateStep(SFCStepType.Normal);
						
						// The step chains under the transition, so curEl moves until its top sits
						// one VerticalSpacing below the step's bottom.
						int movedist = step.Rect.Bottom + VerticalSpacing - curEl.Rect.Top;
						CreateWire(step, curEl);
						curEl.MoveBelow(step, new Point(0, movedist));
						EndMultipleChanges();
						if (this.AutoEditNewElements)
						{
							step.Edit();
						}
						return trans;
					}
				}
			}
			return null;
		}
		public SFCStep InsertStepAbove()
		{
			// There is no input check here: a step is placed at curEl's position, wired to curEl,
			// and curEl is moved down by the same movedist rule as above.
			if (currentElement is SFCTransition || currentElement is SFCDivergence)
			{
				BeginMultipleChanges();
				SFCElement curEl = currentElement;
				SetCurrentElement(null);
				SFCStep step = CreateStep(SFCStepType.Normal);
				
				if (curEl is SFCTransition)
				{
					step.Location = new Point(curEl.Centre.X - ElementWidth / 2, curEl.Location.Y);
				}
				else
				{
					step.Location = new Point(curEl.Location.X, curEl.Location.Y);
				}
				int movedist = step.Rect.Bottom + VerticalSpacing - curEl.Rect.Top;
				CreateWire(step, curEl);
				curEl.MoveBelow(step, new Point(0, movedist));
				EndMultipleChanges();
				if (this.AutoEditNewElements) {
					step.Edit(); }
				return step;
			}
			else
			{
				return null;
			}
		}
		public SFCTransition InsertTransitionAbove()
		{
			if (currentElement is SFCStep || currentElement is SFCSSDivergence)
			{
				BeginMultipleChanges();
				SFCElement curEl = currentElement;
				
				SetCurrentElement(null);
				SFCTransition trans = CreateTransition();
				
				if (curEl is SFCStep)
				{
					trans.Location = new Point(curEl.Centre.X - ElementWidth / 2, curEl.Location.Y);
				}
				else
				{
					trans.Location = new Point(curEl.Location.X, curEl.Location.Y);
				}
				int movedist = trans.Rect.Bottom + VerticalSpacing - curEl.Rect.Top;
				// curEl can be a step, so if it is already fed by a transition, CreateWire inserts
				// a convergence above it and the new transition connects to that convergence.
				CreateWire(trans, curEl);
				curEl.MoveBelow(trans, new Point(0, movedist));
				EndMultipleChanges();
				if (this.AutoEditNewElements) {
					trans.Edit(); }
				return trans;
			}
			else
			{
				return null;
			}
		}
		public void InsertConvergenceAbove(SFCConvergence conv, SFCStep step)
		{
			SFCElement trans;

			// The convergence takes the step's position. The wire from the step's input transition
			// is redirected to start at the convergence, giving conv→step, and a new trans→conv
			// wire is added. The step is then moved below the convergence.
			trans = step.FirstInput;
			conv.Location = new Point(step.Location.X, step.Location.Y);
			//Reconnect to the convergence
			int movedist = conv.Rect.Bottom + VerticalSpacing - step.Rect.Top;
			foreach (Wire w in this.Connectors)
			{
				if (w.Input == trans)
				{
					trans.Outputs.Clear();
					w.Input = conv;
					break;
				}
			}
			CreateWire(trans, conv);
			SetConnectors();
			SetWires();
			step.MoveBelow(conv, new Point(0, movedist));
		}
		#endregion CreateElements
		public bool ToggleInitialStep()
		{
			// currentType is read before the loop because the loop resets every non-subchart step,
			// the current one included, to Normal. So at most one step is Initial afterwards: the
			// current one if it was Normal, otherwise none. The method returns false in every
			// case.
			if (CanToggleInitialStep())
			{
				SFCStepType currentType = ((SFCStep)currentElement).StepType;
				foreach (SFCElement el in this.Elements)
				{
					if (el is SFCStep)
					{
						SFCStep step = (SFCStep)el;
						if (step.StepType != SFCStepType.Subchart)
						{
							step.StepType = SFCStepType.Normal;
						}
					}
				}
				SFCStep currentStep = (SFCStep)currentElement;
				if (currentType == SFCStepType.Normal)
				{
					currentStep.StepType = SFCStepType.Initial;
				}
				else
				{
					currentStep.StepType = SFCStepType.Normal;
				}
				Invalidate();
			}
			//return: Inefficient as sends entire Save as changed
			return false;
		}
		internal SFCElement FindElement(SFCElement el, string name)
		{
			// The key is built from el's full name for the given name. SetNewElementName treats a
			// null result as "name free".
			string fullname = el.FullName(name);

			SFCElement elFound = (SFCElement)ElementIndex[fullname];
			return elFound;
		}
		internal void SetNewElementName(SFCElement el)
		{
			if (el == null) return;
			// Tries prefix+1, prefix+2 and so on until a name is not in the index and, for steps
			// and transitions only, IsValidName accepts it; with P1 and P2 indexed, the result is
			// P3.
			int counter = 0;
			string pname = el.GetPrefixName();
			string name = "";
			SFCElement foundEl = null;
			ValidationType validType = ValidationType.NewStepName;
			bool checkvalid = (el is SFCStep || el is SFCTransition);
			if (el is SFCTransition) 
			{
				validType = ValidationType.NewTransitionName;
			}
			string errmsg = "";
			do
			{
				counter = counter + 1;
				name = pname + counter.ToString();
				foundEl = FindElement(el, name);
			} while (foundEl != null || (checkvalid && !el.IsValidName(name, ref errmsg, true, validType)));
			el.Name = name;
		}
		private void textBox1_LostFocus(object sender, System.EventArgs e)
		{
			if (!textBox1.Visible) return;

			// Focus loss commits the edit, except when editing ABBoolName and the mouse is over
			// button1, so a click on that button does not end the edit.
			Rectangle rectScreen = new Rectangle(this.PointToScreen(button1.Location), button1.Size);
			if (inPlaceEditSubEl == SFCSubElement.ABBoolName && rectScreen.Contains(System.Windows.Forms.Control.MousePosition))
			{
				return;
			}
			//migrated from c++
			UpdateAfterInPlaceEdit();
		}
		private void comboBox1_LostFocus(object sender, System.EventArgs e)
		{
			if (!comboBox1.Visible) return;
			//If the mouse is up in the drop-down, keep open
			if (comboBox1.ContainsFocus)
			{
				ComboDroppedDown = true;
				return;
			}
			
			UpdateAfterInPlaceEdit();
		}
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			Graphics g = this.CreateGraphics();
			Size s = g.MeasureString(textBox1.Text, textFont).ToSize();
			g.Dispose();
			int w = s.Width;
			string t = textBox1.Text;
		}
		private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter commits. Escape restores originalExpression for transition expressions, or
			// originalName otherwise, then commits that unchanged text. Other keys go to the
			// control's OnKeyDown.
			if (e.KeyCode == Keys.Enter)
			{
				UpdateAfterInPlaceEdit();
			}
			else
			{
				if (e.KeyCode == Keys.Escape) 
				{
					if (inPlaceEditSubEl == SFCSubElement.TransExpression)
					{
						textBox1.Text = originalExpression;
					}
					else
					{
						textBox1.Text = originalName;
					}
					UpdateAfterInPlaceEdit();
				}
				else
				{
					base.OnKeyDown(e);
				}
			}
		}
		private void comboBox1_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				UpdateAfterInPlaceEdit();
			}
			else
			{
				if (e.KeyCode == Keys.Escape)
				{
					// Escape only hides the combo box and refocuses the control, without calling
					// UpdateAfterInPlaceEdit.
					comboBox1.Visible = false;
					this.Focus();
					Invalidate();
				}
				else
				{
					base.OnKeyDown(e);
				}
			}
		}
		public void EditTransitionExpression()
		{
			Size s = new System.Drawing.Size();
			Point p = new Point();
			if (!(currentElement is SFCTransition))
			{
				return;
			}
			// Clears the error flag, then sizes and places the text box from GetTextSize. Font,
			// position and size are scaled when scaling is on. The expression is kept in
			// originalExpression so Escape can restore it.
			if (currentElement.HasError)
			{
				currentElement.HasError = false;
			}
			inPlaceEditSubEl = SFCSubElement.TransExpression;
			SFCTransition trans = (SFCTransition)currentElement;
			currentElement.GetTextSize(SFCSubElement.TransExpression, null, trans.DisplayExpression, true, ref s, ref p);
			if (scaling)
			{
				textBox1.Font = new Font(textFont.Name, ScaleValue(textFont.SizeInPoints));
				textBox1.Location = ScaleValue(p);
				textBox1.Size = new Size(ScaleValue(s.Width), ScaleValue(s.Height));
			}
			else
			{
				textBox1.Font = textFont;
				textBox1.Location = p;
				textBox1.Size = s;
			}
			textBox1.Text = trans.DisplayExpression;
			textBox1.SelectAll();
			textBox1.Visible = true;
			textBox1.Focus();
			originalExpression = trans.DisplayExpression;
		}
		public void EditTransitionName()
		{
			Size s = new System.Drawing.Size();
			Point p = new Point();
			if (!(currentElement is SFCTransition))
			{
				return;
			}
			// Same pattern for the name; originalName keeps the value for Escape.
			inPlaceEditSubEl = SFCSubElement.TransName;
			SFCTransition trans = (SFCTransition)currentElement;
			currentElement.GetTextSize(SFCSubElement.TransName, null, trans.Name, true, ref s, ref p);
			if (scaling)
			{
				textBox1.Font = new Font(textFont.Name, ScaleValue(textFont.SizeInPoints));
				textBox1.Location = ScaleValue(p);
				textBox1.Size = new Size(ScaleValue(s.Width), ScaleValue(s.Height));
			}
			else
			{
				textBox1.Font = textFont;
				textBox1.Size = s;
				textBox1.Location = p;
			}
			textBox1.Text = trans.Name;
			textBox1.SelectAll();
			
			textBox1.Visible = true;
			textBox1.Focus();
			originalName = trans.Name;
		}
		public void EditDivPrecedence()
		{
			Size s = new System.Drawing.Size();
			Point p = new Point();
			if(!(currentElement is SFCDivergence))
			{
				return;
			}
			inPlaceEditSubEl = SFCSubElement.DivPrecedence;
			SFCDivergence div = (SFCDivergence)currentElement;
			// The precedence text is stored in originalName, so Escape restores it through the
			// non-expression branch.
			string text = div.GetPrecedenceNumText();
			currentElement.GetTextSize(inPlaceEditSubEl, null, text, true, ref s, ref p);
			if (scaling)
			{
				textBox1.Font = new Font(textFont.Name, ScaleValue(textFont.SizeInPoints));
				textBox1.Location = ScaleValue(p);
				textBox1.Size = new Size(ScaleValue(s.Width), ScaleValue(s.Height));
			}
			else
			{
				textBox1.Font = textFont;
				textBox1.Size = s;
				textBox1.Location = p;
			}
			textBox1.Text = text;
			textBox1.SelectAll();
			
			textBox1.Visible = true;
			textBox1.Focus();
			originalName = text;
		}
		public void EditSubchartName()
		{
			Size s = new System.Drawing.Size();
			Point p = new Point();
			if(!(currentElement is SFCStep))
			{
				return;
			}
			// Does nothing when the control is read-only or SubchartList is empty; otherwise the
			// combo box lists each comma-separated entry.
			if (ReadOnly) return;
			//If the subchartlist is empty, then just exit
			if (SubchartList.Length == 0) return;
			inPlaceEditSubEl = SFCSubElement.SubchartName;
			comboBox1.Items.Clear();
			string[] names = SubchartList.Split(new char[]{','});
			if (names.GetLength(0) == 0) 
			{
				inPlaceEditSubEl = SFCSubElement.None;
				return;
			}
			comboBox1.Items.AddRange(names);
			comboBox1.SelectedItem = this.comboBox1.Items[0];
			SFCStep step = (SFCStep)currentElement;
			originalName = step.SubchartName;
			comboBox1.Text = step.SubchartName;
			
			currentElement.GetTextSize(SFCSubElement.SubchartName, null, step.SubchartName, true, ref s, ref p);
			//Make combobox span the element
			s.Width = currentElement.Rect.Right - currentElement.Rect.Left - 9;
			p.X = currentElement.Rect.Left + 5;
			p.Y = p.Y - 2;
			p.X = p.X + this.UnScaleValue(this.AutoScrollPosition.X);
			if (scaling)
			{
				comboBox1.Font = new Font(textFont.Name, ScaleValue(textFont.SizeInPoints));
				comboBox1.Location = ScaleValue(p);
				comboBox1.Size = new Size(ScaleValue(s.Width), ScaleValue(s.Height));
			}
			else
			{
				comboBox1.Font = textFont;
				comboBox1.Size = s;
				comboBox1.Location = p;
			}
			comboBox1.SelectAll();
			
			comboBox1.Visible = true;
			comboBox1.Focus();
		}
		public void EditStepName()
		{
			Size s = new System.Drawing.Size();
			Point p = new Point();
			if (!(currentElement is SFCStep))
			{
				return;
			}
			// Same in-place pattern for step names; originalName is saved before the box is shown.
			inPlaceEditSubEl = SFCSubElement.StepName;
			SFCStep step = (SFCStep)currentElement;
			originalName = step.Name;
			textBox1.Text = step.Name;
			
			currentElement.GetTextSize(SFCSubElement.StepName, null, step.Name, true, ref s, ref p);
			if (scaling)
			{
				textBox1.Font = new Font(textFont.Name, ScaleValue(textFont.SizeInPoints));
				textBox1.Location = ScaleValue(p);
				textBox1.Size = new Size(ScaleValue(s.Width), ScaleValue(s.Height));
			}
			else
			{
				textBox1.Font = textFont;
				textBox1.Size = s;
				textBox1.Location = p;
			}
			textBox1.SelectAll();
			textBox1.Visible = true;
			textBox1.Focus();
		}
		public void EditActionName()
		{
			if (!(currentElement is SFCActionBlock))
			{
				return;
			}
			// Dispatches on BoolAction to the matching action-name editor.
			SFCActionBlock block = (SFCActionBlock)currentElement;
			if (block.BoolAction)
			{
				EditBoolActionName();
			}
			else
			{
				EditStandardActionName();
			}
		}
    }
}
