/*
 * Builds the symbol lists and structured-text and XML updates that the control hands to its host,
 * and handles painting, mouse and keyboard interaction, automatic layout and deletion for the
 * chart's elements and wires. Mouse-down chooses a mode from what lies under the pointer:
 * resizing, dragging, rubber-band selecting, or the next stage of drawing a connector. Mouse-move
 * acts on that mode, and mouse-up commits the result, usually by calling UpdateAfterChange. All of
 * this shares the Elements and Connectors lists, currentElement, MousePoint and the mode flags.
 * Each Fire_ method compares new data with the last copy the host accepted and stores the new copy
 * only after the handler returns without throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Windows.Forms;

namespace SFCEditor
{
	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{

        /// <summary>
        /// Rebuilds seven comma-separated name lists from scratch in one pass over Elements, in
        /// list order. Duplicates are kept, so two subchart steps that point at the same subchart
        /// add its name twice. A comma is added only when the list is already non-empty, so an
        /// empty first name lets the next name follow with no separator.
        /// </summary>
        void UpdateSymbolLists()
        {
            // Reset first so that names of deleted elements drop out; Fire_SymbolsChanged compares
            // these fresh strings against its Old copies.
            NewStepList = "";
            NewTransitionList = "";
            NewSubchartList = "";
            UsedActionList = "";
            UsedBooleanActions = "";
            UsedTransitionList = "";
            UsedSubchartList = "";

            SFCStep currentStep;
            SFCTransition currentTransition;
            string tNamedTransition;
            SFCActionBlock currentActionBlock;
            string tActionName;

            // The type checks are separate ifs, not else-ifs, so each element is tested against
            // every category in turn.
            foreach (SFCElement el in Elements)
            {
                //ADD ELEMENTNAME TO appropriate symbol lists...
                if ((AutoShowAllTransitionNames) && (el is SFCTransition))
                    ((SFCTransition)el).DisplayName = true;

                // For example, a normal step S1, a subchart step C1 referring to subchart Sub and
                // a normal step S2 give NewStepList "S1,S2", NewSubchartList "C1" and
                // UsedSubchartList "Sub".
                if (el is SFCStep)
                {
                    currentStep = (SFCStep)el;
                    // Every step type except Subchart goes into the plain step list.
                    if (currentStep.StepType != SFCStepType.Subchart)
                    {
                        if (NewStepList.Length != 0)
                            NewStepList += ",";
                        NewStepList += el.Name;
                    }
                    else
                    {
                        if (NewSubchartList.Length != 0)
                            NewSubchartList += ",";
                        NewSubchartList += el.Name;

                        // A subchart step also records the name of the subchart it refers to,
                        // which may differ from its own element name.
                        if (UsedSubchartList.Length != 0)
                            UsedSubchartList += ",";
                        UsedSubchartList += currentStep.SubchartName;
                    }
                }

                // Every transition is listed by name. Only transitions with a non-empty
                // NamedTransition also add an entry to UsedTransitionList, and that entry is taken
                // from Expression.
                if (el is SFCTransition)
                {
                    if (NewTransitionList.Length != 0)
                        NewTransitionList += ",";
                    NewTransitionList += el.Name;
                    currentTransition = (SFCTransition)el;
                    tNamedTransition = currentTransition.NamedTransition;
                    if (tNamedTransition.Length != 0)
                    {
                        if (UsedTransitionList.Length != 0)
                            UsedTransitionList += ",";
                        UsedTransitionList += currentTransition.Expression;
                    }
                }
                // Action blocks with an empty ActionName are skipped entirely. The rest are split
                // by BoolAction into the boolean list and the general list.
                if (el is SFCActionBlock)
                {
                    currentActionBlock = (SFCActionBlock)el;
                    tActionName = currentActionBlock.ActionName;
                    if (tActionName.Length != 0)
                    {
                        if (currentActionBlock.BoolAction)
                        {
                            if (UsedBooleanActions.Length != 0)
                                UsedBooleanActions += ",";
                            UsedBooleanActions += tActionName;
                        }
                        else
                        {
                            if (UsedActionList.Length != 0)
                                UsedActionList += ",";
                            UsedActionList += tActionName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises updateSFCSymbolsHandler only when at least one of the seven lists differs from its Old
        /// copy. The Old copies are updated only after the handler returns without throwing, so a
        /// rejected set is offered again on the next call.
        /// </summary>
        void Fire_SymbolsChanged()
        {
            // The lists are compared as string values, so rebuilding identical text after an
            // unrelated edit does not raise the event.
            bool fireIt = true;

            if ((NewStepList == OldStepList) && (NewTransitionList == OldTransitionList) && (UsedTransitionList == OldUsedTransitionList) && (UsedActionList == OldUsedActionList) && (UsedBooleanActions == OldUsedBooleanActions) && (NewSubchartList == OldSubchartList) && (UsedSubchartList == OldUsedSubchartList))
            {
                fireIt = false;
            }

            if (fireIt)
            {
                if (updateSFCSymbolsHandler != null)
                {
                    // Reset is called on this object just before the host callback.
                    SFCEditorOperationEvent.Reset();
                    // Visibility of the two in-place editors is captured before the call, so that
                    // afterwards focus can go back to whichever editor was open.
                    bool textBoxVisible, comboBoxVisible;
                    textBoxVisible = textBox1.Visible;
                    comboBoxVisible = comboBox1.Visible;
                    
                    try
                    {
                        // Old copies are assigned only after the handler returns. If it throws,
                        // they stay stale and the same lists are offered again next time.
                        updateSFCSymbolsHandler(NewStepList, NewTransitionList, NewSubchartList, UsedActionList, UsedTransitionList, UsedSubchartList, UsedBooleanActions);
                        OldStepList = NewStepList;
                        OldTransitionList = NewTransitionList;
                        OldSubchartList = NewSubchartList;
                        OldUsedTransitionList = UsedTransitionList;
                        OldUsedActionList = UsedActionList;
                        OldUsedBooleanActions = UsedBooleanActions;
                        OldUsedSubchartList = UsedSubchartList;
                        if (textBoxVisible) textBox1.Focus();
                        else if (comboBoxVisible) comboBox1.Focus();
                        else this.Focus();  //needed to get keywords back in case dialog box has disappeared
                    }
                    catch (Exception)
                    {
                        //if an exception is raised this indicates that there were KW errors - do not display the new symbols
                    }
                }

                //needed to refresh the current element kws
                this.OnSelElement(currentElement, true);
            }
        }

        /// <summary>
        /// Generates the structured text and raises updateSTHandler only if it differs from the last
        /// text the host accepted. Nothing is generated while callbacks are disabled or no handler
        /// is attached.
        /// </summary>
        void Fire_STChanged()
        {
            //Determine if events have been enabled for performance reasons
            if (this.EnableSTCallbackUpdates)
            {
                if (updateSTHandler != null)
                {
                    int numErrors = 0;
                    string validationText = "";
                    // numErrors and validationText are filled in by ToST and passed to the host
                    // together with the text.
                    string ST = ToST(ref numErrors, ref validationText);
                    // OldST only advances when the handler succeeds, so text that failed to
                    // deliver is sent again on the next call even if it has not changed.
                    if (OldST != ST)
                    {
                        try
                        {
                            updateSTHandler(ST, numErrors, validationText);
                            OldST = ST;
                        }
                        catch (Exception)
                        {
                            //Do nothing - an exception is raised when the external app is displaying a modal 
                            //msg box, e.g. when moving a keyword to a new decl section
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends NewXML to the host only when XML callbacks are enabled, a handler is attached and
        /// the text differs from the last XML the host accepted.
        /// </summary>
        void Fire_XMLChanged(string NewXML)
        {
            //Determine if events have been enabled for performance reasons
            if (this.EnableXmlCallbackUpdates)
            {
                if (updateXMLHandler != null)
                {
                    if (OldXML != NewXML)
                    {
                        try
                        {
                            updateXMLHandler(NewXML);
                            // Because OldXML is updated only after a successful call, a rejected
                            // document is offered again on the next change.
                            OldXML = NewXML;
                        }
                        catch (Exception)
                        {
                            //Do nothing - an exception is raised when the external app is displaying a modal 
                            //msg box, e.g. when moving a keyword to a new decl section
                        }
                    }
                }
            }
        }

        SFCElement GetLeftmostIntersectingElement(Rectangle rect, SFCElement elToIgnore)
        {
            //Determine the element whose left edge is closest to the right edge 
            //of rect and to the right of rect. Also check if a connector crosses
            //this area, and if so select the connector if the Input or Output
            //ends are further left.

            int minDist = 9999;
            // For example, with rect.Left 100 and two intersecting elements whose left edges are
            // at 130 and 110, the first loop keeps 110. An element starting at 100 is returned at
            // once, and elements starting left of 100 are never candidates. Offsets of 9999 or
            // more are never taken.
            SFCElement leftEl = null;
            foreach (SFCElement el in Elements)
            {
                if (el != elToIgnore && !(el is SFCActionBlock))
                {
                    if (el.Rect.IntersectsWith(rect))
                    {
                        if (el.Rect.Left >= rect.Left)
                        {
                            if ((el.Rect.Left - rect.Left) < minDist)
                            {
                                int minDistInt = (el.Rect.Left - rect.Left);
                                // A zero offset cannot be beaten, so the search stops early.
                                if (minDistInt == 0)
                                {
                                    return el;
                                }
                                minDist = minDistInt;
                                leftEl = el;
                            }
                        }
                    }
                }
            }
            // Wires are only consulted when no element qualified in the first pass.
            if (leftEl != null)
                return leftEl;                

            // The first intersecting wire in Connectors order wins. Only its Input element is
            // checked against rect.Left and returned; its Output end is used only for the
            // elToIgnore test.
            foreach (Wire conn in Connectors)
            {
                if (conn.IntersectsWith(rect))
                {
                    SFCElement Input = conn.Input;
                    SFCElement Output = conn.Output;
                    if (Input != elToIgnore && Output != elToIgnore)
                    {
                        if (Input.Rect.Left >= rect.Left)
                            return Input;
                    }
                }
            }

            return null;
        }

        public void ClearAllElements()
        {
            // Wires are cleared together with elements so that none is left referring to a removed
            // element.
            Connectors.Clear();
            Elements.Clear();

            // The current element is cleared before UpdateAfterChange runs.
            SetCurrentElement(null, false);
            UpdateAfterChange();
        }


        void SelectInitialElement()
        {
            // Selects the element that comes first in list order; an empty chart leaves the
            // selection untouched.
            if (this.Elements.Count > 0)
                SetCurrentElement((SFCElement)this.Elements[0], true);
        }

        internal void SetWires()
        {
            // Every wire is initialised and given a path before any best-fit adjustment, so the
            // adjustments start from fresh paths.
            foreach (Wire wr in Connectors)
            {
                wr.Initialise(this);
                wr.SetPath();
            }

            Debug_HCount = 0;
            Debug_VCount = 0;

            //FIRST - resolve wires that go from top downwards
            foreach (Wire wr in Connectors)
            {
                // First pass: only wires whose Input element sits lower on screen (larger Y) than
                // its Output element are adjusted. The next loop adjusts every wire again, so
                // these wires get AdjustToBestFit twice.
                if (wr.Input != null)
                {
                    if (wr.Output != null)
                    {
                        if (wr.Input.Location.Y > wr.Output.Location.Y)
                        {
                            wr.AdjustToBestFit();
                        }
                    }
                }
            }

            foreach (Wire wr in Connectors)
            {
                wr.AdjustToBestFit();
            }
        }

        /// <summary>
        /// Re-paths only the wires touching el, plus the wires touching selected elements when
        /// allSelected is true.
        /// </summary>
        internal void SetWires(SFCElement el, bool allSelected)
        {
            foreach (Wire wr in Connectors)
            {
                // When allSelected is false, short-circuiting skips the Selected checks, so only
                // wires attached to el are re-pathed.
                if ((wr.Input == el) || (wr.Output == el) || (allSelected && (wr.Input.Selected || wr.Output.Selected)))
                    wr.SetPath();
            }
        }

        internal void SetConnectors()
        {
            ArrayList inputs;
            ArrayList outputs;

            // Cost is elements times wires, because every wire is scanned once for every element.
            foreach (SFCElement el in Elements)
            {
                inputs = new ArrayList();
                outputs = new ArrayList();

                foreach (Wire wr in Connectors)
                {
                    // A wire whose Output is el adds its Input as an upstream neighbour; a wire
                    // whose Input is el adds its Output as a downstream one. Because of the
                    // else-if, a wire that starts and ends at the same element counts only as an
                    // input.
                    if (wr.Output == el)
                        inputs.Add(wr.Input);
                    else if (wr.Input == el)
                        outputs.Add(wr.Output);
                }
                el.SetConnectors(inputs, outputs);
            }

            //Ensure FirstInput connectors of simultaneous divergences/convers.
            // are always on the RHS
            foreach (SFCElement el in Elements)
            {
                // This runs in a second loop so that every element already has its neighbours set
                // before any divergence reorders its outputs.
                if ((el is SFCDivergence) && (el.NumOutputs > 0))
                {
                    ((SFCDivergence)el).UpdateAfterPrecedenceChange();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // With scaling on, the whole Graphics is scaled first, so everything drawn afterwards
            // uses unscaled chart coordinates.
            if (scaling)
            {
                System.Drawing.Drawing2D.Matrix mat1 = new Matrix();
                mat1.Scale(scaleFactor, scaleFactor);
                e.Graphics.Transform = mat1;
            }

            Graphics g = e.Graphics;

            // AutoScrollPosition is in device pixels and is negative when the view is scrolled. It
            // is unscaled before the translation because the translation is applied on top of the
            // scale transform.
            g.TranslateTransform(UnScaleValue(this.AutoScrollPosition.X), UnScaleValue(this.AutoScrollPosition.Y));
            Rectangle clientBounds = this.ClientRectangle;
            // Converts the visible client area into chart coordinates, so that the background fill
            // and the grid cover exactly what is on screen.
            clientBounds.Offset(-(this.AutoScrollPosition.X), -(this.AutoScrollPosition.Y));
            clientBounds = UnScaleValue(clientBounds);
            // Width and height are each widened by 4 units before use.
            clientBounds.Width += 4;
            clientBounds.Height += 4;

            //Clear background
            SolidBrush background = new SolidBrush(this.BackColor);
            e.Graphics.FillRectangle(background, clientBounds);
            background.Dispose();

            //Draw grid lines (to scale of course)
            if (showGrid)
            {
                Pen gridLines = new Pen(gridLineColour, 1);
                // Above a scale value of 50 the grid is drawn dotted instead of solid.
                if (scaleValue > 50)
                {
                    gridLines.DashStyle = DashStyle.Dot;
                }
                // Grid lines run from one cell before the visible left edge to one cell after the
                // right edge. For example, with gridSize 10 and bounds 25 to 95, x runs from 1 to
                // 10, giving lines at 10 through 100. The variable maxY holds the horizontal limit
                // here and is reused for the vertical limit below.
                long maxY = clientBounds.Right / gridSize + 1;
                long pos = 0;
                for (long x = clientBounds.Left / gridSize - 1; x <= maxY; x++)
                {
                    pos = x * gridSize;
                    e.Graphics.DrawLine(gridLines, pos, clientBounds.Top, pos, clientBounds.Bottom);
                }

                maxY = clientBounds.Bottom / gridSize + 1;
                for (long y = clientBounds.Top / gridSize - 1; y <= maxY; y++)
                {
                    pos = y * gridSize;
                    e.Graphics.DrawLine(gridLines, clientBounds.Left, pos, clientBounds.Right, pos);
                }
                gridLines.Dispose();
            }


            //Draw each item type
            //Draw elements first
            foreach (SFCElement el in this.Elements)
            {
                // Elements are painted in list order, so later elements cover earlier ones;
                // HitTest scans backwards to match this.
                el.Paint(e.Graphics);
            }
            //Draw connectors next 
            foreach (Wire conn in this.Connectors)
            {
                conn.Paint(e.Graphics);
            }

            //Draw selection rects last (so that they don't get overdrawn)
            foreach (SFCElement el in this.Elements)
            {
                if (el.Selected)
                {
                    el.DrawSelectionRect(e.Graphics);
                }
            }

            // Clearing the flag once a repaint happens lets OnMouseMove draw the rubber-band
            // rectangle again after a scroll.
            if (awaitingRRRefresh)      //fixes a problem with trailing rubber bands
                awaitingRRRefresh = false;
        }
        /// <summary>
        /// Base is not called, so no separate background erase happens; OnPaint fills the
        /// background itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //This fixes problem with trailing rubber bands
            if (awaitingRRRefresh)
                awaitingRRRefresh = false;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // Only data in POUFormat is accepted, and only as a Move. Any other drag leaves Effect
            // as the framework set it.
            if (e.Data.GetDataPresent(POUFormat))
            {
                if ((e.AllowedEffect & DragDropEffects.Move) != 0)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }


        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(POUFormat))
            {
                MemoryStream stream = (MemoryStream)drgevent.Data.GetData(POUFormat);
                StreamReader reader = new StreamReader(stream);
                reader.ReadToEnd();
            }
            // Base is called whether or not the format matched, so DragDrop subscribers are still
            // notified.
            base.OnDragDrop(drgevent);
        }


        #region mouse-event-handling

        internal void MoveElements(int xOffset, int yOffset)
        {
            // Clamping only matters for negative offsets. It stops the selection's left-most X and
            // top-most Y from going below zero.
            if ((xOffset < 0) || (yOffset < 0))
            {
                // Starts above any real coordinate so the first selected element sets both
                // minimums. The minimum X and minimum Y may come from different elements. With
                // nothing selected, no clamping happens and nothing moves.
                Point selectedLocation = new Point(999999, 999999);
                foreach (SFCElement el in Elements)
                {
                    if (el.Selected)
                    {
                        if (el.Location.X < selectedLocation.X)
                            selectedLocation.X = el.Location.X;
                        if (el.Location.Y < selectedLocation.Y)
                            selectedLocation.Y = el.Location.Y;
                    }
                }

                // For example, if the left-most selected X is 5 and xOffset is -8, xOffset becomes
                // -5 and the selection stops at X = 0.
                if (selectedLocation.X + xOffset < 0)
                    xOffset = -selectedLocation.X;
                if (selectedLocation.Y + yOffset < 0)
                    yOffset = -selectedLocation.Y;
            }

            foreach (SFCElement el in this.Elements)
            {
                if (el.Selected)
                {
                    el.Move(xOffset, yOffset);
                }
            }
        }

        internal void MoveRightOf(Rectangle rect, SFCElement elToIgnore)
        {
            // Makes room to the right of rect by shifting the element nearest to its right, and
            // everything else at or right of rect.Left, until that element's left edge meets
            // rect.Right.
            SFCElement el = GetLeftmostIntersectingElement(rect, elToIgnore);
            if (el != null)
            {
                // For example, with rect spanning 100 to 160 and the nearest element starting at
                // 130, the offset is 30. Every non-action-block element starting at 100 or more,
                // apart from elToIgnore, moves right by 30. A zero or negative offset means there
                // is already room.
                int xOffset = rect.Right - el.Rect.Left;
                if (xOffset > 0)
                {
                    foreach (SFCElement elem in Elements)
                    {
                        if (((elem != elToIgnore)) && !(elem is SFCActionBlock))
                        {
                            // Action blocks are not moved here, and elements left of rect.Left
                            // keep their position.
                            if (elem.Rect.Left >= rect.Left)
                            {
                                elem.Move(xOffset, 0);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Context-menu-handling

        internal void TidyElementPositions()
        { 
            //Automatically tidy all elements or only descendant elements if an element selected
            if (currentElement != null)
                TidyDescendantElementPositions();
            else
                TidyAllElementPositions(false);
        }

        public void TidyDescendantElementPositions()
        {
            // The wait cursor is shown during layout, and the saved cursor is put back afterwards.
            Cursor savedCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            if (currentElement != null)
            {
                // Layout starts from the current element, passing itself as the start element and
                // false as the last argument. UpdateAfterChange runs only when an element was
                // current.
                currentElement.TidyPosition(currentElement, null, 0, false);
                UpdateAfterChange();
            }

            this.Cursor = savedCursor;
        }

        public void TidySelectedElementPositions()
        {
            Cursor savedCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            //Only if at least one element selected 
            if (GetNumberSelected() > 0)
            {
                // Walks every element in Down order and tidies each selected element that is not
                // an action block, passing true as the last argument.
                SFCElement el = GetFirstElement(FindDirection.Down);
                if (el != null)
                {
                    // The first element is handled before the loop because GetNextElement advances
                    // before returning, so the loop body never sees it.
                    if ((el.Selected) && !(el is SFCActionBlock))
                        el.TidyPosition(el, null, 0, true);
                    while (GetNextElement(ref el, FindDirection.Down))
                    {
                        if ((el.Selected) && !(el is SFCActionBlock))
                            el.TidyPosition(el, null, 0, true);
                    }
                    UpdateAfterChange();
                }
            }
            this.Cursor = savedCursor;
        }


        internal SFCStep GetInitialOrEntryStep()
        {
            SFCStep initOrEntryStep = null;
            // Returns the first step in list order whose type is Initial or Entry, or null if
            // there is none.
            foreach (SFCElement el in Elements)
            {
                if (el is SFCStep)
                {
                    if ((((SFCStep)el).StepType == SFCStepType.Initial) || (((SFCStep)el).StepType == SFCStepType.Entry))
                    {
                        initOrEntryStep = (SFCStep)el;
                        break;
                    }
                }
            }

            return initOrEntryStep;
        }

        public void TidyAllElementPositions(bool startWithInitOrEntryStep)
        {
            Cursor savedCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            SFCElement el;
            // Optionally lays out from the initial or entry step first. The 9999 mark stops the
            // walk below from tidying it a second time.
            if (startWithInitOrEntryStep)
            {
                el = GetInitialOrEntryStep();
                if (el != null)
                {
                    el.TidyPosition(el, null, 0, false);
                    el.AlreadyProcessedCount = 9999;
                }
            }

            el = GetFirstElement(FindDirection.Down);

            if (el != null)
            {
                // Action blocks are never used as a layout start.
                if (!(el is SFCActionBlock))
                {
                    el.TidyPosition(el, null, 0, false);
                    el.AlreadyProcessedCount = 9999;
                }

                //Go through each path - the method sets a flag to indicate whether 
                // or not it has already been tidied
                int loopCount = 0;
                while (GetNextElement(ref el, FindDirection.Down))
                {
                    // Only elements whose AlreadyProcessedCount is still zero start a new layout
                    // pass.
                    if (el.AlreadyProcessedCount == 0)
                    {
                        if (!(el is SFCActionBlock))
                        {
                            // When an element follows a convergence, the convergence is tidied
                            // instead, so the branches feeding it are laid out before their join.
                            // The element itself is then marked as processed.
                            if (el.FirstInput is SFCConvergence)
                            {
                                //Tidy the elements b4 conver
                                el.FirstInput.TidyPosition(el.FirstInput, null, 0, false);
                            }
                            else
                            {
                                el.TidyPosition(el, null, 0, false);
                            }
                            el.AlreadyProcessedCount = 9999;
                        }
                    }
                    loopCount++;
                    // Caps the walk at one step per element, so it always ends even if
                    // GetNextElement keeps returning elements.
                    if (loopCount >= this.Elements.Count)
                        break;  //Otherwise we can get stuck in an endless loop
                }
                UpdateAfterChange();
            }


            this.Cursor = savedCursor;
        }

        #endregion
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Converts the click into chart coordinates. For example, when scrolled 200 pixels
            // right, AutoScrollPosition.X is -200, so a click at X 50 becomes 250 before
            // unscaling.
            MousePoint = UnScaleValue(e.X - this.AutoScrollPosition.X, e.Y - this.AutoScrollPosition.Y);

            if (ReadOnly)     //Ignore mouse drags in onLine mode - just select the element hit
            {
                // In read-only mode a click only changes the current element; no drag, resize or
                // connector state is started, and base.OnMouseDown is not called.
                SFCElement hitEl = HitTest(MousePoint, null, false);
                SetCurrentElement(hitEl, true);

                Invalidate();
            }

            else
            {

                //Fix a problem with the lost focus event not being trapped (is trapped for
                //combo-boxes but NOT (I think) for text-edit)
                //This check should be carried out before we start checking major parts of the 
                //control since we close the inplaceedit box in updateafterinplaceedit.
                //We can check to see if clicking on the editing element and ignore if
                //that is the case. This way, using the usual mouse down (to start moving/selecting an
                //element in the editbox) won't close it!
                if (inPlaceEditSubEl != SFCSubElement.None)
                {
                    // If committing the in-place edit keeps the editor open or shows a message box
                    // (msgBoxCount grows), the click is consumed so that it does not also select
                    // or move anything.
                    int orgMsgBoxCount = msgBoxCount;
                    UpdateAfterInPlaceEdit();
                    if ((inPlaceEditSubEl != SFCSubElement.None) || (msgBoxCount > orgMsgBoxCount))        //Check still in edit
                        return;             //Return if clicked somewhere else (but reset in-place edit status)
                }

                if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
                {
                    if (connectorDrawingStatus == ConnectorDrawingStatus.NotDrawing)
                    {
                        if (currentElement != null)
                        {
                            // A resize handle on the current element takes priority over
                            // hit-testing, so grabbing a frame edge resizes rather than
                            // reselecting.
                            resizingDirection = currentElement.GetResizeDirection(MousePoint);
                            if (resizingDirection != ResizingDirection.None)
                            {
                                resizing = true;
                                currentElement.StartDragging(resizingDirection, MousePoint);
                            }
                        }
                        if (!resizing)
                        {
                            SFCElement tmpEl = HitTest(MousePoint, null, false);
                            // These are equality checks, so holding Ctrl and Shift together counts
                            // as neither and behaves like a plain click.
                            bool ctrlHeld = (ModifierKeys == Keys.Control);
                            bool shiftHeld = (ModifierKeys == Keys.Shift);
                            if (e.Button == MouseButtons.Left)
                            {
                                // A click on empty space starts a rubber-band selection. Without
                                // Ctrl or Shift, the existing selection is cleared first.
                                if (tmpEl == null)
                                {
                                    if ((!ctrlHeld) && (!shiftHeld))
                                    {
                                        ClearSelections(true);
                                        currentElement = null;
                                    }
                                    SelectStartPt = MousePoint;
                                    selecting = true;
                                }
                                else
                                {
                                    // The host is told which symbol was clicked before the local
                                    // selection changes.
                                    if (selElementHandler != null)
                                        selElementHandler("", "SYMBOL", tmpEl.Name);

                                    // A drag starts unless the click lands on the current element
                                    // and that element handles the press itself by returning true.
                                    if ((tmpEl != currentElement) || !tmpEl.OnMouseDown(e, MousePoint))
                                        dragging = true;

                                    // A plain click on an unselected element makes it the only
                                    // selection. A click on an already selected element keeps the
                                    // group, so the whole group can be dragged.
                                    if (!tmpEl.Selected && (!ctrlHeld) && (!shiftHeld))
                                    {
                                        ClearSelections(true);
                                        SetCurrentElement(tmpEl, false);
                                    }
                                    else
                                    {
                                        // The third argument is true when Ctrl or Shift is held;
                                        // it equals ctrlHeld || shiftHeld.
                                        SetCurrentElement(tmpEl, false, ctrlHeld ? true : shiftHeld);
                                    }
                                    prevMousePt = MousePoint;
                                }
                            }
                            else
                            {
                                //select the element the user right-clicks on
                                if (tmpEl != null)
                                {
                                    // Right-clicking an element that is already selected keeps the
                                    // rest of the selection, so the context menu can act on the
                                    // group.
                                    if ((!ctrlHeld) && (!shiftHeld) && (!tmpEl.Selected))
                                        ClearSelections(true);
                                    SetCurrentElement(tmpEl, false);
                                }
                                else
                                {
                                    //clear all other elements - make sure the user can edit only one at this point!
                                    SetCurrentElement(null, true);
                                }
                            }

                        }

                        Invalidate();
                    }
                }

                // Base runs for every button in editable mode, including when the in-place edit
                // did not consume the click.
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Read-only mode exits early, so MousePoint keeps the position from the last
            // mouse-down; OnMouseUp relies on that value.
            if (ReadOnly)     
                return;

            MousePoint = UnScaleValue(e.X - this.AutoScrollPosition.X, e.Y - this.AutoScrollPosition.Y);

            if (connectorDrawingStatus != ConnectorDrawingStatus.NotDrawing)
            {
                //Created connector - change cursor and highlight acceptable connections
                bool valid = false;
                endConnectorPt = MousePoint;
                SFCElement hitEl = HitTest(MousePoint, null, false);
                // Before the first end is chosen, any element that can connect in either direction
                // is a valid target. After that, CanConnect checks the pair for the current
                // direction.
                if (startConnector == null)
                {
                    if (hitEl != null)
                    {
                        if (hitEl.CanConnectFrom(null) || hitEl.CanConnectTo(null))
                        {
                            valid = true;
                        }
                    }
                }
                else
                {
                    valid = CanConnect(startConnector, hitEl, connectorDrawingStatus);
                }

                if (valid)
                {
                    // While choosing the first end, the upper half of an element means connecting
                    // from it and the lower half means connecting to it. For example, with Rect.Y
                    // 100 and height 40 the split is at Y 120, so Y 110 shows PanNorth if
                    // CanConnectFrom allows it.
                    if (connectorDrawingStatus == ConnectorDrawingStatus.ConnectingStart)
                    {
                        if (hitEl.CanConnectFrom(null) && (MousePoint.Y < (hitEl.Rect.Y + hitEl.Rect.Height / 2)))
                            this.Cursor = Cursors.PanNorth;
                        else if (hitEl.CanConnectTo(null) && (MousePoint.Y >= (hitEl.Rect.Y + hitEl.Rect.Height / 2)))
                            this.Cursor = Cursors.PanSouth;
                        else
                            this.Cursor = Cursors.No;
                    }
                    if (connectorDrawingStatus == ConnectorDrawingStatus.ConnectingFrom)
                        this.Cursor = Cursors.PanNorth;
                    if (connectorDrawingStatus == ConnectorDrawingStatus.ConnectingTo)
                        this.Cursor = Cursors.PanSouth;
                }
                else
                    this.Cursor = Cursors.No;

                if ((connectorDrawingStatus != ConnectorDrawingStatus.NotDrawing) && (startConnector != null))
                {
                    Point connPoint;
                    // The rubber-band line starts at the fixed end's output point when connecting
                    // from it, and at its input point otherwise.
                    if (connectorDrawingStatus == ConnectorDrawingStatus.ConnectingFrom)
                        connPoint = startConnector.ConnectionPt(ConnectionPtType.StretchyOutput, null);
                    else
                        connPoint = startConnector.ConnectionPt(ConnectionPtType.StretchyInput, null);

                    DrawRubberBandLine(connPoint, MousePoint);
                }
            }
            else if (selecting)
            {
                //Draw rubber band rect
                bool scrolled = ScrollOn(e);   // still in selection mode - keep scrolling
                // While the view scrolls, the band is erased and drawing pauses until the next
                // paint clears awaitingRRRefresh, so no band is drawn at stale screen coordinates.
                if (scrolled)
                {
                    EraseRubberBandRectangle();
                    awaitingRRRefresh = true;
                }

                else if (!awaitingRRRefresh)
                    DrawRubberBandRectangle(MousePoint, SelectStartPt);

            }
            else if (this.currentElement != null)
            {
                // Resizing affects only the current element, so only its own wires are re-pathed.
                if (resizing)
                {
                    currentElement.Resize(MousePoint);
                    SetWires(currentElement, false);
                    this.Invalidate();
                }
                else
                {
                    if (dragging)
                    {
                        // Movement is applied as a delta since the last event, so all selected
                        // elements move together, clamped by MoveElements.
                        if (MousePoint != prevMousePt)
                        {
                            MoveElements(MousePoint.X - prevMousePt.X, MousePoint.Y - prevMousePt.Y);
                            prevMousePt = MousePoint;
                            elementMoved = true;
                            // Re-paths wires attached to the current element or to any selected
                            // element, because the whole selection moved.
                            SetWires(currentElement, true);
                            ScrollOn(e);
                            this.Invalidate();
                        }
                    }
                    else if (!UpdateCursorForResizeFrame(MousePoint))
                    {
                        UpdateCursor(MousePoint);
                    }
                }
            }
            else
            {
                UpdateCursor(MousePoint);
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Scrolls one cell toward the side where the pointer has left the client area, and returns
        /// true only if it asked to scroll.
        /// </summary>
        bool ScrollOn(MouseEventArgs e)
        {
            bool scrolled = false;
            int toScrollHorizontal = 0, toScrollVertical = 0;
            // Inside the client area both amounts stay zero, so nothing scrolls.
            if (!this.ClientRectangle.Contains(e.X, e.Y))
            {
                if (e.X <= this.ClientRectangle.Left)
                    toScrollHorizontal = -cellSize.Width;
                else if (e.X >= this.ClientRectangle.Right)
                    toScrollHorizontal = cellSize.Width;

                if (e.Y <= this.ClientRectangle.Top)
                    toScrollVertical = -cellSize.Height;
                else if (e.Y >= this.ClientRectangle.Bottom)
                    toScrollVertical = cellSize.Height;
            }

            // Scrolling left or up is skipped when already at that edge (position 0). Right and
            // down are always requested, and the framework limits them to the scrollable range.
            if (toScrollHorizontal > 0 || toScrollVertical > 0 || (toScrollHorizontal < 0 && this.AutoScrollPosition.X != 0) || (toScrollVertical < 0 && this.AutoScrollPosition.Y != 0))
            {
                // The getter returns negative values while the setter takes positive ones, hence
                // the negation. For example, (-40, 0) with the pointer right of the view and
                // cellSize.Width 20 sets (60, 0).
                this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X + toScrollHorizontal, -this.AutoScrollPosition.Y + toScrollVertical);
                scrolled = true;
            }
            return scrolled;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (ReadOnly)     //Ignore mouse drags in onLine mode - just detect right mouse click to pop-up context menu
            {
                if (e.Button == MouseButtons.Right)
                {
                    // MousePoint here is the mouse-down position, because read-only OnMouseMove
                    // does not update it.
                    SFCElement hitEl = HitTest(MousePoint, null, false);
                    ElementHit = hitEl;
                    ContextMenu ctxtMenu = GetContextMenu();

                    // The menu is placed using raw client coordinates, not chart coordinates.
                    ctxtMenu.Show(this, new Point(e.X, e.Y));
                }
            }
            else if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
            {
                MousePoint = UnScaleValue(e.X - this.AutoScrollPosition.X, e.Y - this.AutoScrollPosition.Y);
                if (connectorDrawingStatus != ConnectorDrawingStatus.NotDrawing)
                {
                    EraseRubberBandLine();
                    SFCElement el = HitTest(MousePoint, null, false);
                    // The first click fixes one end of the connector. The mode set here tells the
                    // second click which way the new wire runs.
                    if (startConnector == null)
                    {
                        if (el != null)
                        {
                            // The upper half of an element is used as the first end when it can
                            // connect from it. The lower half, or an element that cannot connect
                            // to anything, falls to the other branch. If neither direction is
                            // allowed, no end is chosen.
                            if (el.CanConnectFrom(null) && ((MousePoint.Y < (el.Rect.Y + el.Rect.Height / 2)) || !el.CanConnectTo(null)))
                            {
                                connectorDrawingStatus = ConnectorDrawingStatus.ConnectingTo;
                                startConnector = el;
                            }
                            else if (el.CanConnectTo(null))
                            {
                                connectorDrawingStatus = ConnectorDrawingStatus.ConnectingFrom;
                                startConnector = el;
                            }
                        }
                    }
                    else
                    {
                        // The second click either creates the wire or, if the pair is invalid,
                        // just cancels. Either way the drawing state is reset below.
                        if (CanConnect(startConnector, el, connectorDrawingStatus))
                        {
                            // CreateWire takes the upstream element first, so the argument order
                            // swaps with the drawing direction.
                            if (connectorDrawingStatus == ConnectorDrawingStatus.ConnectingFrom)
                                CreateWire(startConnector, el);
                            else
                                CreateWire(el, startConnector);

                            if (ShowAsJump && (el is SFCTransition))
                                el.ShowAsJump = true;

                            UpdateAfterChange();
                        }
                        startConnector = null;
                        ResetConnectorDrawingStatus();
                    }
                }

                else if (selecting)
                {
                    EraseRubberBandRectangle();
                    selecting = false;
                    if ((Keys.Control != ModifierKeys) && (Keys.Shift != ModifierKeys))
                        ClearSelections(true);

                    // Normalises the two corners so dragging in any direction gives a positive
                    // rectangle. For example, start (50,80) and end (20,30) give x 20, y 30, width
                    // 30, height 50.
                    int iMinX = Math.Min(this.SelectStartPt.X, MousePoint.X);
                    int iMinY = Math.Min(this.SelectStartPt.Y, MousePoint.Y);
                    int iMaxX = Math.Max(this.SelectStartPt.X, MousePoint.X);
                    int iMaxY = Math.Max(this.SelectStartPt.Y, MousePoint.Y);
                    Rectangle selectRect = new Rectangle(iMinX, iMinY, iMaxX - iMinX, iMaxY - iMinY);

                    bool selectOnIntersection = true;

                    // Intersection is enough for selection, so an element partly inside the band
                    // is included. The returned element becomes the current one without
                    // deselecting the others.
                    SFCElement hitEl = SelectlInRect(selectRect, selectOnIntersection);

                    SetCurrentElement(hitEl, false);

                }

                else
                {
                    // Only a drag that really moved something commits through UpdateAfterChange. A
                    // press and release in place falls through to the click handling.
                    if (dragging && elementMoved)
                    {
                        UpdateAfterChange();
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        //clear the selection if nothing being moved and not pressing ctrl or shift
                        if ((Keys.Control != ModifierKeys) && (Keys.Shift != ModifierKeys))
                        {
                            // A plain left click with no movement calls ClearSelections with false
                            // and repaints; Ctrl or Shift keeps the selection.
                            ClearSelections(false);
                            Invalidate();
                        }
                    }
                    else
                    {
                        //Pop-up context menu
                        ContextMenu ctxtMenu = GetContextMenu();

                        ctxtMenu.Show(this, new Point(e.X, e.Y));
                    }
                    // A resize is finished on the element and committed here, whichever branch ran
                    // above.
                    if (resizing)
                    {
                        if (currentElement != null)
                        {
                            currentElement.FinishedResize();
                        }
                        UpdateAfterChange();
                    }
                    // All drag and resize state is reset on every button release outside connector
                    // and rubber-band modes.
                    dragging = false;
                    resizing = false;
                    elementMoved = false;
                    this.Cursor = Cursors.Arrow;
                }
            }

            base.OnMouseUp(e);
        }

        #region mouse hit-testing

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // MousePoint is the position recorded by the preceding mouse events, so the
            // double-click goes to the point that was clicked.
            if (!ReadOnly && currentElement != null)
            {
                currentElement.OnDoubleClick(MousePoint);
            }
        }

        internal SFCElement HitTest(Point pt, SFCElement elToIgnore, bool useDiagramSpacingRect)
        {
            // Scans from the end of the list so that the element painted last, which is on top,
            // wins where elements overlap.
            for (int i = this.Elements.Count - 1; i >= 0; i--)
            {
                SFCElement el = (SFCElement)this.Elements[i];
                if (el != elToIgnore && el.HitTest(pt, useDiagramSpacingRect))
                {
                    return el;
                }
            }
            return null;
        }

        bool UpdateCursorForResizeFrame(Point pt)
        {
            // The resize tracker is moved over the current element so its handle test matches that
            // element's frame.
            tracker.Size = currentElement.Size;
            tracker.Location = currentElement.Location;
            this.Cursor = tracker.GetCursor(tracker.GetResizeDirection(pt));
            // Returns true when the pointer is over a resize handle, that is, when the tracker
            // chose a cursor other than Arrow.
            return (this.Cursor != Cursors.Arrow);
        }

        void UpdateCursor(Point pt)
        {
            // Empty space shows the arrow; otherwise the element under the pointer chooses its own
            // cursor.
            SFCElement elHit = HitTest(pt, null, false);
            if (elHit == null)
                this.Cursor = Cursors.Arrow;
            else
                this.Cursor = elHit.GetCursor(pt);
        }
        #endregion

        #region key-handling

        void OnToolBarClicked(Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            ToolBarButton clickedButton = e.Button;
            // Each toolbar button's Tag carries the matching menu item, so a toolbar click runs
            // the same handler as that menu entry.
            MenuItem selMenuItem = (MenuItem)clickedButton.Tag;
            if (selMenuItem != null)
                selMenuItem.PerformClick();

        }

        private void SFCEditorControl_KeyUp(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Moves the selection to the element below, but only if one exists and is visible. The
        /// four arrow movers work the same way, each using a different neighbour property.
        /// </summary>
        void MoveCursorDown(bool deselectOthers)
        {
            if (currentElement != null)
            {
                SFCElement el = currentElement.ElementBelow;
                if (el != null)
                {
                    if (el.Visible)
                    {
                        SetCurrentElement(el, deselectOthers);
                        this.Invalidate();
                    }
                }
            }
        }
        void MoveCursorRight(bool deselectOthers)
        {
            if (currentElement != null)
            {
                SFCElement el = currentElement.ElementToRight;
                if (el != null)
                {
                    if (el.Visible)
                    {
                        SetCurrentElement(el, deselectOthers);
                        this.Invalidate();
                    }
                }
            }
        }
        void MoveCursorUp(bool deselectOthers)
        {
            if (currentElement != null)
            {
                SFCElement el = currentElement.ElementAbove;
                if (el != null)
                {
                    if (el.Visible)
                    {
                        SetCurrentElement(el, deselectOthers);
                        this.Invalidate();
                    }
                }
            }
        }
        void MoveCursorLeft(bool deselectOthers)
        {
            if (currentElement != null)
            {
                SFCElement el = currentElement.ElementToLeft;
                if (el != null)
                {
                    if (el.Visible)
                    {
                        SetCurrentElement(el, deselectOthers);
                        this.Invalidate();
                    }
                }
            }
        }

        void TabAroundElements()
        {
            SFCElement el = this.CurrentElement;
            // Steps to the next element in Down order. When that yields null, selection wraps
            // around to the first element, so tabbing cycles.
            GetNextElement(ref el, FindDirection.Down);
            if (el != null)
                SetCurrentElement(el, true);
            else
                SetCurrentElement(GetFirstElement(FindDirection.Down), true);

            Invalidate();
        }
        void ReverseTabAroundElements()
        {
            SFCElement el = this.CurrentElement;
            GetNextElement(ref el, FindDirection.Up);
            if (el != null)
                SetCurrentElement(el, true);
            else
                SetCurrentElement(GetFirstElement(FindDirection.Up), true);

            Invalidate();
        }
        #endregion

        #region element-deleting

        internal void DeleteConnectionTo(ArrayList connectors, SFCElement el)
        {
            if (el == null)
                return;
            // Removes wires that lead into el. The loop runs backwards so that removing an entry
            // does not skip the next one.
            for (int i = connectors.Count - 1; i >= 0; i--)
            {
                Wire wr = (Wire)connectors[i];
                if (wr.Output == el)
                {
                    connectors.Remove(wr);
                }
            }
        }

        /// <summary>
        /// Works on the current element; with nothing current, only UpdateAfterChange runs.
        /// </summary>
        public void DeleteConnectionTo()
        {
            DeleteConnectionTo(Connectors, currentElement);
            UpdateAfterChange();
        }

        /// <summary>
        /// Removes wires that leave el, also iterating backwards so removals are safe.
        /// </summary>
        internal void DeleteConnectionFrom(ArrayList connectors, SFCElement el)
        {
            if (el == null)
                return;
            for (int i = connectors.Count - 1; i >= 0; i--)
            {
                Wire wr = (Wire)connectors[i];
                if (wr.Input == el)
                {
                    connectors.Remove(wr);
                }
            }
        }

        public void DeleteConnectionFrom()
        {
            DeleteConnectionFrom(Connectors, currentElement);
            UpdateAfterChange();
        }

        /// <summary>
        /// Deletes every element (All) or only selected ones (Selected), together with their wires
        /// and their links to parent steps.
        /// </summary>
        internal void DeleteElements(ArrayList elements, ArrayList connectors, SelectionType selectionType)
        {
            //We do nothing if there are no elements to delete ...
            if (selectionType != SelectionType.None)
            {
                //An extra check is made to ensure that ALL action blocks are deleted if the parent
                //step is being deleted (to prevent a spurious 'parent not found' error)
                if (selectionType == SelectionType.Selected)
                {
                    SFCStep elStep;
                    // Marking every action block of a selected step ensures that the loop below
                    // removes those blocks too, wherever they appear in the list.
                    foreach (SFCElement el in Elements)
                    {
                        if ((el is SFCStep) && el.Selected)
                        {
                            elStep = (SFCStep)el;
                            foreach (SFCActionBlock act in elStep.actionBlocks)
                                act.Selected = true;
                        }
                    }
                }

                //Go backwards in one loop and remove as we go
                for (int i = elements.Count - 1; i >= 0; i--)
                {
                    // The loop walks from the end so that removing the current entry does not
                    // shift the entries still to be visited.
                    SFCElement el = (SFCElement)Elements[i];
                    if (selectionType == SelectionType.All ||
                        (selectionType == SelectionType.Selected && el.Selected))
                    {
                        // Action blocks are removed from their parent step and the list, but their
                        // wires are not touched here.
                        if (el is SFCActionBlock)
                        {
                            SFCActionBlock actionBlock = (SFCActionBlock)el;

                            if (actionBlock.ParentStep != null)
                            {
                                // When this is the step's only action block, the step stops
                                // showing actions before the block is removed.
                                if (actionBlock.ParentStep.actionBlocks.Count == 1)
                                    actionBlock.ParentStep.ShowActions = false;

                                actionBlock.ParentStep.RemoveActionBlock(actionBlock);
                            }

                            elements.Remove(el);
                        }
                        else
                        {
                            // A deleted step first drops its own action blocks, and then it is
                            // removed along with every wire into and out of it.
                            if (el is SFCStep)
                            {
                                SFCStep step = (SFCStep)el;
                                step.RemoveActionBlocks();
                            }

                            elements.Remove(el);
                            DeleteConnectionFrom(connectors, el);
                            DeleteConnectionTo(connectors, el);
                        }
                    }
                }
            }
        }

        #endregion

    }
}
