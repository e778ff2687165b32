/*
 * Models one step of a sequential function chart diagram: it draws the step box with a decoration
 * for each step type, keeps an ordered list of action blocks laid out to its right, decides which
 * neighbouring elements may connect, handles in-place editing of its names, shows a running timer
 * while monitoring, and writes itself out as structured text. The action block widths come from
 * four stored widths (qualifier type, qualifier time, name, and indicator when shown). Their sum
 * is ActionBlockWidth, which RepositionActions applies to every block after moves, resizes,
 * snapping and height tidying. Each persisted property has an attribute form and a "__" element
 * form whose getter always returns its DefaultValue, so XmlSerializer omits the element form on
 * output but its setter still takes the value on input. Width getters return 0 while serializing
 * out when the value equals the document default, and ProcessAfterSerializeIn turns those zeros
 * back into the defaults.
 */
namespace SFCEditor
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Xml;
  using System.Xml.Serialization;
  using System.Collections;
  
  [Serializable]
    public class SFCStep : SFCElement
    {
        /// <summary>
        /// Stored indicator width; the IndicatorWidth getter only reports it while the indicator is
        /// displayed and reports 60 otherwise.
        /// </summary>
        private int indicatorWidth = 60;
        private bool displayIndicator = false;
        /// <summary>
        /// When true, the action blocks are drawn beside the step and count towards its spacing
        /// rectangles; when false the step shows a tally or a spin button instead.
        /// </summary>
        private bool showActions = false;
        private bool millisecondTimer = false;

        /// <summary>
        /// Ordered action blocks. Index 0 is the first block: AddActionBlock copies its width,
        /// AdjustNameWidth and RescaleActions read it, and ElementToRight returns it.
        /// </summary>
        internal ArrayList actionBlocks = new ArrayList();
        /// <summary>
        /// Timer text area in unscaled diagram units, set by DisplayTime during a monitored paint
        /// and read by InvalidateTimer; it stays empty until the first such paint.
        /// </summary>
        private Rectangle timervalueRect;

        /// <summary>
        /// Text sizes and positions cached by the GetTextSize calls in Paint; PtOverName and
        /// PtOverSubchartName hit-test against these, so hit tests follow the last painted layout.
        /// </summary>
        private Size stringSize = new Size();
        private Size subchartStringSize = new Size();
        private Point stringLocation = new Point();
        private Point subchartStringLocation = new Point();

        /// <summary>
        /// Timer value in milliseconds, shown as ms or whole seconds by DisplayTime.
        /// </summary>
        private int timervalue = 0;
        private string subchartname = "";

        /// <summary>
        /// While monitoring, a true value makes Paint draw a small marker just left of the step.
        /// </summary>
        internal bool forced = false;

        private SFCStepType steptype = SFCStepType.Normal;

        /// <summary>
        /// New steps start with the shared prefix as their name.
        /// </summary>
        public SFCStep()
        {
            this.Name = prefixName;
        }
        internal override string GetPrefixName()
        {
            return prefixName;
        }

        /// <summary>
        /// The type is set before sizing because InitializeSize reads StepType to choose the
        /// height.
        /// </summary>
        public void SetTypeAndResize(SFCStepType sfcStepType)
        {
            this.StepType = sfcStepType;
            this.InitializeSize();
        }

        /// <summary>
        /// Subchart steps get the taller subchart height; all other types get the normal element
        /// height.
        /// </summary>
        internal override void InitializeSize()
        {
            if (StepType == SFCStepType.Subchart)
            {
                base.Size = new Size(Editor.ElementWidth, Editor.SubchartStepHeight);
            }
            else
            {
                base.Size = new Size(Editor.ElementWidth, Editor.ElementHeight);
            }

            // The qualifier widths are reset before ActionBlockWidth is assigned because its
            // setter works out the name width from the current total. For example, with
            // Editor.ABWidth 120, qualifiers 18 and 24, name width 0 and no indicator, the current
            // total is 42, so the name width becomes 78.
            QualifierTypeWidth = Editor.ABQualifierTypeWidth;
            QualifierTimeWidth = Editor.ABQualifierTimeWidth;
            ActionBlockWidth = Editor.ABWidth;
        }

        /// <summary>
        /// Builds one rectangle around the stacked blocks: the first block's rectangle, plus the
        /// height of every other block, widened to the widest. It assumes the blocks sit directly
        /// under one another, as RepositionActions places them. With no blocks it returns an empty
        /// rectangle at the origin. For example, three 100x20 blocks starting at (200,40) give
        /// (200,40,100,60).
        /// </summary>
        internal Rectangle ActionBlockRect
        {
            get
            {
                Rectangle rect = new Rectangle(0, 0, 0, 0);

                if (actionBlocks.Count > 0)
                {
                    int index = 0;
                    SFCActionBlock ab = (SFCActionBlock)actionBlocks[index++];
                    rect = ab.Rect;

                    while (index < actionBlocks.Count)
                    {
                        ab = (SFCActionBlock)actionBlocks[index++];
                        rect.Height = rect.Height + ab.Rect.Height;
                        if (ab.Rect.Width > rect.Width)
                        {
                            rect.Width = ab.Rect.Width;
                        }
                    }
                }

                return rect;
            }
        }

        /// <summary>
        /// While serializing out, a value equal to the document default reads as 0, which matches
        /// DefaultValue(0), so the attribute is left out of the file.
        /// </summary>
        [DefaultValue(0), XmlAttribute("ABNW")]
        public int ABNameWidth
        {
            get {  if ((Editor != null) && (Editor.serializableData.SerializingOut) && (abNameWidth == Editor.serializableData.Defaults.ABNWidth)) return 0; else return abNameWidth;}
            set {abNameWidth = value;}
        }
        /// <summary>
        /// Always reads 66, its DefaultValue, so it is never written; its setter still loads the
        /// element form into the name width.
        /// </summary>
        [DefaultValue(66), XmlElement("ABNameWidth")]
        public int __ABNameWidth
        {
            get { return 66; }
            set { abNameWidth = value;}
        }
        int abNameWidth = 0;


        /// <summary>
        /// The setter copies visibility to every block but moves nothing; DisplayAction does the
        /// layout work.
        /// </summary>
        [DefaultValue(false), XmlAttribute("SA")]
        public bool ShowActions
        {
            get
            {
                return showActions;
            }
            set
            {
                showActions = value;
                foreach (SFCActionBlock ab in actionBlocks)
                {
                    ab.Visible = value;
                }
            }
        }
        [DefaultValue(false), XmlElement("ShowActions")]
        public bool __ShowActions
        {
            get { return false; }
            set { this.ShowActions = value; }
        }


        /// <summary>
        /// Selects millisecond rather than whole-second timer text in DisplayTime, and adds the
        /// TIME clause in ToST.
        /// </summary>
        [DefaultValue(false), XmlAttribute]
        public bool DisplayMSTime
        {
            get { return millisecondTimer; }
            set { this.millisecondTimer = value; }
        }
        [DefaultValue(false), XmlElement("DisplayMSTime")]
        public bool __DisplayMSTime
        {
            get { return false; }
            set { this.DisplayMSTime = value; }
        }


        /// <summary>
        /// The setter always stores the value, even while the indicator is hidden, but the getter
        /// ignores the stored value until the indicator is shown.
        /// </summary>
        [DefaultValue(60), XmlAttribute("ABIWidth")]
        public int IndicatorWidth
        {
            get
            {
                if (displayIndicator)
                {
                    return indicatorWidth;
                }
                else
                {
                    return 60;
                }
            }
            set
            {
                indicatorWidth = value;
            }
        }
        [DefaultValue(60), XmlElement("IndicatorWidth")]
        public int __IndicatorWidth
        {
            get { return 60; }
            set { this.IndicatorWidth = value; }
        }

        /// <summary>
        /// Block widths change only when the value actually flips. Assigning the current value
        /// again changes nothing.
        /// </summary>
        [DefaultValue(false), XmlAttribute("ShowInd")]
        public bool DisplayIndicatorOnDiagram
        {
            get
            {
                return displayIndicator;
            }
            set
            {
                bool oldValue = displayIndicator;
                displayIndicator = value;

                if (displayIndicator == true)
                {
                    // Turning the indicator on widens every block by the indicator width. The
                    // getter already returns the stored value at this point because
                    // displayIndicator was set first. AdjustNameWidth then takes the name width
                    // back out of the first block's new width. For example, 120-wide blocks with
                    // an indicator width of 60 become 180, and 180 - (42 + 60) leaves the name
                    // width at 78.
                    if (oldValue == false)
                    {
                        // indicator is being displayed following a time when it was not -
                        // need to increase the ABwidth to accomodate it
                        AddToABWidths(IndicatorWidth);
                        AdjustNameWidth ();
                    }
                }
                else
                {
                    // Turning it off subtracts the field rather than the property, because the
                    // getter already returns 60 once displayIndicator is false. The stored width
                    // is then reset to 60, so the next switch-on starts from 60.
                    if (oldValue == true)
                    {
                        // indicator is being swithced off following a time when it was on -
                        // revert the width of the actionblocks
                        AddToABWidths(-indicatorWidth);
                        IndicatorWidth = 60;

                    }
                }
            }
        }
        [DefaultValue(false), XmlElement("DisplayIndicatorOnDiagram")]
        public bool __DisplayIndicatorOnDiagram
        {
            get { return false; }
            set { this.DisplayIndicatorOnDiagram = value; }
        }


        /// <summary>
        /// Uses the same zero-when-default scheme as ABNameWidth, against the document's default
        /// type and time widths.
        /// </summary>
        [DefaultValue(0), XmlAttribute("TypeW")]
        public int QualifierTypeWidth
        {
            get {  if ((Editor != null) && (Editor.serializableData.SerializingOut) && (qualifierTypeWidth == Editor.serializableData.Defaults.ABTypeWidth)) return 0; else return qualifierTypeWidth;}
            set {qualifierTypeWidth = value;}
        }
        [DefaultValue(0), XmlAttribute("TimeW")]
        public int QualifierTimeWidth
        {
            get {  if ((Editor != null) && (Editor.serializableData.SerializingOut) && (qualifierTimeWidth == Editor.serializableData.Defaults.ABTimeWidth)) return 0; else return qualifierTimeWidth;}
            set {qualifierTimeWidth = value;}
        }
        /// <summary>
        /// These constant getters equal their DefaultValue, so only the attribute forms are ever
        /// written.
        /// </summary>
        [DefaultValue(18), XmlElement("QualifierTypeWidth")]
        public int __QualifierTypeWidth
        {
            get { return 18; }
            set {QualifierTypeWidth = value;}
        }
        [DefaultValue(24), XmlElement("QualifierTimeWidth")]
        public int __QualifierTimeWidth
        {
            get { return 24; }
            set {QualifierTimeWidth = value;}
        }
        int qualifierTypeWidth = 0;
        int qualifierTimeWidth = 0;

        /// <summary>
        /// Reads through the public getters, so it follows their serialization-time zero rule.
        /// </summary>
        internal int QualifierWidth
        {
            get
            {
                return QualifierTypeWidth + QualifierTimeWidth;
            }
        }
        /// <summary>
        /// The block width is the qualifier width plus the name width, plus the indicator width
        /// when the indicator is displayed.
        /// </summary>
        internal int ActionBlockWidth
        {
            get
            {
                int ab;
                ab = QualifierWidth + this.ABNameWidth;
                if (DisplayIndicatorOnDiagram)
                {
                    ab = ab + IndicatorWidth;
                }

                return ab;
            }
            // Only the name width absorbs the change. For example, going from a total of 120 to
            // 100 gives a diff of -20, so the name width goes from 78 to 58. The name width never
            // drops below 4, so the resulting total can be larger than requested.
            set
            {
                int diff = value - ActionBlockWidth;
                ABNameWidth = ABNameWidth + diff;
                if (ABNameWidth < 4)
                {
                    ABNameWidth = 4;
                }
            }
        }

        /// <summary>
        /// Written through UpdateTimer by monitoring so the timer area is repainted when it
        /// changes.
        /// </summary>
        internal int TimerValue
        {
            get
            {
                return timervalue;
            }
            set
            {
                timervalue = value;
            }
        }

        [DefaultValue(""), XmlAttribute("Sub")]
        public string SubchartName
        {
            get
            {
                return subchartname;
            }
            set
            {
                subchartname = value;
            }
        }
        /// <summary>
        /// Writes the field directly; its constant empty getter keeps the element form out of
        /// output.
        /// </summary>
        [DefaultValue(""), XmlElement("SubchartName")]
        public string __SubchartName
        {
            get { return ""; }
            set { subchartname = value; }
        }

        /// <summary>
        /// Sets the name width to whatever the first block's width leaves after the qualifiers and
        /// any displayed indicator. With no blocks it does nothing.
        /// </summary>
        private void AdjustNameWidth ()
        {
            if (actionBlocks.Count > 0)
            {
                SFCActionBlock ab = (SFCActionBlock)actionBlocks[0];
                int abWidth = this.QualifierWidth;
                if (DisplayIndicatorOnDiagram)
                {
                    abWidth = abWidth + IndicatorWidth;
                }

                ABNameWidth = ab.Size.Width - abWidth;
            }
        }

        /// <summary>
        /// The spacing rectangle is taken before and after adding the block. Only a gain in height
        /// pushes the chain below the first output down, by that height difference. While actions
        /// are hidden the spacing rectangle ignores blocks, so adding one moves nothing.
        /// </summary>
        public void AddActionBlock(SFCActionBlock ab)
        {
            Rectangle spacingRectBefore = GetDiagramSpacingRect();

            if (actionBlocks.Count > 0)
            {
                SFCActionBlock firstAB = (SFCActionBlock)actionBlocks[0];
                // The new block first takes the first block's width; RepositionActions then sets
                // every block to ActionBlockWidth.
                ab.Size = new Size(firstAB.Size.Width, ab.Size.Height);
            }
            ab.ParentStep = this;
            actionBlocks.Add(ab);
            this.RepositionActions();

            Rectangle spacingRectAfter = GetDiagramSpacingRect();
            Point vOffset = new Point (spacingRectAfter.Width - spacingRectBefore.Width, spacingRectAfter.Height - spacingRectBefore.Height);
            if ((vOffset.Y > 0) && (FirstOutput != null))
            {
                FirstOutput.MoveBelow(this, vOffset);
            }
        }

        /// <summary>
        /// The old ShowActions value and spacing rectangle are captured before the change because
        /// GetDiagramSpacingRect depends on ShowActions. Layout only changes when blocks go from
        /// hidden to shown and at least one exists. Hiding them moves nothing back.
        /// </summary>
        internal void DisplayAction(bool show)
        {
            bool currentValue = this.ShowActions; // save so we know if change is actually needed
            Rectangle spacingRectBefore = GetDiagramSpacingRect();
            this.ShowActions = show;
            if (show == true && currentValue == false && actionBlocks.Count > 0)
            {
                // only move stuff if we are becoming visible
                // determine size before increase
                Rectangle spacingRectAfter = GetDiagramSpacingRect();

                // The rectangle spans from the step's right edge to the blocks' right edge, plus
                // the horizontal gap, at the blocks' height. Elements to the right are moved clear
                // of it.
                Rectangle rectToRight = ActionBlockRect;
                rectToRight = new Rectangle(this.Rect.Right, this.Rect.Y, rectToRight.Right - this.Rect.Right, rectToRight.Height);
                rectToRight.Width = rectToRight.Width + Editor.HorizontalElementGap; // allow for space
                Editor.MoveRightOf(rectToRight, null);
                Point width;
                // A vertical push is only considered with more than one block, and then only if
                // the spacing rectangle grew taller.
                if (actionBlocks.Count > 1)
                {
                    width = new Point(0, spacingRectAfter.Height - spacingRectBefore.Height);
                    if ((width.Y > 0) && (FirstOutput != null))
                    {
                        width.X = 0;
                        Editor.ClearAlreadyProcessedFlags();
                        FirstOutput.MoveBelow(this, width);
                    }
                }
            }
        }

        /// <summary>
        /// The remaining blocks are restacked; elements below are not moved back up.
        /// </summary>
        public void RemoveActionBlock(SFCActionBlock ab)
        {
            actionBlocks.Remove(ab);
            this.RepositionActions();
        }

        public void RemoveActionBlocks()
        {
            // Walks backwards and removes each block by reference until the list is empty.
            for (int i = actionBlocks.Count - 1; i >=0; i--)
            {
                SFCActionBlock ab = (SFCActionBlock)actionBlocks[i];
                actionBlocks.Remove(ab);
            }
            this.RepositionActions();
        }

        /// <summary>
        /// Blocks follow the step after any move.
        /// </summary>
        public override void Move (int xOffset, int yOffset)
        {
            base.Move (xOffset, yOffset);
            this.RepositionActions();
        }

        /// <summary>
        /// Places every block one cell to the right of the step, stacked downward from the step's
        /// top one element height apart, and forces each to ActionBlockWidth by ElementHeight. For
        /// example, with the step's right edge at 200, top at 40, cell width 10 and height 20,
        /// blocks go at (210,40), (210,60) and so on.
        /// </summary>
        public void RepositionActions()
        {
            // line them up under the step
            int y = this.Rect.Top;
            foreach (SFCActionBlock ab in actionBlocks)
            {
                ab.Location = new Point (this.Rect.Right + Editor.CellSize.Width, y);
                ab.Size = new Size (this.ActionBlockWidth, Editor.ElementHeight);
                y += Editor.ElementHeight;
            }
        }

        /// <summary>
        /// Gives every block the first block's width scaled by the ratio of new to old element
        /// width, multiplying before dividing to keep integer precision. For example, 120 * 150 /
        /// 100 = 180. The horizontal gap here is the new element width, not the cell width.
        /// oldElementSize.Width must be non-zero.
        /// </summary>
        public void RescaleActions (Size newElementSize, Size oldElementSize)
        {
            SFCActionBlock firstBlock = this.FirstActionBlock;
            if (firstBlock != null) 
            {
                // line them up under the step
                int x = Rect.Right + newElementSize.Width;
                int y = this.Rect.Top;
                int width = firstBlock.Size.Width * newElementSize.Width / oldElementSize.Width;
                foreach (SFCActionBlock ab in actionBlocks)
                {
                    ab.Location = new Point (x, y);
                    ab.Size = new Size (width, Editor.ElementHeight);
                    y += Editor.ElementHeight;				
                }
            }
        }
        /// <summary>
        /// Blocks are restacked after a resize so they keep to the step's new right edge and top.
        /// </summary>
        internal override void Resize(Point pt)
        {
            base.Resize (pt);
            this.RepositionActions();
        }

        /// <summary>
        /// Return steps never connect onward, and no other step accepts a second output. Null is
        /// accepted, because "el is SFCElement" is false only for null here. Simultaneous
        /// convergences are always accepted; divergences and transitions only while they have no
        /// inputs.
        /// </summary>
        internal override bool CanConnectTo(SFCElement el)
        {
            // return true if it can connect to specified element type
            if (this.StepType == SFCStepType.Return)
            {
                return false;
            }
            else if (this.Outputs.Count == 0)
            {
                if (el is SFCElement)
                {
                    if ((el is SFCSSConvergence) || ((el is SFCDivergence) && (el.NumInputs == 0)) || ((el is SFCTransition) && (el.NumInputs == 0)))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With one input already present, only a transition with no outputs is accepted; with
        /// none, a simultaneous divergence, or a convergence or transition with no outputs, or
        /// null. Two or more inputs always give false.
        /// </summary>
        internal override bool CanConnectFrom(SFCElement el)
        {
            // return true if it can connect to specified element type
            if (this.NumInputs == 1)	// cannot allow this step to have more than one input
            {
                if (el is SFCTransition)	
                {
                    if (el.Outputs.Count == 0)
                    {
                        return true;
                    }
                }
            }
            else if (this.NumInputs == 0)
            {
                if (el is SFCElement)
                {
                    if ((el is SFCSSDivergence) || ((el is SFCConvergence) && (el.Outputs.Count == 0)) || ((el is SFCTransition) && (el.Outputs.Count == 0)))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the element type only, ignoring connection counts; null counts as allowed.
        /// </summary>
        internal override bool CanConnectToTypeOf(SFCElement el)
        {
            // return true if it can connect to specified element type
            if (el == null || el is SFCSSConvergence || el is SFCDivergence || el is SFCTransition)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same type-only check for the input side: null, simultaneous divergence, convergence
        /// or transition.
        /// </summary>
        internal override bool CanConnectFromTypeOf(SFCElement el)
        {
            // return true if it can connect to specified element type
            if (el == null || el is SFCSSDivergence || el is SFCConvergence || el is SFCTransition)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initial and entry steps may start a chain without an input; every other type needs one.
        /// </summary>
        internal override int MinInputs
        {
            get
            {
                if (steptype == SFCStepType.Initial || steptype == SFCStepType.Entry)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        internal override int MinOutputs
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Return steps end a chain, so they allow no output; all other types allow one.
        /// </summary>
        internal override int MaxOutputs
        {
            get
            {
                if (steptype == SFCStepType.Return)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// The getter's constant false equals DefaultValue, so it is never written. Reading true
        /// turns the step into an initial step, and false leaves the type unchanged.
        /// </summary>
        [DefaultValue (false)]
        public bool Initial
        {
            get
            {
                return false; // for backwards compatibility
            }
            set
            {
                if (value == true)
                {
                    this.steptype = SFCStepType.Initial;
                }
            }
        }

        /// <summary>
        /// The setter does not resize; SetTypeAndResize changes the type and size together.
        /// </summary>
        [DefaultValue(SFCStepType.Normal), XmlAttribute("T")]
        public SFCStepType StepType
        {
            get
            {
                return steptype;
            }
            set
            {
                steptype = value;
            }
        }
        [DefaultValue(SFCStepType.Normal), XmlElement("StepType")]
        public SFCStepType __StepType
        {
            get { return SFCStepType.Normal; }
            set { steptype = value; }
        }

        /// <summary>
        /// Location and Size work directly on the rect field and are left out of XML. Setting Size
        /// does not restack the blocks.
        /// </summary>
        [XmlIgnore]
        public override Point Location
        {
            get
            {
                return this.rect.Location;
            }
            set
            {
                this.rect.Location = value;
            }
        }

        [XmlIgnore]
        public override Size Size
        {
            get
            {
                return this.rect.Size;
            }
            set
            {
                this.rect.Size = value;
            }
        }

        /// <summary>
        /// With actions shown, the result is the union of the step's visible rectangle and each
        /// block widened by the horizontal element gap, so neighbours to the right keep that gap
        /// from the blocks.
        /// </summary>
        internal override Rectangle GetDiagramSpacingRect()
        {
            if (!ShowActions)
            {
                return base.GetDiagramSpacingRect ();
            }
            else
            {
                Rectangle combinedRect = this.GetVisibleRect();
                foreach (SFCActionBlock ab in actionBlocks)
                {
                    Rectangle rect = ab.Rect;
                    rect.Width = ab.Rect.Width + Editor.HorizontalElementGap;
                    combinedRect = Rectangle.Union(combinedRect, rect);
                }
                return combinedRect;
            }
        }

        internal override bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }

        /// <summary>
        /// Painting order: fill, outline, monitoring timer and forced marker, type-specific
        /// decoration, clipped name text, then the action link line and any jump. An active step
        /// uses the monitoring colour as background whatever its type.
        /// </summary>
        internal override void Paint(Graphics g)
        {
            // draw the element
            Pen drawPen;
            Brush drawBrush;
            SolidBrush backBrush;
            if (steptype == SFCStepType.Subchart)
            {
                drawPen = new Pen (Editor.subchartColour, 1.0F);
                drawBrush = new SolidBrush (Editor.subchartColour);
                if (active)
                {
                    backBrush = new SolidBrush(Editor.monitoringColour);
                }
                else
                {
                    backBrush = new SolidBrush(Editor.subchartBackgroundColour);
                }
            }
            else
            {
                drawPen = new Pen (Editor.elementColour, 1.0F);
                drawBrush = new SolidBrush (Editor.elementColour);
                if (active)
                {
                    backBrush = new SolidBrush(Editor.monitoringColour);
                }
                else
                {
                    backBrush = new SolidBrush(Editor.elementBackgroundColour);
                }
            }

            g.FillRectangle (backBrush, this.Rect);		// draw the background
            g.DrawRectangle (drawPen, this.Rect);		// draw the outline

            if (Editor.Monitoring)
            {
                DisplayTime (g, drawBrush) ;
                if (this.forced)
                {
                    // The forced marker is a small ellipse with a filled bar, drawn just outside
                    // the step's left edge.
                    Rectangle rect = new Rectangle(this.Rect.Left- 8, this.Rect.Top + 6, 6, 4); 
                    Rectangle extr = new Rectangle(this.Rect.Left- 8, this.Rect.Top + 3, 5, 6);
                    g.DrawEllipse (drawPen, extr);
                    g.FillRectangle(drawBrush, rect);

                }
            }

            // The clip rectangle is one unit larger so the step's own bottom and right outline is
            // not cut off.
            Rectangle clipRect = this.Rect;		// used to prevent drawing outside the symbol
            clipRect.Height ++; // Allow space below for extra outline but don't clip it
            clipRect.Width ++;	// Allow space for right hand side

            switch (steptype)
            {
                case SFCStepType.Normal:
                    DrawNoShow (g);
                    break;
                case SFCStepType.Initial:
                    DrawNoShow (g);
                    // double outline
                    Rectangle inner = this.Rect;
                    // The second outline sits 3 units inside the first. The clip then shrinks by 3
                    // on every side, 6 in each dimension, so the name stays inside it.
                    inner.Inflate (-3, -3); // make smaller on each side
                    g.DrawRectangle (drawPen, inner);		// draw the outline

                    // Clip anything drawn outside the element rect
                    clipRect.Inflate (-3, -3);	// allow the extra line
                    break;
                case SFCStepType.Subchart:
                    // Subchart steps get vertical bars 4 units in from each side, and their
                    // subchart name is drawn in the lower half, clipped to between the bars.
                    Point topPoint = new Point (this.Rect.Left + 4, this.Rect.Top);
                    Point bottomPoint = new Point (this.Rect.Left + 4, this.Rect.Bottom);
                    g.DrawLine (drawPen, topPoint, bottomPoint);
                    topPoint.X = this.Rect.Right - 4;
                    topPoint.Y = this.Rect.Top;
                    bottomPoint.X = this.Rect.Right - 4;
                    bottomPoint.Y = this.Rect.Bottom;
                    g.DrawLine (drawPen, topPoint, bottomPoint);

                    // Clip anything drawn outside the element rect
                    clipRect.Inflate (-4, 0);
                    g.SetClip(clipRect);
                    GetTextSize (SFCSubElement.SubchartName, g, this.SubchartName, false, ref subchartStringSize, ref subchartStringLocation);
                    g.DrawString (this.SubchartName, Editor.textFont, drawBrush, subchartStringLocation);
                    break;
                case SFCStepType.Entry:
                    DrawNoShow (g);
                    // Entry steps get a filled triangle whose tip touches the top edge at its
                    // centre and whose base lies one cell above. It lies outside the step and is
                    // drawn before the clip is set.
                    Point[] points = new Point[3];
                    points[0].X = this.Rect.Left + (this.Rect.Right - this.Rect.Left) / 2;
                    points[0].Y = this.Rect.Top;
                    points[1].X = points[0].X - Editor.CellSize.Width;
                    points[1].Y = points[0].Y - Editor.CellSize.Height;
                    points[2].X = points[0].X + Editor.CellSize.Width;
                    points[2].Y = points[0].Y - Editor.CellSize.Height;
                    g.FillPolygon (drawBrush, points);
                    break;
                case SFCStepType.Return:
                    DrawNoShow (g);
                    // Return steps get a triangle whose tip touches the bottom edge at its centre
                    // and whose base lies one cell plus one unit below, also drawn before
                    // clipping.
                    Point[] points2 = new Point[3];
                    points2[0].X = this.Rect.Left + (this.Rect.Right - this.Rect.Left) / 2;
                    points2[0].Y = this.Rect.Bottom;
                    points2[1].X = points2[0].X - Editor.CellSize.Width - 1;
                    points2[1].Y = points2[0].Y + Editor.CellSize.Height + 1;
                    points2[2].X = points2[0].X + Editor.CellSize.Width + 1;
                    points2[2].Y = points2[0].Y + Editor.CellSize.Height + 1;
                    g.FillPolygon (drawBrush, points2);
                    break;
            }

            g.SetClip (clipRect);

            // The text size is measured even when the name is not drawn, so the hit-test cache
            // stays current. The name is skipped while this step's name is being edited in place.
            GetTextSize (SFCSubElement.StepName, g, this.Name, false, ref stringSize, ref stringLocation);
            if ((Editor != null) && ((Editor.currentElement != this) || ((Editor.inPlaceEditSubEl != SFCSubElement.StepName))))
            {
                g.DrawString (this.Name, Editor.textFont, drawBrush, this.stringLocation);
            }
            g.ResetClip ();
            drawPen.Dispose ();
            drawBrush.Dispose ();
            backBrush.Dispose ();

            // When the last block reaches the step's bottom or lower, the link line runs at the
            // step's mid-height. Otherwise it runs at the first block's mid-height.
            if (this.ShowActions == true && actionBlocks.Count > 0)
            {
                Pen links = new Pen (Editor.actionColour, 1.0F);
                SFCActionBlock ab1 = (SFCActionBlock)actionBlocks[0];
                SFCActionBlock ab2 = (SFCActionBlock)actionBlocks[actionBlocks.Count - 1];
                if (ab2.Rect.Bottom >= Rect.Bottom)
                {
                    g.DrawLine (links, new Point(Rect.Right, Rect.Top + Rect.Height/2), new Point(ab1.Rect.Left, Rect.Top + Rect.Height/2));
                }
                else
                {
                    g.DrawLine (links, new Point(Rect.Right, ab1.Rect.Top + ab1.Rect.Height / 2), new Point(ab1.Rect.Left, ab1.Rect.Top + ab1.Rect.Height / 2));
                }
                links.Dispose ();
            }

            DrawJumps (g);
        }
        /// <summary>
        /// When the input transition is shown as a jump, the step draws a line up 1.5 cells from
        /// its top centre, then one cell to the left, ending at an arrowhead that points right with
        /// its tip at the end of that line. The transition name goes left of the arrowhead. For
        /// example, with a 10-unit cell the line rises 15 and runs 10 left, and the arrowhead
        /// extends 5 further left and 5 up and down.
        /// </summary>
        internal override void DrawJumps(Graphics g)
        {
            string transitionName = "";
            if ((FirstInput is SFCTransition) && FirstInput.ShowAsJump)
            {
                transitionName = FirstInput.Name;

                // draw any jumps!
                int distanceToEndOfJump = Editor.CellSize.Height;
                int jumpHeight = Editor.CellSize.Height * 3/2;
                Pen jumpPen = new Pen(Editor.elementColour, 1.0F);
                Brush jumpTextBrush = new SolidBrush(Editor.elementColour);

                g.DrawLine (jumpPen, new Point(Centre.X, Rect.Top), new Point(Centre.X, Rect.Top - jumpHeight));
                g.DrawLine (jumpPen, new Point(Centre.X, Rect.Top - jumpHeight), new Point(Centre.X - distanceToEndOfJump, Rect.Top - jumpHeight));
                Point [] ptArray = new Point[3];
                ptArray[0].X = Centre.X - distanceToEndOfJump;
                ptArray[0].Y = Rect.Top - jumpHeight;
                ptArray[1].X = ptArray[0].X - distanceToEndOfJump/ 2;
                ptArray[1].Y = ptArray[0].Y - distanceToEndOfJump/ 2;
                ptArray[2].X = ptArray[0].X - distanceToEndOfJump / 2;
                ptArray[2].Y = ptArray[0].Y + distanceToEndOfJump / 2;

                g.DrawPolygon (jumpPen,ptArray);

                // Measuring with one extra character leaves spare width so the name is not wrapped
                // or cut in its rectangle.
                Size textSize = g.MeasureString (transitionName + "i", Editor.smallTextFont).ToSize();
                Rectangle textRect = new Rectangle(ptArray[0].X - textSize.Width, ptArray[1].Y - textSize.Height/4, textSize.Width, textSize.Height);
                g.DrawString(transitionName, Editor.smallTextFont, jumpTextBrush, textRect);
                jumpPen.Dispose();
                jumpTextBrush.Dispose();
            }
        }


        /// <summary>
        /// Draws nothing when actions are shown or the step has none. While monitoring, a thick
        /// inner rectangle marks a step with any active block; it is drawn once even if several are
        /// active.
        /// </summary>
        private void DrawNoShow (Graphics g)
        {
            if (ShowActions)
            {
                return;
            }
            if (actionBlocks.Count > 0)
            {
                if (this.Editor.Monitoring)
                {
                    foreach (SFCActionBlock ab in this.actionBlocks)
                    {
                        if (ab.Active)
                        {
                            Pen monitoringPen = new Pen(Editor.monitoringColour, 3.0F);
                            Rectangle rect = this.Rect;
                            rect.X += 2; rect.Y += 2; rect.Width -= 4; rect.Height -= 4;
                            g.DrawRectangle (monitoringPen, rect);
                            monitoringPen.Dispose ();
                            break;
                        }
                    }
                }

                // For the current element with more than one block, the spin button is placed
                // instead of drawing the tally.
                if ((Editor.currentElement == this) && (actionBlocks.Count > 1))
                {
                    LocateSpinButton();
                }
                else
                {
                    DrawActionTally (g);
                }
            }
        }

        /// <summary>
        /// Draws the block count in a 16x16 box 8 units right of the step and 5 down from its top.
        /// </summary>
        private void DrawActionTally (Graphics g)
        {
            string numberOfActions = actionBlocks.Count.ToString();
            // Draw number of actions as tally
            Rectangle numberOfActionsRect = new Rectangle(this.Rect.Right + 8, this.Rect.Top + 5, 16, 16);
            Brush textBrush = new SolidBrush(Editor.elementColour);
            g.DrawString(numberOfActions, Editor.textFont, textBrush, numberOfActionsRect);
            textBrush.Dispose();
        }

        /// <summary>
        /// While monitoring, shows the step's timer inside the right end of the step, in ms or in
        /// whole seconds as DisplayMSTime selects, and records where it is for InvalidateTimer.
        /// </summary>
        private void DisplayTime(Graphics g, Brush b)
        {
            // Seconds use integer division, so 12345 shows as "12s"; with milliseconds selected it
            // shows "12345ms".
            string text = DisplayMSTime ? TimerValue.ToString() + "ms" : (TimerValue / 1000).ToString() + "s";
            // Measured with two more digits, so that a longer value later still falls inside the
            // rectangle that InvalidateTimer repaints. The 5-unit margin keeps clear of the inner
            // outline of an initial step and the side bars of a subchart step.
            Size textSize = g.MeasureString(text + "00", Editor.smallTextFont).ToSize();
            timervalueRect = new Rectangle(Rect.Right - 5 - textSize.Width, Rect.Top + (Rect.Height - textSize.Height) / 2,
                textSize.Width, textSize.Height);
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Far;
                g.DrawString(text, Editor.smallTextFont, b, timervalueRect, format);
            }
        }

        /// <summary>
        /// The spin button sits 8 units right of the step at its top, and the editor is given the
        /// block count.
        /// </summary>
        private void LocateSpinButton()
        {
            int x = this.Location.X + this.Size.Width + 8;
            int y = this.Location.Y;
            Editor.LocateSpinButton(new Point(x, y), actionBlocks.Count);
        }


        /// <summary>
        /// The step name is centred in the step; a subchart step shows its name in the upper half
        /// and the subchart name in the lower half. When editing, the box fits the text with a
        /// margin, so it grows about the step's centre as the text grows, and is placed in
        /// scrolled diagram units.
        /// </summary>
        internal override bool GetTextSize(SFCSubElement subEl, Graphics g, string text, bool editing,
            ref Size size, ref Point location)
        {
            // Only the step name and subchart name are laid out here; other sub-elements, or a
            // missing editor, give false and leave size and location unchanged.
            if (Editor == null || (subEl != SFCSubElement.StepName && subEl != SFCSubElement.SubchartName))
            {
                return false;
            }
            // When no Graphics is passed, one is borrowed from the editor, and only that one is
            // disposed.
            Graphics mg = (g != null) ? g : Editor.CreateGraphics();
            Size textSize = mg.MeasureString(text, Editor.textFont).ToSize();
            if (g == null)
            {
                mg.Dispose();
            }
            int centreY = Rect.Top + Rect.Height / 2;
            if (steptype == SFCStepType.Subchart)
            {
                centreY = (subEl == SFCSubElement.StepName) ? Rect.Top + Rect.Height / 4 : Rect.Top + Rect.Height * 3 / 4;
            }
            if (editing)
            {
                // The edit box is 12 wider and 4 taller than the text and at least 24 wide. For
                // example, 50x14 text gives a 62x18 box.
                size = new Size(Math.Max(textSize.Width + 12, 24), textSize.Height + 4);
                // AutoScrollPosition is zero or negative in Windows Forms, so adding it shifts the
                // box left and up to match the scrolled view.
                location = new Point(Centre.X - size.Width / 2 + Editor.UnScaleValue(Editor.AutoScrollPosition.X),
                    centreY - size.Height / 2 + Editor.UnScaleValue(Editor.AutoScrollPosition.Y));
            }
            else
            {
                size = textSize;
                location = new Point(Centre.X - textSize.Width / 2, centreY - textSize.Height / 2);
            }
            return true;
        }

        /// <summary>
        /// Strict bounds over the name area cached at the last paint; before any paint the cached
        /// size is zero, so the test is always false.
        /// </summary>
        private bool PtOverName(Point pt)
        {
            return (pt.X > stringLocation.X) && (pt.X < stringLocation.X + stringSize.Width) &&
                   (pt.Y > stringLocation.Y) && (pt.Y < stringLocation.Y + stringSize.Height);
        }

        private bool PtOverSubchartName(Point pt)
        {
            return (pt.X > subchartStringLocation.X) && (pt.X < subchartStringLocation.X + subchartStringSize.Width) &&
                   (pt.Y > subchartStringLocation.Y) && (pt.Y < subchartStringLocation.Y + subchartStringSize.Height);
        }

        /// <summary>
        /// The I-beam only appears once the step is selected. The subchart name cache stays empty
        /// unless the step has been painted as a subchart step.
        /// </summary>
        internal override Cursor GetCursor (Point pt)
        {
            if ((Selected == true) && (PtOverName(pt)))
            {
                return Cursors.IBeam;
            }
            if ((Selected == true) && (PtOverSubchartName(pt)))
            {
                return Cursors.IBeam;
            }
            return base.GetCursor (pt);
        }

        /// <summary>
        /// A left click on either name starts in-place editing even if the step is not selected;
        /// other clicks go to the base element.
        /// </summary>
        internal override bool OnMouseDown(MouseEventArgs e, Point pt)
        {
            if (e.Button == MouseButtons.Left)	
            {
                if (PtOverName (pt) && (Editor != null))
                {
                    Editor.EditStepName();
                    return true;
                }
                else if (PtOverSubchartName(pt) && (Editor != null))
                {
                    Editor.EditSubchartName();
                    return true;
                }
            }

            return base.OnMouseDown (e, pt);
        }

        /// <summary>
        /// For the step name, an unchanged value is accepted without checks. Otherwise the name
        /// must pass IsValidName and not belong to another step, with the generic message used when
        /// IsValidName supplies none. Any error is shown and the name stays unchanged. For the
        /// subchart name, empty text is refused. The undo buffer is popped when a name is first
        /// given to a step that had none. Other sub-elements give false.
        /// </summary>
        internal override bool ValidateSet(SFCSubElement subEl, string newText)
        {
            if (Editor == null)
            {
                return false;
            }

            if (subEl == SFCSubElement.StepName)
            {
                if (newText != Name)
                {
                    // It's changed
                    string errorMsg = "";
                    if (!IsValidName(newText, ref errorMsg, true, ValidationType.NewStepName))
                    {
                        if (errorMsg.Length == 0)
                        {
                            errorMsg = String.Format(Editor.GetResourceString ("ErrorStepInvalidName"), newText);
                        }
                    }
                    else
                    {
                        SFCStep foundElement = (SFCStep)Editor.FindElement (this, newText);
                        if (foundElement != null)
                        {
                            errorMsg = String.Format(Editor.GetResourceString("ErrorStepNameExists"), newText);
                        }
                    }
                    if (errorMsg.Length > 0)
                    {
                        Editor.Show(errorMsg);
                        return false;
                    }
                    Name = newText;
                }
                return true;
            }
            else if (subEl == SFCSubElement.SubchartName)
            {
                if (newText != SubchartName)
                {
                    // It's changed
                    string errorMsg = "";
                    if (newText == "")
                    {
                        errorMsg = String.Format(Editor.GetResourceString ("ErrorSubChartInvalidName"));
                        Editor.Show(errorMsg);
                        return false;
                    }
                    if ((SubchartName == "") && (Editor != null))
                    {
                       Editor.PopUndoBuffer ();
                    }
                    SubchartName = newText;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Counts blocks whose own indicator is displayed.
        /// </summary>
        private int NumIndicators()
        {
            int nInd = 0;
            foreach (SFCActionBlock ab in actionBlocks)
            {
                if (ab.DisplayIndicatorOnDiagram)
                {
                    nInd ++;
                }
            }
            return nInd;
        }
        /// <summary>
        /// Adds the same amount to every block's width; a negative amount shrinks them and no floor
        /// is applied.
        /// </summary>
        internal void AddToABWidths (int width)
        {
            foreach (SFCActionBlock ab in actionBlocks)
            {
                ab.Size = new Size(ab.Size.Width + width, ab.Size.Height);
            }
        }

        /// <summary>
        /// Every block gets the given width, and the step's stored widths are recomputed from it.
        /// The result is the same on each pass, and an empty list changes nothing. With the
        /// indicator shown, the indicator absorbs the difference (at least 1): for example, width
        /// 150, qualifiers 42 and name 58 give an indicator width of 50. Otherwise the name width
        /// takes the rest (at least 1).
        /// </summary>
        internal void SetABWidths(int width)
        {
            foreach (SFCActionBlock ab in actionBlocks)
            {
                ab.Size = new Size(width, ab.Size.Height);
                if (DisplayIndicatorOnDiagram)
                {
                    IndicatorWidth = width - QualifierWidth - ABNameWidth;
                    if (IndicatorWidth < 1)
                    {
                        IndicatorWidth = 1;
                    }
                }
                else
                {
                    ABNameWidth = width - QualifierWidth;
                    if (ABNameWidth < 1)
                    {
                        ABNameWidth = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Compares each block's display name with ordinal, case-sensitive string equality.
        /// </summary>
        internal bool UsesAction (string actionName)
        {
            foreach (SFCActionBlock ab in actionBlocks)
            {
                if (ab.DisplayName == actionName)
                {
                    return true; // already defined
                }
            }
            return false;
        }
   
        /// <summary>
        /// Any first block counts as the element to the right, whether or not blocks are shown.
        /// </summary>
        internal override SFCElement ElementToRight
        {
            get
            {
                SFCElement elementToRight = null;

                if (actionBlocks.Count > 0)
                {
                    SFCActionBlock firstAB = (SFCActionBlock)actionBlocks[0];
                    elementToRight = firstAB;
                }
                else
                {
                    elementToRight = base.ElementToRight;
                }
                return elementToRight;
            }
        }

        internal SFCActionBlock FirstActionBlock
        {
            get
            {
                SFCActionBlock firstBlock = null;
                if (this.actionBlocks.Count > 0)
                {
                    firstBlock = (SFCActionBlock)actionBlocks[0];
                }
                return firstBlock;
            }
        }
   
        /// <summary>
        /// A step outside a chart has no editor and cannot be edited.
        /// </summary>
        internal override bool CanEdit ()
        {
            if (Editor == null)
            {
                return false; // prevent editing of shapes outside the chart
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The step becomes the current element before editing starts. Subchart steps edit their
        /// subchart name, and all other types edit the step name.
        /// </summary>
        internal override bool Edit()
        {
            // should edit the string in this case
            if (this.CanEdit())
            {
                Editor.SetCurrentElement(this);
                if (this.StepType != SFCStepType.Subchart)
                {
                    Editor.EditStepName();
                }
                else
                {
                    Editor.EditSubchartName();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        internal override string GetTypeName()
        {
            return "Step";
        }

        /// <summary>
        /// Writes the type keyword and the name. It adds a fixed TIME clause when millisecond
        /// display is selected. For subchart steps the subchart name goes on its own line in place
        /// of actions; otherwise each action is written at Priority + 1. For example, an initial
        /// step S1 with one action gives "INITIAL_STEP S1 :\n", the action text, and
        /// "END_STEP\n\n". Unlisted type values fall back to "STEP ".
        /// </summary>
        public override string ToST (int Priority)
        {
            string result;
            switch (this.StepType)
            {
                case SFCStepType.Normal:
                    result = "STEP ";
                    break;
                case SFCStepType.Initial:
                    result = "INITIAL_STEP ";
                    break;
                case SFCStepType.Subchart:
                    result = "SUBCHART_STEP ";
                    break;
                case SFCStepType.Entry:
                    result = "ENTRY_STEP ";
                    break;
                case SFCStepType.Return:
                    result = "RETURN_STEP ";
                    break;
                default:
                    result = "STEP ";
                    break;
            }
   
            result += this.Name;
            if (DisplayMSTime == true)
            {
                result += " (TIME := 100ms)";
            }
            result += " :\n";

            if (this.StepType == SFCStepType.Subchart)
            {
                result += subchartname;
                result += "\n";
            }
            if (this.StepType != SFCStepType.Subchart)
            {
                foreach (SFCActionBlock action in this.actionBlocks)
                {
                    result += action.ToST (Priority + 1);
                }
            }

            result += "END_STEP\n\n";
            return result;
        }

        /// <summary>
        /// The step name is searched first. The subchart name is only searched when nothing was
        /// found and it is longer than startIndex, using the same startIndex.
        /// </summary>
        internal override int FindNext(string textToFind, int startIndex, bool matchCase, bool matchWholeWord)
        {
            int nextIndex = SFCElement.FindIn (Name, textToFind, startIndex, matchCase, matchWholeWord);
            if ((nextIndex == -1) && (subchartname.Length > 0) && (subchartname.Length > startIndex))
            {
                nextIndex = SFCElement.FindIn(SubchartName, textToFind, startIndex, matchCase, matchWholeWord);
            }

			return nextIndex;
        }

        /// <summary>
        /// The replacement is made on a copy of the name and committed through ValidateSet, which
        /// shows any error. A refused rename returns -1 and takes one off the count. Only the step
        /// name is searched, not the subchart name.
        /// </summary>
        internal override int FindReplace(string oldText, string newText, int startIndex, bool matchCase, bool matchWholeWord, bool replaceAll, ref int numReplaced)
        {
            string newName;
            newName = name;
            int nextIndex = ReplaceIn(ref newName, oldText, newText, startIndex, matchCase, matchWholeWord, ref numReplaced);
            if (nextIndex >= 0)
            {
                if (!ValidateSet(SFCSubElement.StepName, newName))
                {
                    nextIndex = -1; // invalid rename
                    numReplaced--;  // so invalid rename does not count in returned value
                }
            }
            return nextIndex;
        }

        /// <summary>
        /// Repaints only when the value actually changes.
        /// </summary>
        internal void UpdateTimer(int newValue)
        {
            if (newValue != this.TimerValue)
            {
                this.TimerValue = newValue;
                InvalidateTimer ();
            }
        }

        /// <summary>
        /// timervalueRect is in unscaled diagram units, so it is scaled to pixels and offset by the
        /// non-positive scroll position to get client coordinates. It relies on DisplayTime having
        /// run at least once.
        /// </summary>
        internal void  InvalidateTimer ()
        {
            Rectangle newTimerRect = Editor.ScaleValue(timervalueRect); // convert to client co-ords before invalidating
            newTimerRect.X = newTimerRect.X + Editor.AutoScrollPosition.X;
            newTimerRect.Y = newTimerRect.Y + Editor.AutoScrollPosition.Y;
            Editor.Invalidate(newTimerRect);
        }

        /// <summary>
        /// A subchart name equal to the chart's own name counts as one extra error, found by a
        /// case-sensitive comparison.
        /// </summary>
        internal override int GetValidationErrors (out string errorMsg)
        {
            int nErrors = 0;
            nErrors = base.GetValidationErrors (out errorMsg);
            if (subchartname == Editor.SFCChartName)
            {
                nErrors ++;
                errorMsg += subchartname + Editor.GetResourceString ("ErrorSubchartCallingSelf") + "\n";
            }

            return nErrors;
        }
        /// <summary>
        /// Inflate adds half a cell on each side, so the rectangle grows by a whole cell in each
        /// dimension. For example, with 10x10 cells a 100x40 rectangle becomes 110x50, shifted 5 up
        /// and left. With actions shown, every block's visible rectangle is included first.
        /// </summary>
        internal override Rectangle GetWireSpacingRect()
        {
            if (!ShowActions)
            {
                Rectangle rect2 = base.GetWireSpacingRect ();
                if (Editor != null)
                {
                    rect2.Inflate (Editor.CellSize.Width/ 2, Editor.CellSize.Height / 2);
                }
                return rect2;
            }
            else
            {
                Rectangle combinedRect = this.GetVisibleRect();
                foreach (SFCActionBlock ab in actionBlocks)
                {
                    Rectangle rect = ab.GetVisibleRect();
                    combinedRect = Rectangle.Union(combinedRect, rect);
                }

                if (Editor != null)
                {
                    // Expand it to make it easier for the user to find
                    combinedRect.Inflate (Editor.CellSize.Width/ 2, Editor.CellSize.Height / 2);
                }
                return combinedRect;
            }
        }
        /// <summary>
        /// Blocks are restacked after snapping so they follow the snapped step.
        /// </summary>
        internal override void SnapToGrid (int gridSize)
        {
            base.SnapToGrid (gridSize);
            RepositionActions ();
        }
        /// <summary>
        /// Subchart steps keep their fixed subchart height instead of the base height tidy; blocks
        /// are restacked either way.
        /// </summary>
        internal override void TidyHeight ()
        {
            if (steptype == SFCStepType.Subchart)
            {
                this.rect.Height = Editor.SubchartStepHeight;
            }
            else
            {
                base.TidyHeight ();
            }
            RepositionActions();
        }
        /// <summary>
        /// Equal sizes do nothing, so the ratios below never divide by an unchanged size. The
        /// qualifier widths come back from the editor. With the indicator shown, the name width is
        /// scaled and the indicator takes what remains of the step width. Otherwise the name takes
        /// everything after the qualifiers, so the block total matches the step width. For example,
        /// step width 150 with qualifiers 42 gives a name width of 108.
        /// </summary>
        internal override void Rescale(Point origin, Size newElementSize, Size oldElementSize)
        {
            if (newElementSize != oldElementSize)
            {
                base.Rescale (origin, newElementSize, oldElementSize);

                QualifierTypeWidth = Editor.ABQualifierTypeWidth;
                QualifierTimeWidth = Editor.ABQualifierTimeWidth;
                if (DisplayIndicatorOnDiagram)
                {
                    ABNameWidth = ABNameWidth * newElementSize.Width / oldElementSize.Width;
                    IndicatorWidth = this.rect.Width - ABNameWidth - this.QualifierWidth;
                }
                else
                {
                    ABNameWidth = this.rect.Width - QualifierWidth;
                }

                this.RescaleActions(newElementSize, oldElementSize);
            }
        }

        /// <summary>
        /// Attributes left out as defaults come back as 0, so each zero width is replaced by the
        /// document default. This is the counterpart of the zero-when-default getters.
        /// </summary>
        internal override void ProcessAfterSerializeIn ()
        {
            base.ProcessAfterSerializeIn ();
            if (ABNameWidth == 0)
            {
                ABNameWidth = Editor.serializableData.Defaults.ABNWidth;
            }
            if (QualifierTypeWidth == 0)
            {
                QualifierTypeWidth = Editor.serializableData.Defaults.ABTypeWidth;
            }
            if (QualifierTimeWidth == 0)
            {
                QualifierTimeWidth = Editor.serializableData.Defaults.ABTimeWidth;
            }
        }

        internal override void CentreOn (int xPos)
        {
            this.CentreOnNormally (xPos);
        }

        /// <summary>
        /// Shared by every step and returned by GetPrefixName; the constructor uses it as the
        /// starting name.
        /// </summary>
        internal static string prefixName = "Step"; // new elements are given this name, with a counter
    }
}
