using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SFCEditor
{
	/// <summary>
	/// Base class for the Steps, Transitions and Convergences, so we can manipulate them
	/// generically
	/// </summary>
	[Serializable]
	public class SFCElement
	{
        protected string name;
        /// <summary>
        /// The element's name
        /// </summary>
        [XmlAttribute("N")]
		public virtual string Name
		{
			get { return name; }
            set { name = value; }
		}

        ///// <summary>
        ///// Used to fake out the serializer so the Name element is not serialized
        ///// </summary>
        // There is no Name element in the XML, we use an attribute
        [XmlElement("Name")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string __Name
        {
            // The getter always returns "", which equals the DefaultValue, so a Name element is
            // never written. The setter still accepts a Name element from files that contain one,
            // and it writes straight to the field behind the N attribute.
            get { return ""; }
            set { name = value; }
        }

        /// <summary>
        /// The x coordinate of the element
        /// </summary>
        [XmlAttribute]
        [System.ComponentModel.DefaultValueAttribute(SFCEditorControl.Uninitialised)]
        public virtual int X
		{
            // X is written as the sentinel -999 when this element sits below its first input and
            // is centred on it. -999 matches the DefaultValue, so XmlSerializer leaves the
            // attribute out. ProcessAfterSerializeIn later recentres the element on the nearest
            // ancestor that has a real X. The input must be selected, or the whole chart must be
            // saved, so that the ancestor is actually in the file.
            get 
            {
                // If the element is being serialized out, we don't write the X value to the file
                // if this element is superimposed on the element above it. If the upper element 
                // is also not to be serialized out, we want to ensure that the X value is always 
                // written out, or the element below will not be located sensibly when reloaded.
                if (Editor != null && Editor.serializableData.SerializingOut && FirstInput != null &&
                    !Convergence && !FirstInput.Convergence && rect.Top > FirstInput.rect.Top)
                {
                    // The X is dropped only on an exact centre match. Any offset, even of one
                    // pixel, keeps the real X in the file.
                    if (Centre.X == FirstInput.Centre.X)
                    {
                        if (FirstInput.Selected || Editor.serializableData.SelectionType == SFCEditorControl.SelectionType.All)
                        {
                            return SFCEditorControl.Uninitialised;
                        }
                    }
                }
                return rect.X;
            }
			set { rect.X = value; }
		}
		
		/// <summary>
		/// The y coordinate of the element
		/// </summary>
        [System.ComponentModel.DefaultValueAttribute(SFCEditorControl.Uninitialised)]
        [XmlAttribute]
		public virtual int Y
		{
            // Y is omitted only when the gap to the first input is exactly Defaults.VSpacing. On
            // reload, Y is rebuilt as the ancestor's Y plus VSpacing for each omitted level. Any
            // other gap is written out as it is.
            get 
            {
                // If the element is being serialized out, we don't write the Y value to the file
                // if this element is directly below the element above it. 
                if (Editor != null && Editor.serializableData.SerializingOut && FirstInput != null &&
                    !Convergence &&
                    rect.Y - FirstInput.rect.Y == Editor.serializableData.Defaults.VSpacing)
               {
                    if (FirstInput.Selected || Editor.serializableData.SelectionType == SFCEditorControl.SelectionType.All)
                    {
                        return SFCEditorControl.Uninitialised;
                    }
                }
                return rect.Y;
            }
			set { rect.Y = value; }
		}

        /// <summary>
        /// The width of the element. If not specified, the default value is used
        /// </summary>
        [XmlAttribute("W")]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public virtual int Width
        {
            get
            {
                // A width equal to Defaults.Width is written as 0, which equals the DefaultValue,
                // so the attribute is omitted. ProcessAfterSerializeIn turns 0 back into
                // Defaults.Width.
                if (Editor != null && Editor.serializableData.SerializingOut && rect.Width == Editor.serializableData.Defaults.Width)
                {
                    return 0;
                } 
                else
                {
                    return rect.Width;
                }
            }
            set { rect.Width = value; }
        }

        /// <summary>
        /// The height of the element. If not specified, the default value is used
        /// </summary>
        [XmlAttribute("H")]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public virtual int Height
        {
            get
            {
                // The same scheme as Width, but the reference is Editor.ElementHeight rather than
                // a Defaults value.
                if (Editor != null && Editor.serializableData.SerializingOut && rect.Height == Editor.ElementHeight)
                {
                    return 0;
                }
                else
                {
                    return rect.Height;
                }
            }
            set { rect.Height = value; }
        }

        ///// <summary>
        ///// Used to prevent the Height attribute from being serialized
        ///// </summary>
        // There is no _Height element in the XML, we use an attribute
        [XmlAttribute("Height")]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int __Height
        {
            // The getter always returns 0, so no Height attribute is ever written. A file that has
            // one still sets Height through the setter.
            get { return 0; }
            set { Height = value; }
        }

        /// <summary>
        /// The location on the drawing surface of the element
        /// </summary>
        [XmlIgnore]
		public virtual Point Location
		{
			get { return rect.Location; }
			set	{ rect.Location = value; }
		}

        private Point nullPt = new Point();

        /// <summary>
        /// Used to not serialize Location. The Location will be serialized as X and Y.
        /// </summary>
        // There is no Location element in XML, we use attributes
        [XmlElement("Location")]
        [System.ComponentModel.DefaultValueAttribute(typeof(Point), "0, 0")]
        public Point __Location
        {
            // The getter always returns (0,0), which matches the DefaultValue, so Location is
            // never written as an element. Reading one still sets Location.
            get { return nullPt; }
            set { Location = value; }
        }

        /// <summary>
        /// The size of the element
        /// </summary>
        [XmlIgnore]
		public virtual Size Size
		{
			get { return rect.Size; }
			set { rect.Size = value; }
		}

        # region XML serialization stuff

        private Size nullSize = new Size();

        /// <summary>
        /// Used to prevent the Size from being serialized. The Size will be serialized as Width and Height.
        /// </summary>
        // There is no _Size element in XML, we use attributes
        [XmlElement("Size")]
        [System.ComponentModel.DefaultValueAttribute(typeof(Size), "0, 0")]
        public Size __Size 
        { 
            // The getter always returns (0,0), which matches the DefaultValue, so Size is never
            // written as an element. Reading one still sets Size.
            get { return nullSize; }
            set { Size = value; }
        }
        #endregion

        /// <summary>
        /// When true, the element is shown as a jump
        /// </summary>
        private bool showAsJump = false;
        /// <summary>
        /// When true, the element is shown as a jump
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [XmlAttribute("J")]
        public bool ShowAsJump
        {
            get { return showAsJump; }
            set { showAsJump = value; }
        }

        # region XML serialization stuff
        /// <summary>
        /// Used to fake out the serializer so the ShowAsJump element is not serialized
        /// </summary>
        // There is no ShowAsJump element in the XML, we use an attribute
        [XmlElement("ShowAsJump")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool __ShowAsJump
        {
            // The getter always returns false, so a ShowAsJump element is never written. Reading
            // one still sets the J flag.
            get { return false; }
            set { ShowAsJump = value; }
        }
        #endregion

        /// <summary>
        /// The names of the outputs of the element
        /// </summary>
        protected string outputNames;

        /// <summary>
        /// The names of the outputs of the element
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("")]
        [XmlAttribute("O")]
        public virtual string OutputNames
        {
            get
            {
                // While serializing out, the stored string is rebuilt from the live Outputs list
                // in list order as comma-joined names, e.g. "S2,S3". At any other time the getter
                // returns the value last set or built.
                if (Editor != null && Editor.serializableData.SerializingOut)
                {
                    outputNames = "";
                    foreach (SFCElement el in Outputs)
                    {
                        if (outputNames.Length > 0)
                            outputNames += ",";
                        outputNames += el.Name;
                    }
                }
                return outputNames;
            }
            set { outputNames = value; }
        }

        internal string PrevName;

        /// <summary>
        /// Visible property
        /// </summary>
		internal protected bool visible = true;

		/// <summary>
		/// The rectangle that the element occupies on the editor surface
		/// </summary>
		protected Rectangle rect;
		
		internal virtual bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public Rectangle Rect
		{
			get { return rect; }
		}

		public Point Centre
		{
			get { return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2); }
		}

		internal SFCElement FirstInput
		{
			get { return (NumInputs > 0) ? (SFCElement)Inputs[0] : null; }
			set { if (NumInputs == 0)
					  Inputs.Add(value);
				  else
					  Inputs[0] = value;
			}
		}

		internal SFCElement FirstOutput
		{
			get { return (Outputs.Count > 0) ? (SFCElement)Outputs[0] : null; }
			set { if (NumOutputs == 0)
					  Outputs.Add(value);
				  else
					  Outputs[0] = value;
			}
		}

		private SFCElement leftmostInput;
		internal SFCElement LeftmostInput
		{
			get { return leftmostInput; }
			set { leftmostInput = value; }
		}	

		internal int NumInputs
		{
			get { return Inputs.Count; }
		}

		internal int NumOutputs
		{
			get { return Outputs.Count; }
		}

		internal SFCElement RightmostOutput
		{
			get 
			{
				int rightmostX = -99999999;
				SFCElement rightmost = null;
				foreach (SFCElement el in Outputs)
				{
					if (el.Location.X > rightmostX)
					{
						rightmost = el;
						rightmostX = el.Location.X;
					}
				}
				return rightmost;
			}
		}
		
		internal bool active = false;
		internal bool Active
		{
			get { return active; }
			set { active = value; }
		}

		internal bool hasError = false;

		internal bool HasError
		{
			get { return hasError; }
			set { hasError = value; }
		}
			
		private SFCElement leftmostOutput;
		internal SFCElement LeftmostOutput
		{
			get { return leftmostOutput; }
			set { leftmostOutput = value; }
		}	
		
		internal virtual SFCElement ElementAbove
		{
			get 
			{
				SFCElement el = LeftmostInput;
				if (el == null && Editor != null)
				{
					// Try to match an overlapping element above it
					el = Editor.GetClosestElement(this, SFCEditorControl.Direction.Up);
				}
				return el;
			}
		}

		internal virtual SFCElement ElementBelow
		{
			get 
			{
				SFCElement el = LeftmostOutput;
				if (el == null && Editor != null)
				{
					// Try to match an overlapping element below it
					el = Editor.GetClosestElement(this, SFCEditorControl.Direction.Down);
				}

				return el;
			}
		}
	
		internal virtual SFCElement ElementToLeft
		{
			get 
			{
				return (Editor != null) ? Editor.GetClosestElement(this, SFCEditorControl.Direction.Left) : null;
			}
		}	

		internal virtual SFCElement ElementToRight
		{
			get 
			{
				return (Editor != null) ? Editor.GetClosestElement(this, SFCEditorControl.Direction.Right) : null;
			}
		}

        internal bool Convergence
        {
            get
            {
                return (this is SFCConvergence || this is SFCSSConvergence);
            }
        }

        internal bool Divergence
        {
            get
            {
                return (this is SFCDivergence || this is SFCSSDivergence);
            }
        }

        internal virtual int MinInputs
        {
            get
            {
                return 1;
            }
        }

        internal virtual int MinOutputs
        {
            get
            {
                return 1;
            }
        }

        internal virtual int MaxInputs 
        {
            get
            {
                return 1;
            }
        }

        internal virtual int MaxOutputs
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Draws the selection rectangle and resize handles of the element
        /// </summary>
        internal Tracker tracker;

        ///// various flags used by the alignment routine
		internal int DescendantProcessingCount = 0;
		private int numPathsFromStartToThis = 0;
		internal int AlreadyProcessedCount = 0;
		internal int LoopCount = 0;
		internal int PathsLoopCount = 0;
        protected bool selected = false;

        internal virtual bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// The default dimensions of the element
        /// </summary>
        protected Size DefaultSize;
		
		/// <summary>
		/// The list of inbound SFCElements
		/// </summary>
		internal ArrayList Inputs = new ArrayList();
		// The list of outbound SFCElements
		internal ArrayList Outputs = new ArrayList();

		// State of the current resize drag
		private Point dragStart;
		private Size origSize;
		protected ResizingDirection resizingDirection;

		///<summary>
		/// Save the calling <see cref="SFCEditorControl"/>
		///</summary>
		protected SFCEditorControl Editor;

		/// <summary>
		/// X and Y start Uninitialised (-999), so an element whose X or Y was left out of the XML
		/// is placed again from its input by ProcessAfterSerializeIn. OutputNames starts empty,
		/// as an element without outputs leaves the O attribute out.
		/// </summary>
		public SFCElement()
		{
			rect.X = SFCEditorControl.Uninitialised;
			rect.Y = SFCEditorControl.Uninitialised;
			outputNames = "";
			tracker = new Tracker();
		}

		/// <summary>
		/// Sets SFCEditorControl for this element
		/// </summary>
		/// <param name="parent">SFCEditorControl that contains this element</param>
		internal void SetParent(SFCEditorControl parent)
		{
			Editor = parent;
		}
		
		/// <summary>
		/// Initializes Element
		/// </summary>
		/// <param name="parent">SFCEditorControl that contains this element</param>
        internal virtual void Initialize(SFCEditorControl parent)
        {
            SetParent(parent);
			InitializeSize();
			TidyWidth();
            Location = new Point(SFCEditorControl.DefaultAddXPos, SFCEditorControl.DefaultAddYPos);
        }

		internal virtual void InitializeSize()
		{
            Size = new Size(Editor.ElementWidth, Editor.ElementHeight);
		}

		/// <summary>
		/// Concatenate the Type with the Name
		/// </summary>
		/// <param name="partName">The Name</param>
		/// <returns>Type:Name</returns>
		internal virtual string FullName(string partName)
		{
			string Result = GetTypeName() + ":" + partName;
			return Result;
		}

		/// <summary>
		/// Concatenate the Type with the Name
		/// </summary>
		/// <returns>Type:Name</returns>
		internal virtual string FullName()
		{
			string Result = GetTypeName() + ":" + this.Name;
			return Result;
		}

		/// <summary>
		/// Get the Type of the <see cref="SFCElement"/>
		/// </summary>
		/// <returns>Type of the <see cref="SFCElement"/></returns>
		internal virtual string GetTypeName()
		{
			return ToString();
		}

        internal virtual string GetShortTypeName()
        {
			return GetTypeName();
		}

		internal virtual string GetPrefixName()
		{
			return GetShortTypeName();
		}
		
		internal virtual void SetConnectors(ArrayList inputs, ArrayList outputs)
		{
			Inputs = new ArrayList(inputs);
			Outputs = new ArrayList(outputs);
			if (Convergence || Divergence)
			{
				// Branch bars line up with their leftmost connections, known once the connectors are set
				RecalcLeftmostInput();
				RecalcLeftmostOutput();
			}
		}

        internal virtual bool CanConnectTo(SFCElement el)
        {
            return (Outputs.Count == 0);
        }

        internal virtual bool CanConnectFrom(SFCElement el)
        {
            return (NumInputs == 0);
        }

        internal virtual bool CanConnectToTypeOf(SFCElement el)
        {
            return CanConnectTo(el);
        }

        internal virtual bool CanConnectFromTypeOf(SFCElement el)
        {
            return CanConnectFrom(el);
        }
		
		internal virtual Cursor GetCursor(Point pt)
		{
			return Cursors.SizeAll;
		}
        
		internal virtual bool GetTextSize(SFCSubElement subEl, Graphics g, string text, bool editing, 
			ref Size size, ref Point location)
		{
			return false;
		}

		internal virtual Rectangle GetVisibleRect()
		{
			return Rect;
		}

        internal virtual void PrepareToSerializeOut()
        {
        }

        internal virtual void ProcessAfterSerializeIn()
        {
            // Width and Height are restored before the X fix-up below, because CentreOn relies on
            // rect.Width.
            if (Width == 0)
            {
                Width = Editor.serializableData.Defaults.Width;
            }
            if (Height == 0)
            {
                Height = Editor.ElementHeight;
            }
            // The raw rect.X is tested here. The X property would return -999 for other reasons
            // while serializing.
            if (rect.X == SFCEditorControl.Uninitialised)
            {
                // find an element that has a proper X value
                int depth = 1;
                SFCElement curEl = this;
                // The walk climbs through inputs that also carry the sentinel. It is capped at 50
                // levels so that a chain or cycle of sentinels cannot loop forever. Hitting the
                // cap places the element at 0.
                while (curEl.FirstInput != null && curEl.FirstInput.rect.X == SFCEditorControl.Uninitialised && (depth < 50))
                {
                    depth++;
                    curEl = curEl.FirstInput;
                }
                if (depth >= 50)
                {
                    rect.X = 0;
                } 
                else if (curEl.FirstInput != null)
                {
                    // The ancestor may not have been through its own fix-up yet. Its width is
                    // forced to the default here so that its Centre is meaningful.
                    if (curEl.FirstInput.Width == 0)
                    {
                        curEl.FirstInput.Width = Editor.serializableData.Defaults.Width;
                    }
                    // If no ancestor has a real X (curEl has no input), rect.X stays at -999.
                    CentreOn(curEl.FirstInput.Centre.X);
                }
            }
            if (rect.Y == SFCEditorControl.Uninitialised)
            {
                // find an element that has a proper Y value
                int depth = 1;
                SFCElement curEl = this;
                // depth counts the levels climbed. For example, if this element and its parent both
                // lack a Y and the grandparent has Y = 40 with VSpacing = 50, then depth = 2 and Y =
                // 40 + 100 = 140.
                while (curEl.FirstInput != null && curEl.FirstInput.rect.Y == SFCEditorControl.Uninitialised && (depth < 50))
                {
                    depth++;
                    curEl = curEl.FirstInput;
                }
                if (depth >= 50)
                {
                    rect.Y = 0;
                    // An early return is fine here because this is the last fix-up step.
                    return;
                }
                if (curEl.FirstInput != null)
                {
                    rect.Y = curEl.FirstInput.rect.Y + (Editor.serializableData.Defaults.VSpacing * depth);
                }
            }
        }

		/// <summary>
		/// Move location the element (offset the rectangle)
		/// </summary>
		/// <param name="xOffset">Horizontal Offset</param>
		/// <param name="yOffset">Vertical Offset</param>
		public virtual void Move(int xOffset, int yOffset)
		{
			rect.Offset(xOffset,yOffset);
		}

		/// <summary>
		/// Move this element and all elements below it. Normally this operation is performed
		/// by Tidy -> Fit Elements to block, we just need to know how much to move the outputs
		/// so we can fit the block in its container. This operation is recursive and should
		/// only move outputs.
		/// </summary>
		/// <param name="pos">The movedown amount</param>
		/// <param name="elMovedDown">The element that precipitated the move</param>
		public void MoveBelow(SFCElement elMovedDown, Point pos)
		{
			// Ignore if it was not moved down
			if (AlreadyProcessedCount > NumInputs || elMovedDown == null)
			{
				return;
			}
			AlreadyProcessedCount++;

			Rectangle elMovedDownSpacing = elMovedDown.GetDiagramSpacingRect();

			// Move down if we overlap
			if (elMovedDownSpacing.Top <= rect.Bottom + pos.Y && elMovedDownSpacing.Bottom >= rect.Top)
			{
				this.rect.Offset(pos);
			
				// If it's a step, move its actions too.
				if (this is SFCStep)
				{
					SFCStep step = (SFCStep)this;
					// Actions are placed relative to the step, so they have to follow the step's
					// new position.
					step.RepositionActions();
				}

				// Recursively check our outputs to see if they should be moved down
				foreach (SFCElement el in Outputs)
				{
					el.MoveBelow(this, pos);
				}
			}
		}
	
        /// <summary>
        /// Resize the element to the default size
        /// </summary>
        internal void ResetToDefaultSize()
        {
            rect.Size = DefaultSize;
        }


        internal virtual void CentreOn(int xPos)
        {
        }

        protected void CentreOnNormally(int xPos)
        {
            Location = new Point(xPos - rect.Width / 2, Location.Y);
        }
        
        /// <summary>
        /// IsDescendant is a depth-first search. LoopCount marks elements already visited, so
        /// callers must clear it (Editor.ClearLoopTestCounts) first. Otherwise an earlier search
        /// leaves branches unvisited and the result comes back false.
        /// </summary>
        internal virtual bool IsDescendant(SFCElement elStart, SFCElement elTarget)
        {
            foreach (SFCElement el in Outputs)
            {
                if (el == elTarget)
                {
                    return true;
                }
                else if (el != elStart && el.LoopCount == 0)
                {
                    el.LoopCount++;
                    if (el.IsDescendant(elStart, elTarget))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// numPaths counts each way to reach elTarget, and it accumulates into the caller's
        /// variable. PathsLoopCount marks visited elements, so Editor.ClearPathCounts must run
        /// first. The walk does not go past elStart again.
        /// </summary>
        internal virtual bool CountPathsTo(SFCElement elStart, SFCElement elTarget, ref int numPaths, bool StopAtJumps)
        {
            foreach (SFCElement el in Outputs)
            {
                if (el == elTarget)
                {
                    numPaths++;
                }
                else if (el != elStart && el.PathsLoopCount == 0)
                {
                    // With StopAtJumps set, a transition drawn as a jump ends the walk, so paths
                    // that only exist through jumps are not counted.
                    if (!StopAtJumps || !el.ShowAsJump || !(el is SFCTransition))
                    {
                        el.PathsLoopCount++;
                        el.CountPathsTo(elStart, elTarget, ref numPaths, StopAtJumps);
                    }
                }
            }
            return (numPaths > 0);
        }

        /// <summary>
       /// Prepare this Element for alignment
       /// </summary>
        internal virtual void TidyHeight() 
		{
			// Set Height of Element
            rect.Height = Editor.ElementHeight;
		}

		internal virtual void TidyWidth()
		{
		}
		
        /// <summary>
        /// Tidy the current element 
        /// </summary>
        /// <param name="elStart"> naked start element</param>
        /// <param name="elAbove"> the parent of this element</param>
        /// <param name="xPos">the X where we are going to draw the first element</param>
        /// <param name="selectedOnly">only tidy selected elements, only valid for swap modes</param>
        public virtual void TidyPosition(SFCElement elStart, SFCElement elAbove, int xPos, 
            bool selectedOnly)
        {
            // In selected-only mode, unselected elements are still walked so that their
            // descendants get tidied, but they are not moved.
            bool boolShouldMove = !selectedOnly || Selected;
            TidyHeight();
	        
			// This return stops the walk when it comes back to the start element or to itself
			// through a loop.
			if (this == elAbove || (this == elStart && elAbove != null))
	        {
		        return;
	        }

	        // The guard allows up to 10 extra visits past the input count, because convergences
	        // and loops legitimately revisit elements.
	        if (AlreadyProcessedCount > NumInputs + 10)
	        {
                // We are processing too many times. Real infinite loop is about 20+ times after the 
                // AlreadyProcessedCount > NumInputs though the first 10 are harmless.
		        return;
	        }

            AlreadyProcessedCount++;
            if (Convergence)
            {
                // Paths are counted only on the first visit. Later visits compare against this
                // count to tell real branch arrivals from loop-back arrivals.
                if (AlreadyProcessedCount == 1)
                {
                    Editor.ClearPathCounts();
                    numPathsFromStartToThis = 0;
                    // Stop counting at a jump!
                    elStart.CountPathsTo(elStart, this, ref numPathsFromStartToThis, true);
                }
                if (AlreadyProcessedCount > numPathsFromStartToThis)
                {
                    Editor.ClearLoopTestCounts();
                    if (IsDescendant(this, elAbove))
                    {
                        /* We are dealing with a converging branch that also has a loop back connection.
                         * That means we have already positioned this element before using the other path 
                         * to it (i.e. AlreadyProcessedCount should have been showing that we hit here numPathsFromStartToThis times)
                         * but the AlreadyProcessedCount shows that we have arrived here N times e.g. 2. One of these counts is from the 
                         * loop back path and the other from pressing on. To position this element properly, we should ignore it, so
                         * the other branches that push into this convergence cause it to move properly. If we move it, the loopback branch
                         * will position things incorrectly, by overlapping
                         */
                        return;
                    }
                }

            }
	        
	        // Convergences are resized only after their first visit, when more than one input has
	        // a position to fit. Divergences are resized every time. After resizing, a convergence
	        // takes the x of its output connector, so the branch below centres under the bar.
	        if (Convergence && AlreadyProcessedCount > 1 || Divergence)
	        {
		        // Reset divergences and convergences so the inputs/outputs line up properly
		        ResetToDefaultSize();
		        ResizeToFitInputConnectors();
		        if (Convergence)
		        {
			        Point Centre = ConnectionPt(ConnectionPtType.NewOutput, null);
			        xPos = Centre.X;
		        }
	        }	

	        if (boolShouldMove)
	        {
		        if (elAbove != null)
		        {
                    // Now calculate where we are going to go below it, as determined by the parent's bottom connector
                    // Note the parent's output connection should always be at the bottom left of the rectangle
                    Point elAboveOut = elAbove.ConnectionPt(ConnectionPtType.NewOutput, null);
			        // Find out the lowest element above us
			        foreach (SFCElement el in Inputs)
			        {
				        if (Convergence && AlreadyProcessedCount > numPathsFromStartToThis)
                        {
                            Editor.ClearLoopTestCounts();
				            if (IsDescendant(this, el))
				            {
                            /* We are dealing with a converging branch that also has a loop back connection.
                             * That means we have already positioned this element before using the other path 
                             * to it (i.e. AlreadyProcessedCount should have been showing that we hit here numPathsFromStartToThis times)
                             * but the AlreadyProcessedCount shows that we have arrived here N times e.g. 2. One of these counts is from the 
                             * loop back path and the other from pressing on. To position this element properly, we should ignore it, so
                             * the other branches that push into this convergence cause it to move properly. If we move it, the loopback branch
                             * will position things incorrectly, by overlapping
                             */
					            continue;
				            }
                        }

				        // Only inputs that have already been placed push this element down. This
				        // element goes below the lowest of them, so all branches meet under the
				        // deepest one.
				        if (el.AlreadyProcessedCount > 0)
				        {
					        int Bottom = elAboveOut.Y;
					        
					        // Calculate Pt for Bottom of input element
					        Rectangle r = el.GetDiagramSpacingRect();
					        if (Bottom < (r.Bottom))
					        {
						        r = el.GetDiagramSpacingRect();
						        elAboveOut.Y = r.Bottom;
					        }
				        }
			        }
                    int nextY = elAboveOut.Y + Editor.VerticalSpacing;
                    // Use input x value for horizontal location (this might need checking)
                    this.Location = new Point(xPos, nextY);
                    // A negative xPos means the caller had no column to give, so the current X is
                    // kept.
                    if (xPos < 0)
                    {
                        xPos = this.Location.X;
                    }
                    this.CentreOn(xPos);
                    if (this is SFCStep)
                    {
                        SFCStep step = (SFCStep)this;
                        step.RepositionActions();
                    }
                }
		        else if (this is SFCTransition || this is SFCStep)
		        {
			        // A root element keeps its own position. Only its centre is handed to its
			        // outputs as their column.
			        xPos = Location.X + Size.Width/2;
		        }
		        else
		        {
			        xPos = Location.X + Editor.ElementWidth/2;
		        }
	        }

            // A convergence is visited once for each path. Its outputs wait until the last path
            // has arrived, so they are laid out only once, from the final position.
            if (this.Convergence && this.AlreadyProcessedCount < numPathsFromStartToThis)
            {
                // We are processing a convergence branch before all its inputs have been located properly.
                return;
            }

            if (NumOutputs > 0)
            {
                // Nothing after a jump is laid out from here. The jump target is positioned by its
                // own path.
                if (ShowAsJump && this is SFCTransition)
                {
                    // we should not go and process the elements after a jump
                    TidyWidth();
                    return;
                }
                if (NumOutputs == 1)
                {
                    FirstOutput.TidyPosition(elStart, this, xPos, selectedOnly);
                }
                else
                {
                    // Decide whether the outputs are tidied in their stored order
                    // or from left to right
                    bool outputInTidyOrder = true;
                    if (!this.Editor.TidyDivergenceBranchOrder && this is SFCDivergence && NumOutputs > 1)
                    {
                        SFCDivergence div = this as SFCDivergence;
                        if (div != null)
                            outputInTidyOrder = div.UseDefaultPrecedence;
                    }
                    // The SortedList keys fix the order in which branches are laid out, from left
                    // to right. In stored order the keys are 0, 1, 2 and so on.
                    SortedList outputList = new SortedList();
                    int key = 0;
                    foreach (SFCElement el in Outputs)
					{
						if (outputInTidyOrder)
							outputList.Add(key++, el);
						else
						{
							// Use the X of each output as the key to ensure we tidy up
							// and draw in left to right order. We need to check the
							// preferred position and ensure we don't overlap
							int nextKey = el.Location.X;
							// Two outputs at the same X would collide on the key, so the key is
							// bumped. For example, outputs at X = 100 and X = 100 get keys 100 and
							// 101.
							while (outputList.ContainsKey(nextKey))
                            {
								nextKey++;
							}
							outputList.Add(nextKey, el);
						}
					}
					for (int i = 0; i < outputList.Count; i++)
					{
						SFCElement el = (SFCElement)outputList.GetByIndex(i);
						el.TidyPosition(elStart, this, xPos, selectedOnly);
						if (NumOutputs > 1)
						{
                            Rectangle rect = el.GetDiagramSpacingRect();
							// The descendant walk uses LoopCount, so it has to be cleared before
							// each branch is measured.
							Editor.ClearLoopTestCounts();
							int divConvCount = 0;
							int ssDivConvCount = 0;
							int numElementsProcessed = 0;
							// The next branch starts to the right of everything the current branch
							// contains. For example, if the branch's right edge is 300 and the
							// next output is 80 wide, the next branch is centred at 340.
							Rectangle descendantRect = el.GetDescendantDiagramSpacingRect(this, Location.Y, ref rect, ref divConvCount, ref ssDivConvCount, ref numElementsProcessed);

							// Position the next child based on current element X and width
                            xPos = descendantRect.Right;
                            if ((i < outputList.Count - 1))
							{
								SFCElement nextEl = (SFCElement)outputList.GetByIndex(i + 1);
                                int lastWidth = nextEl.Size.Width; 
								xPos += (lastWidth / 2);
							} 
							else
							{
								xPos += Editor.HorizontalSpacing / 2;
							}
						}
					}
                }
            }

            // Remember the width of the bar
            TidyWidth();
        }
		
        internal void RecalcLeftmostInput()
        {
            // The large starting x means any real input beats it. Jump inputs are ignored. With no
            // inputs left, LeftmostInput becomes null.
            int x = 9999999;
            SFCElement elLeftMost = null;
            foreach (SFCElement el in Inputs)
            {
                if (el != null && !el.ShowAsJump)
                {
                    if (el.Location.X < x)
                    {
                        elLeftMost = el;
                        x = el.Location.X;
                    }
                }
            }
            LeftmostInput = elLeftMost;
		}

		internal void RecalcLeftmostOutput()
		{
			int x = 9999999;
			SFCElement elLeftMost = null;
			foreach (SFCElement el in Outputs)
			{
				if (el.Location.X < x)
				{
					elLeftMost = el;
					x = el.Location.X;
				}
			}
			LeftmostOutput = elLeftMost;
		}

		internal virtual void ResizeToFitConnectors()
		{
			ResizeToFitInputConnectors();
			ResizeToFitOutputConnectors();
		}
					
		internal virtual void ResizeToFitInputConnectors()
		{
            if (Editor == null)
            {
                return;
            }

            int Xoffset;
			int Yoffset;
			// First align it to the leftmost input (if there is one)
			if (LeftmostInput != null)
			{
				// The bar is first snapped to a column of ElementWidth centred on the leftmost
				// input. The rectangle is copied from that input, so the heights match before the
				// bar is widened.
				Xoffset = LeftmostInput.Centre.X - Editor.ElementWidth/2;
				Yoffset = Location.Y;
				// So we definitely line up with it
				rect = LeftmostInput.Rect;
                rect.Width = Editor.ElementWidth;
				Location = new Point(Xoffset, Yoffset);
			}	
			// Now make sure we are wide enough for all our inputs as well
			int numRealInputs = 0;
			foreach (SFCElement el in Inputs)
			{
                // Jump inputs do not widen the bar. Each real input needs half an ElementWidth of
                // bar on either side of its centre.
                if (!el.ShowAsJump)
                {
                    numRealInputs++;
                    int pos = el.Centre.X - Editor.ElementWidth / 2;
                    int posRight = el.Centre.X + Editor.ElementWidth / 2;
                    
                    if (posRight > Rect.Right)
                        rect.Width = Rect.Width + (posRight - Rect.Right);
                    if (pos < Rect.Left)
                    {
                        rect.Width = Rect.Width + (Rect.Left - pos);
                        rect.X = pos;
                    }
                }
			}
			// A convergence whose inputs are all jumps would have no width to fit to, so it
			// centres one ElementWidth over its first output instead.
			if (Convergence && numRealInputs == 0 && FirstOutput != null)
			{
				rect.X = FirstOutput.Centre.X - Editor.ElementWidth/2;
				rect.Width = Editor.ElementWidth;
			}
		}

		internal virtual void ResizeToFitOutputConnectors()
		{
            if (Editor == null)
            {
                return;
            }
            foreach (SFCElement el in Outputs)
			{
				int pos = el.Centre.X - Editor.ElementWidth/2;
                int posRight = el.Centre.X + Editor.ElementWidth / 2;
				
                if (posRight > Rect.Right)
					rect.Width = Rect.Width + (posRight - Rect.Right);
                if (pos < Rect.Left)
				{
					rect.Width = Rect.Width + (Rect.Left - pos);
					rect.X = pos;
				}
			}
		}

        internal virtual Rectangle GetWireSpacingRect()
        {
            return GetVisibleRect();
        }

        internal virtual Rectangle GetDescendantDiagramSpacingRect(SFCElement StartEl, int StartYPos, 
			ref Rectangle SpacingRect, ref int DivConvCount, ref int SSDivConvCount, ref int NumElementsProcessed)
		{
			// LoopCount makes each element count once per measurement, even in loops. The caller
			// clears it before each branch.
			if (this.LoopCount > 0)
			{
				return SpacingRect;
			}
			
			// Increment our loop count, to prevent us from spacing the same path multiple times
			LoopCount++;

			// Quick check to see if we are positioned after the start, if not ignore out whole branch
			if ((this.Location.Y) < StartYPos)
			{
				return SpacingRect;
			}
	
			// Check if we have reached the start
			if (this == StartEl && NumElementsProcessed > 0)
			{
				return SpacingRect;
			}

			// Increment the number of elements we have processed
			NumElementsProcessed++;
			
			// If we are at a new convergence that was going to close this branch, close it now
			if (StartEl is SFCDivergence && DivConvCount == 0 && this is SFCConvergence || 
				StartEl is SFCSSDivergence && SSDivConvCount == 0 && this is SFCSSConvergence)
			{
                /* This is a new convergence and it will close off the current branch being considered.
                 * However we need to check if there is another input to the convergence that will
                 * not be closed off by the current branch. If there is we should not end this branch. We 
                 * know there will only be two paths between a divergence and a convergence
                 */
                int numPaths = 0;
                Editor.ClearPathCounts();
                StartEl.CountPathsTo(StartEl, this, ref numPaths, false);
                if (numPaths > 1)
                {
                    return SpacingRect;
                }
			}	
			
			// Monitor how many levels of divergence and convergence pairs we are within
			if (this is SFCDivergence)
			{
				DivConvCount++;
			}
			else if (this is SFCConvergence)
			{
				DivConvCount--;
			}
			else if (this is SFCSSDivergence)
			{
				SSDivConvCount++;
			}
			else if (this is SFCSSConvergence)
			{
				SSDivConvCount--;
			}
			
			// Now do our stuff and accumulate into the Bbox
            // Next determine the position and space occupied by this element
            if (!Convergence && !Divergence)
			{
				Rectangle r = GetDiagramSpacingRect();
                SpacingRect = Rectangle.Union(SpacingRect, r);
			}
			// Now search all our descendants as well
            foreach (SFCElement el in Outputs)
			{
				el.GetDescendantDiagramSpacingRect(StartEl, StartYPos, 
					ref SpacingRect, ref DivConvCount, ref SSDivConvCount, ref NumElementsProcessed);
			}
			
            // We should now have the accumulated descendants Bbox
            return SpacingRect;
        }

        virtual internal Rectangle GetDiagramSpacingRect()
        {
            // Next determine the position and space occupied by this element
            Rectangle r = Rect;
            // Only the width is padded. The gap is added on the right, so neighbouring branches
            // keep HorizontalElementGap apart.
            r.Width = Rect.Width + Editor.HorizontalElementGap;
            return r;
        }

        internal virtual Point ConnectionPt(ConnectionPtType type, SFCElement dest)
        {
	        int Xpos = Centre.X;
	        int Ypos = Rect.Top;
            // Bars are wired from the centre of their first column, or from the centre of the
            // destination when one is given, so a wide bar keeps vertical wires.
            if (this.Convergence || this.Divergence)
            {
                // This ensures we draw the wire from the middle
                if (dest == null || type == ConnectionPtType.NewOutput)
                    Xpos = Rect.Left + Editor.ElementWidth / 2;
                else
                    Xpos = dest.Centre.X;
            }
	        switch (type)
	        {
            case ConnectionPtType.Input:
		        Ypos = this.GetVisibleRect().Top;
		        break;

	        case ConnectionPtType.Output:
		        Ypos = this.GetVisibleRect().Bottom;
		        break;

	        case ConnectionPtType.NewInput:
		        // A new input on a convergence goes one HorizontalSpacing to the right of the
		        // rightmost existing input's output point.
		        if (Convergence && NumInputs > 0)
		        {
                    // Work out the max right value
			        foreach (SFCElement input in Inputs)
			        {
				        int pos = input.ConnectionPt(ConnectionPtType.Output, null).X;
				        if (pos > Xpos)
				        {
					        Xpos = pos;
				        }
			        }
                    // Add a gap to find the next connector position
			        Xpos += Editor.HorizontalSpacing;
		        }
		        break;

	        case ConnectionPtType.NewOutput:
		        // A new divergence branch goes to the right of the rightmost branch's spacing box,
		        // plus half of the new element's padded width, with at least half of
		        // HorizontalSpacing. For example, if the box right edge is 200, the new element is
		        // 80 wide, the gap is 20 and the spacing is 60, the point is at 200 + 50 = 250.
		        if (Divergence && Outputs.Count > 0)
		        {
			        // Find end of last output branch, and use that to determine our position
			        SFCElement RightmostOutput = this.RightmostOutput;
			        Rectangle r = RightmostOutput.GetDiagramSpacingRect();
			        Xpos = r.Right;
			        if (dest != null)
			        {
                        // Calculate values based on proposed input element
				        int width = dest.Size.Width + Editor.HorizontalElementGap;
				        if (width < Editor.HorizontalSpacing)
				        {
					        width = Editor.HorizontalSpacing;
				        }
                        Xpos += (width / 2);
			        }
			        else
			        {
                        Xpos += Editor.HorizontalSpacing / 2;
			        }
		        }
		        Ypos = this.Rect.Bottom;
		        break;

	        case ConnectionPtType.StretchyInput:
		        Ypos = this.GetVisibleRect().Top;
		        break;

	        case ConnectionPtType.StretchyOutput:
		        Ypos = this.GetVisibleRect().Bottom;
		        break;

	        }
	        return new Point(Xpos, Ypos);
        }

        internal virtual void FinishedResize()
        {
            if (Editor.SnapToGrid)
            {
                // The width rounds to the nearest multiple of twice the grid, so the centre still
                // lands on the grid. For example, with grid 10, a width of 95 becomes 105 / 20 *
                // 20 = 100. The height rounds to the nearest grid step, so 44 becomes 40.
                this.rect.Width = ((Rect.Width + Editor.GridSize) / (Editor.GridSize * 2) * (Editor.GridSize * 2));
                this.rect.Height = ((Rect.Height + Editor.GridSize / 2) / Editor.GridSize * Editor.GridSize);
            }
            if (this.NumOutputs > 0)
            {
                Rectangle rect = this.GetDiagramSpacingRect();
                Rectangle next = this.FirstOutput.GetDiagramSpacingRect();
                // If the resized element now overlaps its output, that chain is pushed down by
                // exactly the overlap.
                if (rect.IntersectsWith(next))
                {
                    // Generally want to make sure we never go over our target when snapping
                    Point offset = new Point(0, rect.Bottom - next.Top);
                    if (offset.Y > 0 && this.FirstOutput != null)
                    {
                        this.FirstOutput.MoveBelow(this, offset);
                    }
                }
            }
        }

        internal virtual void Resize(Point pt)
        {
            switch (resizingDirection)
            {
                case ResizingDirection.Right:
					Size = new Size(pt.X - Location.X, Size.Height);
					break;

				case ResizingDirection.Down:
					Size = new Size(Size.Width, pt.Y - Location.Y);
					break;

				case ResizingDirection.Left:
					// The left and top edges are measured against the drag start and the original
					// size, so the opposite edge stays fixed while the cursor moves.
					Size = new Size(origSize.Width + (dragStart.X - pt.X), Size.Height);
					Location = new Point(pt.X, Location.Y);
					break;

				case ResizingDirection.Up:
					Size = new Size(Size.Width, origSize.Height + (dragStart.Y - pt.Y));
					Location = new Point(Location.X, pt.Y);
                    break;

				case ResizingDirection.BottomRight:
					Size = new Size(pt.X - Location.X, Size.Height);
					Size = new Size(Size.Width, pt.Y - Location.Y);
					break;

				case ResizingDirection.BottomLeft:
					Size = new Size(Size.Width, pt.Y - Location.Y);
					Size = new Size(Size.Width + (Location.X - pt.X), Size.Height);
					Location = new Point(pt.X, Location.Y);
					break;

				case ResizingDirection.TopLeft:
					Size = new Size(Size.Width, origSize.Height + (dragStart.Y - pt.Y));
					Location = new Point(Location.X, pt.Y);
					Size = new Size(Size.Width + (Location.X - pt.X), Size.Height);
					Location = new Point(pt.X, Location.Y);
					break;

				case ResizingDirection.TopRight:
					Size = new Size(Size.Width, origSize.Height + (dragStart.Y - pt.Y));
                    Location = new Point(Location.X, pt.Y);
					Size = new Size(pt.X - Location.X, Size.Height);
					break;
            }

			// The size is clamped to 5 pixels after every direction, so dragging past the opposite
			// edge cannot give a zero or negative size.
			if (Size.Width < 5)
			{
				Size = new Size(5, Size.Height);
			}
			
			if (Size.Height < 5)
			{
				Size = new Size(Size.Width, 5);
			}
        }

		#region Autoposition/validation/etc
        
        /// <summary>
        /// Rescale it
        /// </summary>
        internal virtual void Rescale(Point origin, Size newCellSize, Size oldCellSize)
        {
			// Check sizes and only redo if different
            if (newCellSize != oldCellSize)
			{
                // The centre is scaled about the origin. For example, with origin 0, centre 150
                // and cells going from 10 to 20, the new centre is 300. The element is then
                // recentred on it, because truncating the width would otherwise shift it.
                int newCentre = (Centre.X - origin.X) * newCellSize.Width / oldCellSize.Width + origin.X;

                rect.Width = Rect.Width * newCellSize.Width / oldCellSize.Width;
                // The height always returns to ElementHeight rather than being scaled.
                rect.Height = Editor.ElementHeight;
                rect.Location = new Point(
                    ((Location.X - origin.X) * newCellSize.Width / oldCellSize.Width + origin.X),
                    ((Location.Y - origin.Y) * newCellSize.Height / oldCellSize.Height + origin.Y));
				if (Centre.X != newCentre)
				{
					CentreOn(newCentre);
				}
			}
        }
        
        internal virtual void SnapToGrid(int gridSize)
        {
            if (Editor.SnapToGrid) 
            {
                int oldCentre = Centre.X;
                // The width is rounded as in FinishedResize, then the element is recentred on its
                // old centre before the location snaps to the nearest grid point.
                this.rect.Width = ((Rect.Width + gridSize) / (gridSize * 2) * (gridSize * 2));
                CentreOn(oldCentre);
                int offsetY = ((Location.Y + gridSize / 2) / gridSize * gridSize);
                int offsetX = ((Location.X + gridSize / 2) / gridSize * gridSize);
                if (offsetX != Location.X || offsetY != Location.Y)
                {
                    this.Location = new Point(offsetX, offsetY);
                }
            }
        }

		internal virtual bool AddBelow(SFCElement el)
		{
			if (Editor == null || el == null)
			{
				return false;
			}
			if (!CanConnectFrom(el))
			{
				return false;
			}			

			// The new element goes one VerticalSpacing below the connector point of el and is
			// centred on it by ElementWidth.
			Point Pt = el.ConnectionPt(ConnectionPtType.NewOutput, null);
			Location = new Point(Pt.X - (Editor.ElementWidth/2), Pt.Y + Editor.VerticalSpacing);
			Editor.CreateWire(el, this);
			return true;
		}
		   
		internal virtual bool AddAbove(SFCElement el)
		{
			if (Editor == null || el == null)
			{
				return false;
			}
			if (!CanConnectTo(el))
			{
				return false;
			}

			Point inPt = el.ConnectionPt(ConnectionPtType.NewInput, null);
			// Y is clamped to 0 so that an element added above one near the top stays on the
			// surface.
			int inputY = Math.Max(inPt.Y - Rect.Height - Editor.VerticalSpacing, 0);
			Point newloc = new Point(inPt.X - (Editor.ElementWidth/2), inputY);
			if (el.Convergence)
			{
                // Above a convergence, the new element steps right by HorizontalSpacing until it
                // no longer lands on an existing element.
                while (Editor.HitTest(newloc, null, false) != null)
                {
					newloc.X += Editor.HorizontalSpacing;
				}
			}
			Location = newloc;
			Editor.CreateWire(this, el);
			return true;
		}
        
		protected void SetTrackerLocation()
        {
            tracker.Location = Location;
            tracker.Size = Size;
        }

		internal void DrawSelectionRect(Graphics g)
		{
			if (Editor == null)
			{
				return;
			}
			if (!this.Visible)
			{
				return;
			}
            SetTrackerLocation();
            if (Editor.currentElement == this && !Editor.ReadOnly)
            {
                tracker.drawHandles = true;
            }
            else
            {
                tracker.drawHandles = false;
            }
            tracker.Paint(g);
        }

	    public bool HitTest(System.Drawing.Point pt)
        {
            return (Visible && rect.Contains(pt));
		}

	    public bool HitTest(System.Drawing.Point pt, bool useSpacingRect)
	    {
		    if (Visible)
		    {
			    // This variant tests the padded spacing rectangle. The gap to the right counts as
			    // a hit.
			    return this.GetDiagramSpacingRect().Contains(pt);
		    }	
		    return false;
	    }
         
		internal virtual ResizingDirection GetResizeDirection(Point pt)
		{
			if (Editor == null)
			{
				return ResizingDirection.None;
			}
            // The editor's shared tracker is moved onto this element just for the test, so its
            // position afterwards is that of the last element queried.
            Editor.tracker.Size = Size;
            Editor.tracker.Location = Location;
            ResizingDirection dir = Editor.tracker.GetResizeDirection(pt);
			return dir;
		}

		
		
		#endregion

		#region Validation Functions and so forth
		
		/// <summary>
		/// Gets the position of the sub element
		/// </summary>
		/// <param name="subEl">The Sub Element</param>
		/// <param name="loc">The Location</param>
		/// <param name="size">The Size</param>
		/// <returns>Success or Failure</returns>
		internal virtual bool GetSubElPos(SFCSubElement subEl, ref Point loc, ref Size size)
		{
			return false;
		}

		/// <summary>
		/// Check if the specifed text is a keyword
		/// </summary>
		/// <param name="text">the string to check</param>
		/// <returns>true if the text is a keyword</returns>
		internal virtual bool IsKeyword(string text)
		{
			if (Editor == null)
			{
				MessageBox.Show(new System.Resources.ResourceManager(typeof(SFCEditorControl)).GetString("SFCCheckFailed"));
				return false;
			}			
			return Editor.IsKeyword(text);
		}

        /// <summary>
        /// Uses SFCEditorControl to examine IEC identifiers.
        /// </summary>
        /// <param name="name">Identifier to be evaluated</param>
        /// <param name="errorMessage">Outputs error message based on validation type</param>
        /// <param name="validateUsingContainer">Is this process concerned about this identifier being unique
        /// in the collection of Steps and Transition used by the SFCEditorControl?</param>
        /// <param name="validationType">Validation Type</param>
        /// <returns>True if identifier is conformant (valid).</returns>
        internal virtual bool IsValidName(string name, ref string errorMessage, bool validateUsingContainer, 
            ValidationType validationType)
        {
            if (Editor == null)
            {
                return true;
            }
            return Editor.IsValidName(name, ref errorMessage, validateUsingContainer, validationType);
        }

        /// <summary>
        /// Get the validation errors from this element
        /// </summary>
        /// <param name="errorMsg">Error Message to display</param>
        /// <returns>The number of validation errors</returns>
		internal virtual int GetValidationErrors(out string errorMsg)
		{
			int numErrors = 0;
			string fullName = this.FullName() + " - ";
			errorMsg = "";
			
            // Check Inputs			
			if (NumInputs < MinInputs)
			{
                numErrors++;
                errorMsg += fullName + Editor.GetResourceString("ElementNoInput") + "\n";
			}
			else if (NumInputs > MaxInputs)
			{
                numErrors++;
                errorMsg += fullName + Editor.GetResourceString("ElementTooManyInputs") + "\n";
			}
			
			// Check Outputs
			if (Outputs.Count < MinOutputs)
			{
                numErrors++;
                errorMsg += fullName + Editor.GetResourceString("ElementNoOutput") + "\n";
			}
			else if (Outputs.Count > MaxOutputs)
			{
                numErrors++;
                errorMsg += fullName + Editor.GetResourceString("ElementTooManyOutputs") + "\n";
			}

			// And return error count
			return numErrors;
		}

			
		/// <summary>
		/// Checks if subElement is valid
		/// </summary>
		/// <param name="subEl">subElement</param>
		/// <param name="text">text to check</param>
		/// <returns>true if subelement is valid</returns>
		internal virtual bool ValidateSet(SFCSubElement subEl, string text)
		{
			return true;
		}        

		internal virtual void StartDragging(ResizingDirection direction, Point pt)
		{
			this.resizingDirection = direction;
			this.origSize = this.Size;
			this.dragStart = pt;
		}
        
		#endregion
        
		#region Edit Stuff
		internal virtual bool Edit()
		{
			return false;
		}

		internal virtual bool CanEdit()
		{
			return false;
		}

		internal virtual int FindNext(string text, int startIndex, bool matchCase, bool matchWholeWord)
		{
			return -1;
		}

        internal virtual int FindReplace(string oldText, string newText, int startIndex, bool matchCase, bool matchWholeWord, bool replaceAll, ref int numFound)
		{
			return -1;
		}
		/// <summary>
		/// Whitespace test for following method
		/// </summary>
		/// <param name="c">Character to check</param>
		/// <returns>true if character is whitespace</returns>
		internal static bool IsWhitespace(char c)
		{
			return char.IsWhiteSpace(c);
		}

		/// <summary>
		/// Finds textToFind within textToSearch, 
		/// matching case or not and matching whole word or not
		/// </summary>
		/// <param name="textToSearch">Text to search within</param>
		/// <param name="textToFind">Text to find within textToSerach</param>
		/// <param name="startIndex">Where to start the search in textToSearch</param>
		/// <param name="matchCase">Whether to match case or not</param>
		/// <param name="matchWholeWord">Whether to match the whole word or not</param>
		/// <returns>-1 if not found// otherwise the index within targetString where found</returns>
		internal static int FindIn(string textToSearch, string textToFind, int startIndex, 
		                           bool matchCase, bool matchWholeWord)
		{
			// Set up for not matching case
			if (!matchCase)
			{
				textToSearch = textToSearch.ToUpper();
				textToFind = textToFind.ToUpper();
			}
			// Without matchCase, both strings are upper-cased, so indexes still refer to the
			// original text only while upper-casing keeps the length.
			int Result = textToSearch.IndexOf(textToFind, startIndex);
			// Do whole word matching
			while (matchWholeWord && Result > -1)
			{
				// If not found at beginning or previous character
				// isn't whitespace, it has failed
				if (Result == 0 || IsWhitespace(textToSearch[Result - 1]))
				{
					// Footer failure is if did not fail the check
					// at the index + the length of the finding text
					if ((Result + textToFind.Length < textToSearch.Length) 
						&& !IsWhitespace(textToSearch[Result + textToFind.Length]))
					{
						// After a rejected hit, the search resumes one character further on, so
						// overlapping candidates are still tried.
						Result = textToSearch.IndexOf(textToFind, ++Result);
						continue;
					}
					// If not length of the found string from the end of the 
					// textToSearch and if not whitespace
					return Result;
                }
                else
                {
                    Result = textToSearch.IndexOf(textToFind, ++Result);
                }
			}
			return Result;
		}

        /// <summary>
        /// Finds textTofind within textToSearch and replaces it with
        /// textToReplaceWith
        /// </summary>
        /// <param name="textToSearch">textToSearch</param>
        /// <param name="textToFind">textToFind</param>
        /// <param name="textToReplaceWith">textToReplaceWith</param>
        /// <param name="startIndex">startIndex</param>
        /// <param name="matchCase">matchCase</param>
        /// <param name="matchWholeWord">matchWholeWord</param>
        /// <param name="numFound">numFound</param>
        /// <returns>result</returns>
        internal virtual int ReplaceIn(ref string textToSearch, string textToFind, string textToReplaceWith, 
            int startIndex, bool matchCase, bool matchWholeWord, ref int numFound)
        {
            // If not found or startIndex == -1, exit
            if (startIndex < 0)
			{
				return -1;
			}
            startIndex = FindIn(textToSearch, textToFind, startIndex, matchCase, matchWholeWord);
			// If not found, exit
            if (startIndex == -1)
            {
                return startIndex;
            }
            // Returns the index of the replacement. numFound counts replacements and accumulates
            // into the caller's value.
            string Result = textToSearch.Remove(startIndex, textToFind.Length);
			
			textToSearch = Result.Insert(startIndex, textToReplaceWith);
            numFound++;
            return startIndex;
        }
		#endregion

		internal virtual void OnDoubleClick(System.Drawing.Point pt)
		{
			Edit();
		}
		
		internal virtual bool OnMouseDown(MouseEventArgs e, Point pt)
		{
			return false;			
		}

        #region ST Code Generation
        public virtual string 
			ToST(int Priority)
		{
			return null;
		}

        public virtual string 
			ElementListToST(ArrayList list)
		{
			string Result = null;
			int Count = 0;
			// Returns null for an empty list. A single step gives its bare name, and several give
			// "(S1,S2)". Anything that is not a step is written inline as an error marker.
			if (list.Count > 1)
			{
				Result += "(";
			}
			foreach (SFCElement el in list)
			{
				if (el is SFCStep)
				{
					SFCStep step = (SFCStep)el;
					Result += step.Name;
				}
				else if (el != null)
				{
					Result += "*Error - previous element is ";
					Result += el.ToString();
					Result += "*";
				}
				if (Count < (list.Count - 1))
				{
					Result += ",";
				}
				Count++;
			}
			if (list.Count > 1)
			{
				Result += ")";
			}
			return Result;
		}
		#endregion
		
#region drawing
        internal void Invalidate()
        {
            // The rectangle is scaled to the zoom first, then shifted by the scroll offset, which
            // is negative when scrolled, into client coordinates.
            Rectangle r = Editor.ScaleValue(rect);
            r.X += Editor.AutoScrollPosition.X;
            r.Y += Editor.AutoScrollPosition.Y;
            Editor.Invalidate(r);
        }

        internal virtual void Paint(Graphics g)
        {
        }

        internal virtual void DrawJumps(Graphics g)
        {
        }
#endregion

    }
}
