/*
 * Serves as the editor control's entry points for a host application and as its keyboard handler.
 * Font settings flow from SetFont into SetSizes, which derives every element and spacing dimension
 * from one cell size and rescales existing elements when that size changes. Lookup, creation,
 * export and validation methods let the host drive the chart by element name. KeyMapping sends
 * each key to MonitorKeys when ReadOnly and to EditKeys otherwise; keyboard moves then call
 * ScrollOn to keep the affected elements in view. Selections reach the host through
 * selElementHandler, with LastSelElement, LastSelElName and nBlock shared between OnSelElement and
 * the action-block selectors to suppress repeated notifications.
 */
namespace SFCEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Drawing.Text;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;

    public partial class SFCEditorControl : UserControl, ComClass1Interface
    {

        /// <summary>
        /// Takes the fields of a Win32 LOGFONT as separate arguments and turns them into the
        /// editor's text font. A LOGFONT conversion is tried first; if it throws, a Font is built
        /// from the face name, a point size and style flags. On success the font becomes textFont
        /// plus an 80% smallTextFont, is applied to both editing controls and drives a new cell
        /// size through SetSizes. If both attempts fail the user sees the FontError message and the
        /// current fonts stay as they were.
        /// </summary>
        public void SetFont(int height, int width, int escapement, int orientation, int weight, short italic, short underline, short strikeOut, short charSet, short outPrecision, short clipPrecision, short quality, short pitchAndFamily, string faceName)
        {

            // fontSet records whether FromLogFont succeeded; newFont stays null when both paths
            // fail, and that null skips every font update at the end.
            bool fontSet = false;
            Font newFont = null;

            // Short arguments are narrowed to bytes here, so only their low 8 bits survive: an
            // italic value of 300 would be stored as 44.
            LOGFONT lf = new LOGFONT();
            lf.lfHeight = height;
            lf.lfWidth = width;
            lf.lfEscapement = escapement;
            lf.lfOrientation = orientation;
            lf.lfWeight = weight;
            lf.lfItalic = (byte)italic;
            lf.lfUnderline = (byte)underline;
            lf.lfStrikeOut = (byte)strikeOut;
            lf.lfCharSet = (byte)charSet;
            lf.lfOutPrecision = (byte)outPrecision;
            lf.lfClipPrecision = (byte)clipPrecision;
            lf.lfQuality = (byte)quality;
            lf.lfPitchAndFamily = (byte)pitchAndFamily;
            lf.lfFaceName = faceName;

            try
            {
                // The character set is replaced by the fixed value 4 just before conversion, so
                // the charSet argument copied above does not reach the font built on the next
                // line.
                lf.lfCharSet = 4;
                // Any exception from the conversion is swallowed, leaving fontSet false so the
                // fallback below runs.
                newFont = Font.FromLogFont(lf);
                fontSet = true;
            }
            catch (Exception)
            { }

            if (!fontSet)
            {
                try
                {
                    // Constructing a FontFamily throws ArgumentException for a face name that is
                    // not installed, so this line only checks that the face exists and sends an
                    // unknown face straight to the error message.
                    new FontFamily(faceName).Dispose();
                    FontStyle style = 0;
                    // The Graphics object is created only to read the screen's vertical DPI and is
                    // disposed as soon as the size is computed.
                    Graphics g = CreateGraphics();
                    // Converts a negative LOGFONT pixel height to points: a height of -16 at 96
                    // DPI gives 16 * 72 / 96 = 12 points. A positive height gives a negative size,
                    // which the Font constructor rejects, so that case also ends in the error
                    // message.
                    float fontSize = ((float)-height) * 72f / g.DpiY;
                    g.Dispose();
                    if (weight >= 700) // FW_BOLD
                        style |= FontStyle.Bold;
                    if (italic != 0)
                        style |= FontStyle.Italic;
                    if (strikeOut != 0)
                        style |= FontStyle.Strikeout;
                    if (underline != 0)
                        style |= FontStyle.Underline;
                    newFont = new Font(faceName, fontSize, style);
                }
                catch (Exception)
                {
                    // The resource string takes the face name as its only placeholder; clearing
                    // newFont makes the block below leave both fonts and all sizes untouched.
                    string message = System.String.Format(GetResourceString("FontError"), faceName);
                    Show(message);
                    newFont = null;
                }
            }

            if (newFont != null)
            {
                textFont = newFont;
                // The small font keeps the family but drops the style and uses 80% of the point
                // size, so a 12 point text font gives a 9.6 point small font.
                smallTextFont = new Font(textFont.Name, textFont.SizeInPoints * 8f / 10f);

                if (smallTextFont == null)
                {
                    smallTextFont = textFont;
                }

				// Both in-place editing controls take the new font so text being edited matches
				// the text drawn in the chart.
				comboBox1.Font = textFont;
				textBox1.Font = textFont;

				// The cast applies to the product before the integer division: a font Height of 19
				// gives 28.5, truncated to 28, then 28 / 3 = 9, so a cell is a square of roughly
				// half a text line.
				int newWidth=(int)((float)textFont.Height * 1.5)/3;
				int newHeight=newWidth;

                // Width and height are equal, so their order in the SetSizes call has no effect;
                // the element width in cells is kept, so only the cell size changes and existing
                // elements are rescaled to it.
                SetSizes(newHeight, newWidth, ElementWidthInCells);
            }
        }

        /// <summary>
        /// Returns the smallest X and the smallest Y over all elements' visible rectangles, taken
        /// independently, so with rectangles at (40,100) and (20,160) the result is (20,100), a
        /// point that need not be any element's corner. With no elements the result is (0,0).
        /// </summary>
        internal Point GetElementsVisibleOrigin()
        {
            Point origin = new Point(0, 0);

            if (Elements.Count > 0)
            {
                // Large starting values so the first element's coordinates always replace them.
                origin.X = 99999;
                origin.Y = 99999;

                foreach (SFCElement element in Elements)
                {
                    if (element.GetVisibleRect().X < origin.X)
                        origin.X = element.GetVisibleRect().X;
                    if (element.GetVisibleRect().Y < origin.Y)
                        origin.Y = element.GetVisibleRect().Y;
                }
            }

            return origin;
        }
        /// <summary>
        /// Derives every layout dimension from one cell size. With 9 by 9 cells and 10 cells per
        /// element: ElementHeight 27, VerticalSpacing 9, ElementWidth 90, HorizontalSpacing 126,
        /// SubchartStepHeight 45, qualifier type width 27, qualifier time width 36 and ABWidth 153.
        /// The derived values are recomputed on every call, but elements are rescaled only when the
        /// cell size or element width actually changes.
        /// </summary>
        internal void SetSizes(int cellWidth, int cellHeight, int elWidthInCells)
        {
            // Negative sizes are taken by magnitude and anything below 4 is raised to 4, so -2
            // becomes 2 and then 4.
            if (cellWidth < 0) 
                cellWidth *= -1; 

            if (cellHeight < 0) 
                cellHeight *= -1;

            //ensure minimum is set
            if (cellWidth < 4)
            {
                cellWidth = 4;
            }
            if (cellHeight < 4)
            {
                cellHeight = 4;
            }

            Size newCellSize = new Size(cellWidth, cellHeight);
            
            ElementHeight = cellHeight * 3;  
            VerticalSpacing = cellHeight;

            ElementWidth = cellWidth * elWidthInCells;
            // The horizontal pitch between columns is one element plus four cells of gap.
            HorizontalSpacing = ElementWidth + (cellWidth * 4);

            //the following vars and constants relate to actionblocks
            SubchartStepHeight = cellHeight * 5;

            ABQualifierTypeWidth = cellWidth * 3;
            ABQualifierTimeWidth = cellWidth * 4;
            // An action block is as wide as a qualifier type field, a qualifier time field and a
            // normal element side by side.
            ABWidth = ABQualifierTypeWidth + ABQualifierTimeWidth + ElementWidth;

            // Comparing with the current CellSize and ElementWidthInCells avoids rescaling
            // elements when the same size is set again.
            if (newCellSize != CellSize || elWidthInCells != ElementWidthInCells)
            {
                // The origin is computed once before any element moves, so every element is
                // rescaled around the same corner and the chart keeps its top-left position while
                // its spacing changes.
                Point currentOrigin = GetElementsVisibleOrigin();

                foreach (SFCElement element in Elements)
                {
                    // Rescale receives the new size and cellSize; CellSize and ElementWidthInCells
                    // are assigned only after every element has been rescaled.
                    element.Rescale(currentOrigin, newCellSize, cellSize);
                }

                CellSize = newCellSize;
                ElementWidthInCells = elWidthInCells;
            }
        }

        /// <summary>
        /// Sets the grid spacing and the element width in cells, each clamped to at least 8, while
        /// keeping the current cell size. The element width change goes through SetSizes and so
        /// rescales elements; a grid change additionally triggers UpdateAfterChange.
        /// </summary>
        public void SetElementSize(int elWidthInCells, int newGridSize)
        {
            bool redisplayGrid = false;

            if (newGridSize < 8)
            {
                newGridSize = 8;
            }
            if (elWidthInCells < 8)
            {
                elWidthInCells = 8;
            }

            // Only a real grid change requests the redraw at the end; an element width change
            // alone relies on SetSizes for its effect.
            if ((newGridSize != GridSize))
            {
                GridSize = newGridSize;
                redisplayGrid = true;
            }

            SetSizes(CellSize.Width, CellSize.Height, elWidthInCells);

            if (redisplayGrid)
            {
                UpdateAfterChange();
            }
        }

        /// <summary>
        /// Sets the naming prefix used for steps or transition names. An empty name is ignored, and
        /// the Transition and Action cases change nothing. A null prefixName throws on the Length
        /// check.
        /// </summary>
        public void SetElementPrefix(PrefixType prefix, string prefixName)
        {
            if (prefixName.Length != 0)
            {
                switch (prefix)
                {
                    case PrefixType.Step:
                        // prefixName is reached through the type, so it is static and the new
                        // prefix applies to every SFCStep in the process, not only to this
                        // control's chart.
                        SFCStep.prefixName = prefixName;
                        break;
                    case PrefixType.TranName:
                        SFCTransition.prefixName = prefixName;
                        break;
                    case PrefixType.Transition:
                        break;
                    case PrefixType.Action:
                        break;
                }
            }
        }
        /// <summary>
        /// Snaps each element to the current GridSize, but only while SnapToGrid is on; with
        /// snapping off, positions are left as they are.
        /// </summary>
        private void SnapAllToGrid()
        {
            if (SnapToGrid)
            {
                foreach (SFCElement element in Elements)
                {
                    element.SnapToGrid(GridSize);
                }
            }
        }
        /// <summary>
        /// Asks the host for a new Ladder action body and adds an action with the name the host
        /// returns. Nothing happens when no handler is registered. Any exception from the host call
        /// or from adding the action is shown to the user with the full exception text instead of
        /// propagating.
        /// </summary>
        private void AddLadderActionBody()
        {
            string strReturn = "";
            if (addActionBodyHandler != null)
            {
                // AddActionBodyEvent is reset before the host is asked, so it does not carry a
                // state left over from an earlier request.
                AddActionBodyEvent.Reset();
                try
                {
                    // The string argument tells the host which kind of body to create; the ST
                    // variant below passes "ST" instead.
                    addActionBodyHandler("LADDER", out strReturn);
                    AddActionWithName(strReturn, false);
                }
                catch (Exception E)
                {
                    string message = String.Format(GetResourceString("LadderActionBodyError"), E.ToString());
                    Show(message);
                }
            }
        }
        /// <summary>
        /// Same flow as AddLadderActionBody but requests an ST body and reports failures with the
        /// STActionBodyError message.
        /// </summary>
        private void AddSTActionBody()
        {
            string strReturn = "";
            if (addActionBodyHandler != null)
            {
                AddActionBodyEvent.Reset();
                try
                {
                    addActionBodyHandler("ST", out strReturn);
                    AddActionWithName(strReturn, false);
                }
                catch (Exception E)
                {
                    string message = String.Format(GetResourceString("STActionBodyError"), E.ToString());
                    Show(message);
                }
            }
        }
        /// <summary>
        /// Asks the host for a subchart body, creates a Subchart step that refers to the returned
        /// name and opens it for editing. Failures from the host or from creating the step are
        /// shown with the SubChartError message.
        /// </summary>
        private void AddSubchartBody()
        {
            string strReturn = "";
            if (addSubchartBodyHandler != null)
            {
                AddSubchartBodyEvent.Reset();
                try
                {
                    addSubchartBodyHandler(out strReturn);
                    // The UI is disabled and changes are batched while the step is created and
                    // named, so creation and naming form one group of changes.
                    UIEnabled = false;
                    BeginMultipleChanges();
                    SFCStep step = CreateStep(SFCStepType.Subchart);
                    step.SubchartName = strReturn;
                    EndMultipleChanges();
                    UIEnabled = true;
                    // Editing starts only after the batch has ended and the UI is enabled again.
                    step.Edit();
                }
                catch (Exception E)
                {
                    string message = String.Format(GetResourceString("SubChartError"), E.ToString());
                    Show(message);
                }
            }
        }
        /// <summary>
        /// Routes through the SnapToGrid property, so turning snapping on immediately snaps every
        /// element, then redraws.
        /// </summary>
        public void SetSnapToGrid(bool snapToGrid)
        {
            SnapToGrid = snapToGrid;
            UpdateAfterChange();
        }
        /// <summary>
        /// Only stores the flag; no redraw is requested here, so the change shows at the next
        /// repaint.
        /// </summary>
        public void ShowGrid(bool showGrid)
        {
            this.showGrid = showGrid;
        }

        /// <summary>
        /// Only stores the flag for later use; nothing is redrawn here.
        /// </summary>
        public void AutoShowActiveStep(bool showActiveStep)
        {
            this.showActiveStep = showActiveStep;
        }

        public void AutoSelectActiveStep(bool selectActiveStep)
        {
            this.selectActiveStep = selectActiveStep;
        }

        public void ShowTransitionName(bool showTransitionName)
        {
            AutoShowAllTransitionNames = showTransitionName;
        }

        /// <summary>
        /// Each menu item flips its option; the snap item goes through SetSnapToGrid so enabling it
        /// also snaps every element and redraws.
        /// </summary>
        private void menuItemSnapToGrid_Click(object sender, System.EventArgs e)
        {
            SetSnapToGrid(!SnapToGrid);
        }
        private void menuItemValidateEditedTransitions_Click(object sender, System.EventArgs e)
        {
            AutoValidateTransitions = !AutoValidateTransitions;
        }
        private void menuItemABDblClickEditActions_Click(object sender, System.EventArgs e)
        {
            ABDblClickEditActions = !ABDblClickEditActions;
        }
        /// <summary>
        /// Turning snapping on snaps all existing elements at once; turning it off leaves every
        /// element where it currently is.
        /// </summary>
        public bool SnapToGrid
        {
            get
            {
                return snapToGrid;
            }
            set
            {
                snapToGrid = value;
                if (snapToGrid)
                {
                    SnapAllToGrid();
                }
            }
        }
        /// <summary>
        /// Runs an operation for the host. An empty parameter string runs the local operation by
        /// casting id to OperationType, so PerformOp(5, "") runs operation 5; any other string is
        /// handed to remoteProfile with the raw id. MainMenuOp is true only while the operation
        /// runs. A null parameters string throws on the Length check.
        /// </summary>
        public bool PerformOp(int id, string parameters)
        {
            MainMenuOp = true; // use this to force an update
            bool ret = false;
            if (parameters.Length == 0)
            {
                ret = PerformOp((OperationType)id);
            }
            else
            {
                ret = remoteProfile.PerformOp(id, parameters);
            }
            MainMenuOp = false;
            return ret;
        }

        /// <summary>
        /// Returns the first element in Elements whose name matches: action blocks are compared by
        /// DisplayName and every other element by Name. Returns null when nothing matches. The
        /// match is case-sensitive string equality.
        /// </summary>
        public SFCElement FindElement(string name)
        {
            SFCElement element = null;
            foreach (SFCElement el in Elements)
            {
                if (el is SFCActionBlock)
                {
                    SFCActionBlock ab = (SFCActionBlock)el;
                    if (ab.DisplayName == name)
                    {
                        element = el;
                        break;
                    }
                }
                else if (el.Name == name)
                {
                    element = el;
                    break;
                }
            }
            return element;
        }
        /// <summary>
        /// Returns the first step whose Name matches, or null; action blocks and other element
        /// types are never returned.
        /// </summary>
        public SFCStep FindStep(string name)
        {
            SFCStep step = null;
            foreach (SFCElement element in Elements)
            {
                if (element is SFCStep)
                {
                    SFCStep el = (SFCStep)element;
                    if (el.Name == name)
                    {
                        step = (SFCStep)element;
                        break;
                    }
                }
            }
            return step;
        }
        /// <summary>
        /// Returns the first action block whose DisplayName matches, or null; only action blocks
        /// are considered.
        /// </summary>
        public SFCActionBlock FindAction(string name)
        {
            SFCActionBlock action = null;
            foreach (SFCElement element in Elements)
            {
                if (element is SFCActionBlock)
                {
                    SFCActionBlock ab = (SFCActionBlock)element;
                    if (ab.DisplayName == name)
                    {
                        action = ab;
                        break;
                    }
                }
            }
            return action;
        }

        /// <summary>
        /// Called by the host once loading is complete: the initial element is selected first so
        /// the following update reflects that selection.
        /// </summary>
        public void SFCEditorInitialised()
        {
            SelectInitialElement();
            UpdateAfterChange();
        }

        /// <summary>
        /// Builds the starting chart: an Initial step for an ordinary SFC chart or an Entry step
        /// for any other chart type, made current and placed at InitialLocation, followed by a
        /// transition and a normal step created while that step is current. The batch groups all
        /// creations into one change.
        /// </summary>
        public void DrawInitialSFCElements()
        {
            BeginMultipleChanges();
            SFCStep step;
            if (ChartType == SFCChartType.SFCChart)
            {
                step = CreateStep(SFCStepType.Initial);
            }
            else
            {
                step = CreateStep(SFCStepType.Entry);
            }
            SetCurrentElement(step);
            step.Location = InitialLocation;
            CreateTransition();
            CreateStep(SFCStepType.Normal);
            EndMultipleChanges();
            // Clearing the undo buffer afterwards means the starting elements cannot be undone by
            // the user.
            ClearUndoBuffer();
        }

        /// <summary>
        /// The integer is cast to SFCChartType without range checking, so any value is accepted and
        /// stored.
        /// </summary>
        public void SetSFCChartType(int charttype)
        {
            ChartType = (SFCChartType)charttype;
        }

        public void SetSFCChartName(string name)
        {
            sfcChartName = name;
        }
        /// <summary>
        /// Marks the named element as having an error and makes it current with the true flag. The
        /// control is invalidated even when no element matches, so the call always causes a
        /// repaint.
        /// </summary>
        public void HighlightError(string Element)
        {
            // search the items's text for a match
            SFCElement element = FindElement(Element);
            if (element != null)
            {
                element.HasError = true;
                SetCurrentElement(element, true);
            }
            Invalidate();
        }
        /// <summary>
        /// Makes the named element current and returns whether it was found; a repaint is requested
        /// in either case.
        /// </summary>
        public bool SelectElement(string name)
        {
            bool ret = false;
            SFCElement element = FindElement(name);
            if (element != null)
            {
                SetCurrentElement(element);
                ret = true;
            }
            Invalidate();
            return ret;
        }
        /// <summary>
        /// Adds a new divergence with the given name. Only when the current element is a step is
        /// the divergence linked after it and made current; otherwise it is added unconnected and
        /// the current element stays.
        /// </summary>
        public SFCDivergence CreateDivergence(string name)
        {
            SFCDivergence div = new SFCDivergence();
            if (div != null)
            {
                AddElement(div, true);
                // The name is assigned after AddElement, so AddElement sees the element before it
                // has its name.
                div.Name = name;
                // check if we are creating it after a step, if so link automatically
                if (currentElement is SFCStep)
                {
                    AddElementAfterCurrent(div);
                    SetCurrentElement(div);
                }
            }
            return div;
        }

        /// <summary>
        /// Like CreateDivergence, but the automatic link happens only when the current element is a
        /// transition.
        /// </summary>
        public SFCSSDivergence CreateSSDivergence(string name)
        {
            SFCSSDivergence div = new SFCSSDivergence();
            if (div != null)
            {
                AddElement(div, true);
                div.Name = name;
                // check if we are creating it after a transition, if so link automatically
                if (currentElement is SFCTransition)
                {
                    AddElementAfterCurrent(div);
                    SetCurrentElement(div);
                }
            }
            return div;
        }

        /// <summary>
        /// Adds a named convergence without linking it to anything and without changing the current
        /// element; connections are made separately, for example with CreateConnection.
        /// </summary>
        public SFCSSConvergence CreateSSConvergence(string name)
        {
            SFCSSConvergence conv = new SFCSSConvergence();
            if (conv != null)
            {
                AddElement(conv, true);
                conv.Name = name;
            }
            return conv;
        }

        /// <summary>
        /// Connects the element named by output to the element named by input, both looked up with
        /// FindElement. Note that CreateWire takes the sink first. Returns false and changes
        /// nothing if either name is not found.
        /// </summary>
        public bool CreateConnection(string input, string output)
        {
            bool created = false;
            SFCElement source = FindElement(output);
            SFCElement sink = FindElement(input);
            if (source != null && sink != null)
            {
                CreateWire(sink, source);
                created = true;
            }
            return created;
        }
        /// <summary>
        /// Moves every element by the given offset; the previous selection is replaced by all
        /// elements and then cleared, so it is not restored afterwards.
        /// </summary>
        public void MoveAllElements(int xOffset, int yOffset)
        {
            SelectAll();
            MoveElements(xOffset, yOffset);
            ClearSelections(true);
        }
        /// <summary>
        /// Writes the chart's ST text to fileName, overwriting any existing file. Line endings are
        /// widened from "\n" to "\r\n" before writing. It returns true whenever it completes; a
        /// failure to open or write the file throws instead of returning false.
        /// </summary>
        public bool ExportToST(string fileName)
        {
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                String stvals = ToST();

                //stupid notepad can only handle <CRLF> as line ending...
                stvals = stvals.Replace("\n", "\r\n");
                sw.Write(stvals);

                sw.Close();
            }
            return true;
        }

        /// <summary>
        /// Saves the chart to fileName through Save and reports true; any error from Save
        /// propagates to the caller.
        /// </summary>
        public bool ExportToXML(string fileName)
        {
            Save(fileName);
            return true;
        }
        /// <summary>
        /// Runs validation and reports only whether the error count is zero; the validation text is
        /// built but discarded.
        /// </summary>
        public bool ValidateDiagram()
        {
            string validationText = "";
            int errorCount = GetValidationText(ref validationText);

            if (errorCount > 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The connector dialog is offered when a connection can be made either from or to the
        /// current element.
        /// </summary>
        internal bool CanDisplayConnectorDlg()
        {
            return (CanConnectFromCurrent() || CanConnectToCurrent());
        }
        /// <summary>
        /// Dispatches a key with each modifier passed as its own Keys value. In read-only mode with
        /// no current element, any key only selects the initial element and is reported as
        /// processed; otherwise MonitorKeys handles navigation. In edit mode EditKeys handles the
        /// full editing key set. Returns whether the key was used.
        /// </summary>
        public bool KeyMapping(Keys key, Keys control, Keys shift)
        {
            bool processed = true;
            if (ReadOnly)
            {
                if (currentElement == null)
                {
                    SelectInitialElement();
                    Invalidate();
                }
                else
                {
                    processed = MonitorKeys(key, control, shift);
                }
            }
            else
            {
                processed = EditKeys(key, control, shift);
            }
            return processed;
        }

        /// <summary>
        /// Read-only key set: Tab and Shift+Tab cycle through elements, Ctrl+Shift+Up and
        /// Ctrl+Shift+Down step through the current step's action blocks, and plain arrows move the
        /// cursor. Every other key returns false.
        /// </summary>
        private bool MonitorKeys(Keys key, Keys control, Keys shift)
        {
            bool keyProcessed = true;

            switch (key)
            {
                case Keys.Tab:
                    if (shift == Keys.Shift)
                    {
                        ReverseTabAroundElements();
                    }
                    else
                    {
                        TabAroundElements();
                    }
                    break;
                case Keys.Up:
                    if (control == Keys.Control && shift == Keys.Shift)
                    {
                        SelectActionBlock(-1);
                    }
                    else
                    {
                        MoveCursorUp(true);
                    }
                    break;
                case Keys.Down:
                    if (control == Keys.Control && shift == Keys.Shift)
                    {
                        SelectActionBlock(1);
                    }
                    else
                    {
                        MoveCursorDown(true);
                    }
                    break;
                case Keys.Left:
                    MoveCursorLeft(true);
                    break;
                case Keys.Right:
                    MoveCursorRight(true);
                    break;
                default:
                    keyProcessed = false;
                    break;
            }
            return keyProcessed;
        }

        /// <summary>
        /// Editing key set: navigation, moving selected elements, clipboard and undo, and
        /// single-letter commands that create or edit elements depending on the current element's
        /// type. Letter commands check that the current element allows the operation before doing
        /// anything. Returns false only for keys that fall through to the default case.
        /// </summary>
        private bool EditKeys(Keys key, Keys control, Keys shift)
        {
            bool keyProcessed = true;

            switch (key)
            {
                case Keys.Tab:
                    if (shift == Keys.Shift)
                    {
                        ReverseTabAroundElements();
                    }
                    else
                    {
                        TabAroundElements();
                    }
                    break;
                case Keys.Up:
                    HandleKeyUp(control, shift);
                    break;
                case Keys.Down:
                    HandleKeyDown(control, shift);
                    break;
                case Keys.Left:
                    // Ctrl+Left moves all selected elements 10 units left as a group. The leftmost
                    // selected edge is found first so the move can be refused for the whole group.
                    if (control == Keys.Control)
                    {
                        int left = -1;
                        int n = -1; ;
                        foreach (SFCElement i in Elements)
                        {
                            if (i.Selected)
                            {
                                n = i.Rect.Left;
                                if (n < left || left == -1)
                                {
                                    left = n;
                                }
                            }
                        }

                        foreach (SFCElement i in Elements)
                        {
                            if (i.Selected)
                            {
                                // The move happens only while the leftmost selected edge is beyond
                                // 10: an edge at 15 moves to 5, an edge at 10 stays. With no
                                // selection left stays -1 and nothing moves, but the scroll and
                                // update still run.
                                if (left > 10)
                                {
                                    i.Move(-10, 0);
                                }
                            }
                        }

                        ScrollOn();
                        UpdateAfterChange();
                    }
                    else if (shift == Keys.Shift)
                    {
                        MoveCursorLeft(false);
                    }
                    else
                    {
                        MoveCursorLeft(true);
                    }
                    break;
                case Keys.Right:
                    // Ctrl+Right moves every selected element 10 units right with no limit, then
                    // scrolls them into view.
                    if (control == Keys.Control)
                    {
                        foreach (SFCElement i in Elements)
                        {
                            if (i.Selected)
                            {
                                i.Move(10, 0);
                            }
                        }

                        ScrollOn();
                        UpdateAfterChange();
                    }
                    else if (shift == Keys.Shift)
                    {
                        MoveCursorRight(false);
                    }
                    else
                    {
                        MoveCursorRight(true);
                    }
                    break;
                // Escape first cancels an unfinished connector drawing; only when none is in
                // progress does it reselect the current element with the true flag and repaint.
                case Keys.Escape:
                    if (connectorDrawingStatus != SFCEditorControl.ConnectorDrawingStatus.NotDrawing)
                    {
                        ResetConnectorDrawingStatus();
                    }
                    else
                    {
                        SetCurrentElement(CurrentElement, true);
                        Invalidate();
                    }
                    break;
                // Shift+Delete cuts the current selection instead of deleting it.
                case Keys.Delete:
                    if (shift == Keys.Shift)
                    {
                        Cut();
                    }
                    else
                    {
                        Delete();
                    }
                    break;
                // Ctrl+A selects everything; plain A adds an existing action block to the current
                // element only when that is allowed.
                case Keys.A:
                    if (control == Keys.Control)
                    {
                        SelectAll();
                    }
                    else if (CanCreateExistingActionBlock())
                    {
                        OnStepAddAction(this, null);
                    }
                    break;
                // Plain C prefers an ordinary convergence and tries a convergence of the other
                // kind only when the first is not possible.
                case Keys.C:
                    if (control == Keys.Control)
                    {
                        Copy();
                    }
                    else if (CanCreateConvergence())
                    {
                        CreateConvergence();
                    }
                    else if (CanCreateSSConvergence())
                    {
                        CreateSSConvergence();
                    }

                    break;
                case Keys.V:
                    if (control == Keys.Control)
                    {
                        Paste();
                    }
                    break;
                case Keys.X:
                    if (control == Keys.Control)
                    {
                        Cut();
                    }
                    break;
                case Keys.Y:
                    if (control == Keys.Control)
                    {
                        Redo();
                    }
                    break;
                case Keys.Z:
                    if (control == Keys.Control)
                    {
                        Undo();
                    }
                    break;
                case Keys.T:
                    // Shift+T inserts above the current element; which insert runs depends on the
                    // element's type, and other types do nothing.
                    if (shift == Keys.Shift)
                    {
                        if (CurrentElement is SFCStep)
                        {
                            InsertStepTransitionAbove();
                        }
                        if (CurrentElement is SFCTransition)
                        {
                            InsertTransitionStepAbove();
                        }
                        if (CurrentElement is SFCDivergence)
                        {
                            InsertTransitionStepAbove();
                        }
                        if (CurrentElement is SFCSSDivergence)
                        {
                            InsertStepTransitionAbove();
                        }
                        if (CurrentElement is SFCConvergence)
                        {
                            InsertConvergentTransitionAbove();
                        }
                    }
                    else if (CurrentElement is SFCDivergence)
                    {
                        // Without Shift, T adds a transition only below a divergence or below a
                        // step that has no output yet.
                        CreateTransition();
                    }
                    else if ((CurrentElement is SFCStep) && (CurrentElement.FirstOutput == null))
                    {
                        CreateTransition();
                    }
                    break;
                case Keys.U:
                    if (CanCreateSubchartStep())
                    {
                        CreateStep(SFCStepType.Subchart);
                    }
                    break;
                case Keys.S:
                    // Shift+S inserts above the current element according to its type; with no
                    // current element nothing happens.
                    if (shift == Keys.Shift)
                    {
                        if (CurrentElement is SFCStep)
                        {
                            InsertStepTransitionAbove();
                        }
                        if (CurrentElement is SFCTransition)
                        {
                            InsertTransitionStepAbove();
                        }
                        if (CurrentElement is SFCDivergence)
                        {
                            InsertTransitionStepAbove();
                        }
                        if (CurrentElement is SFCSSDivergence)
                        {
                            InsertStepTransitionAbove();
                        }
                        if (CurrentElement is SFCSSConvergence)
                        {
                            InsertSSConvergentStepAbove();
                        }
                    }
                    else if ((CurrentElement == null) ||
                            (CurrentElement is SFCSSDivergence) ||
                            ((CurrentElement is SFCConvergence) && !(CurrentElement.FirstOutput is SFCStep)))
                    {
                        // Plain S creates a normal step when there is no current element, after a
                        // divergence of the SFCSSDivergence kind, or after a convergence not
                        // already followed by a step.
                        CreateStep(SFCStepType.Normal);
                    }
                    else if ((CurrentElement is SFCTransition) && (CurrentElement.FirstOutput == null))
                    {
                        // A transition gets a new step only if it has no output yet.
                        CreateStep(SFCStepType.Normal);
                    }
                    break;
                case Keys.D:
                    // D prefers an ordinary divergence and falls back to an SFCSSDivergence only
                    // when the first is not possible.
                    if (CanCreateDivergence())
                    {
                        CreateDivergence();
                    }
                    else if (CanCreateSSDivergence())
                    {
                        CreateSSDivergence();
                    }
                    break;
                case Keys.I:
                    if (CurrentElement is SFCStep)
                    {
                        ToggleInitialStep();
                    }
                    if (CurrentElement is SFCActionBlock)
                    {
                        EditActionIndicator();
                    }
                    break;
                case Keys.Q:
                    if (CurrentElement is SFCActionBlock)
                    {
                        EditActionQualifier();
                    }
                    break;
                case Keys.E:
                    // E starts the matching edit for steps, action blocks and transitions; other
                    // element types ignore it.
                    if (CurrentElement is SFCStep)
                    {
                        EditStepName();
                    }
                    if (CurrentElement is SFCActionBlock)
                    {
                        EditActionName();
                    }
                    if (CurrentElement is SFCTransition)
                    {
                        EditTransitionExpression();
                    }
                    break;
                case Keys.L:
                    // The connector dialog is modal, so key handling resumes only after it is
                    // closed.
                    if (CanDisplayConnectorDlg())
                    {
                        ConnectorDlg dlg = new ConnectorDlg(this, Elements);
                        dlg.ShowDialog(this);
                    }
                    break;
                case Keys.J:
                    // Shift+J tidies the positions of every element; plain J tidies only the
                    // elements below the current one.
                    if (shift == Keys.Shift)
                    {
                        TidyAllElementPositions(false);
                    }
                    else
                    {
                        TidyDescendantElementPositions();
                    }
                    break;

                case Keys.P:
                    // Clearing the current element first makes the new step stand alone instead of
                    // being attached after the previous selection.
                    if (shift == Keys.Shift)
                    {
                        SetCurrentElement(null);
                        CreateStep(SFCStepType.Normal);
                    }
                    break;
                case Keys.R:
                    // Clearing the current element first makes the new transition stand alone.
                    if (shift == Keys.Shift)
                    {
                        SetCurrentElement(null);
                        CreateTransition();
                    }
                    break;

                case Keys.Apps:
                    // With no current element, the menu opens near the top-left corner of the
                    // control. With a current element, it opens at the element's bottom-right
                    // corner.
                    Point mousepos = new Point(10, 10);

                    if (currentElement != null)
                    {
                        mousepos = new Point(currentElement.Rect.Right, currentElement.Rect.Bottom);
                    }
                    GetContextMenu().Show(this, mousepos);
                    break;

                // Unhandled keys report false so the caller can pass them on.
                default:
                    keyProcessed = false;
                    break;
            }
            return keyProcessed;
        }

        /// <summary>
        /// Ctrl alone moves the selected elements 10 units up, refused for the whole group unless
        /// the topmost selected edge is beyond 10. Shift alone calls MoveCursorUp with false
        /// instead of true, Ctrl+Shift selects the previous action block of the current step, and
        /// no modifier moves the cursor up normally.
        /// </summary>
        private void HandleKeyUp(Keys control, Keys shift)
        {
            if (control == Keys.Control && shift != Keys.Shift)
            {
                int top = -1;
                int n = -1; ;
                foreach (SFCElement i in Elements)
                {
                    if (i.Selected)
                    {
                        n = i.Rect.Top;
                        if (n < top || top == -1)
                        {
                            top = n;
                        }
                    }
                }

                foreach (SFCElement i in Elements)
                {
                    if (i.Selected)
                    {
                        if (top > 10)
                        {
                            i.Move(0, -10);
                        }
                    }
                }

                ScrollOn();
                UpdateAfterChange();
            }
            else if (shift == Keys.Shift && control != Keys.Control)
            {
                MoveCursorUp(false);
            }
            else if (control == Keys.Control && shift == Keys.Shift)
            {
                SelectActionBlock(-1);
            }
            else
            {
                MoveCursorUp(true);
            }
        }
        /// <summary>
        /// Scrolls so the current element and the selected elements are inside the visible area
        /// with a 6-unit margin. If they do not fit, only the current element is kept in view. A
        /// single call adjusts one edge, checked in the order bottom, top, right, left.
        /// </summary>
        private void ScrollOn()
        {
            //10 is a bit too close to bottom. with marker saying you cant go any lower sometimes...
            //this way you don't get to the lowest point ever.
            int scrollMargin = 6;

            Rectangle clientRect = ClientRectangle;
            // AutoScrollPosition reads back negative, so negating it shifts the client rectangle
            // to the part of the drawing currently shown, in the same scaled units as the extent.
            clientRect.Offset(ScaleValue(-AutoScrollPosition.X, -AutoScrollPosition.Y));
            // The extent covers the current element and every selected element.
            Rectangle extent = ScaleValue(GetExtent());

            // if current element is too big for screen then set extent to it so it wont scroll
            if ((extent.Width > clientRect.Width) || (extent.Height > clientRect.Height))
            {
                extent = currentElement.Rect;
            }

            // if current element is outside of view then adjust screen scrolling

            // AutoScrollPosition reads back negative but must be set positive.
            Point scrollPosition = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            // Taking ScaleValue as 1:1 with the view scrolled to Y 100 and 400 high, the client
            // rectangle spans 100 to 500; an extent bottom of 520 gives 520 - 500 + 6 + 100 = 126,
            // so the bottom sits 6 units above the visible edge.
            if (!clientRect.Contains(extent))
            {
                if (extent.Bottom > (clientRect.Bottom - scrollMargin))
                {
                    scrollPosition.Y = extent.Bottom - clientRect.Bottom + scrollMargin - ScaleValue(AutoScrollPosition.Y);
                }
                else if (extent.Top < (clientRect.Top + scrollMargin))
                {
                    scrollPosition.Y = extent.Top - clientRect.Top - scrollMargin - ScaleValue(AutoScrollPosition.Y);
                }
                else if (extent.Right > (clientRect.Right - scrollMargin))
                {
                    scrollPosition.X = extent.Right - clientRect.Right + scrollMargin - ScaleValue(AutoScrollPosition.X);
                }
                else if (extent.Left < (clientRect.Left + scrollMargin))
                {
                    scrollPosition.X = extent.Left - clientRect.Left - scrollMargin - ScaleValue(AutoScrollPosition.X);
                }
                AutoScrollPosition = scrollPosition;
            }
        }
        /// <summary>
        /// Unions the current element's rectangle with every selected element's rectangle. With no
        /// current element the start is an empty rectangle at (0,0), and Union still includes that
        /// origin, so the extent then reaches from (0,0) to the selected elements.
        /// </summary>
        private Rectangle GetExtent()
        {
            Rectangle extent = new Rectangle();
            if (currentElement != null)
            {
                extent = currentElement.Rect;
            }
            foreach (SFCElement element in Elements) //find smallest rect that encloses all elements
            {
                if (element.Selected)
                {
                    extent = Rectangle.Union(extent, element.Rect);
                }
            }
            return extent;
        }

        /// <summary>
        /// Same modifier handling as HandleKeyUp, but Ctrl+Down moves selected elements 10 units
        /// down with no limit and Ctrl+Shift selects the next action block.
        /// </summary>
        private void HandleKeyDown(Keys control, Keys shift)
        {
            if (control == Keys.Control && shift != Keys.Shift)
            {
                foreach (SFCElement i in Elements)
                {
                    if (i.Selected)
                    {
                        i.Move(0, 10);
                    }
                }

                ScrollOn();
                UpdateAfterChange();
            }
            else if (shift == Keys.Shift && control != Keys.Control)
            {
                MoveCursorDown(false);
            }
            else if (control == Keys.Control && shift == Keys.Shift)
            {
                SelectActionBlock(1);
            }
            else
            {
                MoveCursorDown(true);
            }
        }
        /// <summary>
        /// Moves the action-block selection of the current step: n of 0 restarts at the first
        /// block, other values step from nBlock and wrap around. The selection is refused for a
        /// non-step, a subchart step, while the step name is being edited, when the step has no
        /// blocks or when no handler is registered. Returns whether a block was selected.
        /// </summary>
        private bool SelectActionBlock(int n)
        {
            if (!(CurrentElement is SFCStep))
            {
                return false;
            }
            SFCStep currentStep = (SFCStep)CurrentElement;
            if (currentStep.StepType == SFCStepType.Subchart) // if you have a sub-chart, there is no content, there is only a link
            {
                return false;
            }
            if (inPlaceEditSubEl == SFCSubElement.StepName)
            {
                return false;
            }
            int abCount = currentStep.actionBlocks.Count;
            if (abCount == 0)
            {
                return false; // there are no action blocks to select
            }
            if (selElementHandler == null)
            {
                return false; // method not defined
            }
            // With 3 blocks, nBlock 2 and n = 1 gives 3, which wraps to 0; nBlock 0 and n = -1
            // gives -1, which wraps to 2. nBlock is shared with SelectSpecificActionBlock, so
            // stepping continues from whichever block either one chose last.
            if (n == 0)
            {
                nBlock = 0; // new current element
            }
            else
            {
                nBlock += n;
            }
            if (nBlock >= abCount)
            {
                nBlock = 0;
            }
            if (nBlock < 0)
            {
                nBlock = abCount - 1;
            }
            SFCActionBlock action = (SFCActionBlock)currentStep.actionBlocks[nBlock];
            string actionName = action.DisplayName;
            // The host is notified only when the block's name differs from the last reported name,
            // with BOOLACTION or ACTION telling it the kind of action.
            if (LastSelElement != actionName)
            {
                LastSelElement = actionName;
                if (action.BoolAction)
                {
                    selElementHandler(actionName, "BOOLACTION", actionName);
                }
                else
                {
                    selElementHandler(actionName, "ACTION", actionName);
                }
            }
            if (SpinButton.Visible)
            {
                // The spin button counts from 1, so block index 0 shows as 1.
                SpinButton.Value = nBlock + 1;
            }
            return true;
        }

        /// <summary>
        /// Selects the action block at index n directly and notifies the host if its name changed.
        /// Besides the checks in SelectActionBlock it also refuses when the step's actions are
        /// shown. n is not checked against the block count, so it must be between 0 and the count
        /// minus one.
        /// </summary>
        private bool SelectSpecificActionBlock(int n)
        {
            if (!(CurrentElement is SFCStep))
            {
                return false;
            }
            SFCStep currentStep = (SFCStep)CurrentElement;
            if (currentStep.StepType == SFCStepType.Subchart) // if you have a sub-chart, there is no content, there is only a link
            {
                return false;
            }
            int abCount = currentStep.actionBlocks.Count;
            if (abCount == 0)
            {
                return false; // there are no action blocks to select
            }
            if (currentStep.ShowActions)
            {
                return false; // action block can only be selected when there is no where else to go
            }
            if (selElementHandler == null)
            {
                return false; // method not defined
            }
            // Setting nBlock here makes later relative moves through SelectActionBlock continue
            // from this block.
            nBlock = n;
            SFCActionBlock action = (SFCActionBlock)currentStep.actionBlocks[nBlock];
            string actionName = action.DisplayName;
            if (LastSelElement != actionName)
            {
                LastSelElement = actionName;
                if (action.BoolAction)
                {
                    selElementHandler(actionName, "BOOLACTION", actionName);
                }
                else
                {
                    selElementHandler(actionName, "ACTION", actionName);
                }
            }
            return true;
        }

        /// <summary>
        /// Leaves connector drawing: resets the status, refreshes the cursor for the current mouse
        /// point, clears both stored rubber-band points to (0,0) and repaints.
        /// </summary>
        private void ResetConnectorDrawingStatus()
        {
            connectorDrawingStatus = SFCEditorControl.ConnectorDrawingStatus.NotDrawing;
            UpdateCursor(MousePoint);
            OldPt1.X = 0;
            OldPt1.Y = 0;
            // Point is a struct, so this copies OldPt1's now-zero value rather than linking the
            // two fields.
            OldPt2 = OldPt1;
            Invalidate();
        }
        /// <summary>
        /// Reports whether any sub-element is being edited in place; anything other than
        /// SFCSubElement.None counts.
        /// </summary>
        public bool IsInplaceEdit()
        {
            if (inPlaceEditSubEl == SFCSubElement.None)
            {
                return false;

            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Handles scrolling keys directly and deletes on Delete, then always calls the base
        /// handler so KeyDown subscribers still see every key. Modifiers matter only for Home and
        /// End.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            int y = 0;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    Delete();
                    break;
                case Keys.Next:
                    // Page Down: with the view at 300, a page of 400 and a scroll height of 1200
                    // the target is 700; from 1000 the target of 1400 is capped at 1200. Page Up
                    // mirrors this with a floor of 0. The horizontal position is kept.
                    y = -AutoScrollPosition.Y;
                    y += autoScrollPageSize.Height;
                    if (y > autoScrollSize.Height)
                    {
                        y = autoScrollSize.Height;
                    }
                    AutoScrollPosition = new Point(-AutoScrollPosition.X, y);
                    break;
                case Keys.Prior:
                    y = -AutoScrollPosition.Y;
                    y -= autoScrollPageSize.Height;
                    if (y < 0)
                    {
                        y = 0;
                    }
                    AutoScrollPosition = new Point(-AutoScrollPosition.X, y);
                    break;
                case Keys.Home:
                    // Ctrl+Home goes to the top and keeps the horizontal position; plain Home goes
                    // to the left edge and keeps the vertical position. End behaves the same way
                    // toward the bottom and right.
                    if (e.Modifiers == Keys.Control)
                    {
                        AutoScrollPosition = new Point(-AutoScrollPosition.X, 0);
                    }
                    else
                    {
                        AutoScrollPosition = new Point(0, -AutoScrollPosition.Y);
                    }
                    break;
                case Keys.End:
                    if (e.Modifiers == Keys.Control)
                    {
                        AutoScrollPosition = new Point(-AutoScrollPosition.X, autoScrollSize.Height);
                    }
                    else
                    {
                        AutoScrollPosition = new Point(autoScrollSize.Width, -AutoScrollPosition.Y);
                    }
                    break;
                default:
                    break;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Passes a step's timer value to the host when a handler is registered; otherwise the
        /// value is dropped.
        /// </summary>
        private void SetStepTimerValue(string name, int time)
        {
            if (stepTimerHandler != null)
            {
                stepTimerHandler(name, time);
            }
        }
        /// <summary>
        /// Tells the host which element is selected as a name, an element name and a type string,
        /// where the type is empty for plain steps and unnamed transitions. Nothing is sent while
        /// NoSelect is set or without a handler. Repeats are suppressed by comparing with
        /// LastSelElement and LastSelElName unless forceUpdate is true. A null selection sends
        /// three empty strings when they differ from the last report.
        /// </summary>
        private void OnSelElement(SFCElement selElement, bool forceUpdate)
        {
            if (NoSelect)
            {
                return;
                // ignore selections if looking at references
            }
            if (selElementHandler == null)
            {
                return;
                // no event is defined
            }
            string name = "";
            string elementName = "";
            string type = "";
            bool selectedAction = false;
            // eventually we will call OnSelElement whenever the view changes or elements are selected
            // this will ensure that the parent gets the message and that we only respond to the select methods
            // if the event wasn't triggered internally

            if (selElement != null)
            {
                // For a transition without a transition name, elementName and type stay empty and
                // only this Name is reported.
                name = selElement.Name; // used to check if the element is out of visual range
            }
            if (selElement is SFCActionBlock)
            {
                SFCActionBlock actionBlock = (SFCActionBlock)selElement;
                elementName = actionBlock.DisplayName;
                if (actionBlock.BoolAction)
                {
                    type = "BOOLACTION";
                }
                else
                {
                    type = "ACTION";
                }
                // Action blocks report their DisplayName in both positions, replacing the element
                // Name.
                name = elementName;
            }
            else if (selElement is SFCTransition)
            {
                SFCTransition tran = (SFCTransition)selElement;
                if (tran.NamedTransition.Length > 0) // warning: this will obscure step transitions that are empty
                {
                    elementName = tran.NamedTransition;
                    type = "TRANSITION";
                }
            }
            else if (selElement is SFCStep)
            {
                SFCStep step = (SFCStep)selElement;
                if (step.StepType == SFCStepType.Subchart)
                {
                    elementName = step.SubchartName;
                    type = "SUBCHART";
                }
                else
                {
                    elementName = step.Name;
                    selectedAction = SelectActionBlock(0); // this will call onSelElement() and we don't need to here
                    if (selectedAction)
                    {
                        // Overwriting LastSelElement with the step name means a later
                        // SelectActionBlock on this step compares a block name with the step name
                        // and notifies the host again, unless the two names are equal.
                        LastSelElement = elementName;
                        LastSelElName = name;
                    }
                }
            }
            if (!selectedAction)
            {
                // With forceUpdate false, selecting the same element twice sends only one
                // notification.
                if (forceUpdate || (elementName != LastSelElement) || (name != LastSelElName))
                {
                    selElementHandler(elementName, type, name);
                    LastSelElement = elementName;
                    LastSelElName = name;
                }
            }
        }
        /// <summary>
        /// Sizes the scrollable area: each dimension is at least one page, is rounded up to whole
        /// pages and then gets one extra page. With a 400 by 300 page and a scaled drawing of 900
        /// by 250, width becomes 3 pages (1200) and height 1 page (300), then 1600 by 600. A zero
        /// page dimension yields zero for that dimension.
        /// </summary>
        private void SetScrollBars()
        {
            Size newScrollSize = new Size(Math.Max(autoScrollPageSize.Width, ScaleValue(drawingSize.Width)), Math.Max(autoScrollPageSize.Height, ScaleValue(drawingSize.Height)));
            // ensure scroll size is a multiple of scroll page size
            int times = 0;
            // The guard avoids dividing by zero; with a zero page height, times * 0 stays 0
            // whatever times becomes.
            if (autoScrollPageSize.Height != 0)
            {
                times = newScrollSize.Height / autoScrollPageSize.Height;
            }
            if ((times * autoScrollPageSize.Height) != newScrollSize.Height)
            {
                times++;
            }
            newScrollSize.Height = times * autoScrollPageSize.Height;
            if (autoScrollPageSize.Width != 0)
            {
                times = newScrollSize.Width / autoScrollPageSize.Width;
            }
            if ((times * autoScrollPageSize.Width) != newScrollSize.Width)
            {
                times++;
            }
            newScrollSize.Width = times * autoScrollPageSize.Width;
            // add the scroll pagesize to the scroll size to give wider scrolling range
            newScrollSize += autoScrollPageSize;
            // AutoScrollMinSize is assigned only when the computed size changes, so repeated calls
            // with the same drawing leave the scroll bars alone.
            if (newScrollSize != autoScrollSize)
            {
                autoScrollSize = newScrollSize;
                AutoScrollMinSize = new Size(autoScrollSize.Width, autoScrollSize.Height);
            }
        }
        /// <summary>
        /// Records that the control has loaded, for code that must wait until then.
        /// </summary>
        private void SFCEditorControl_Load(object sender, System.EventArgs e)
        {
            formLoaded = true;
        }

		private void menuItemSubchartStep_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Creates an Entry step through CreateStep, so it is placed like any step created from the
		/// keyboard.
		/// </summary>
		private void menuItemEntryStep_Click(object sender, EventArgs e)
		{
			this.CreateStep(SFCStepType.Entry);
		}

		/// <summary>
		/// Creates a Return step through CreateStep.
		/// </summary>
		private void menuItemReturnStep_Click(object sender, EventArgs e)
		{
			this.CreateStep(SFCStepType.Return);		
		}

		private void menuItemTransSubchartStep_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Creates a Return step exactly as menuItemReturnStep_Click does.
		/// </summary>
		private void menuItemTransReturnStep_Click(object sender, EventArgs e)
		{
			this.CreateStep(SFCStepType.Return);		
		}

		private void menuItemConvSubchartStep_Click(object sender, EventArgs e)
		{
		}


	}
}
