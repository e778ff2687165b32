using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SFCEditor
{
	/// <summary>
	/// Raised after every change of the display, with nothing to report but the change itself.
	/// </summary>
	public delegate void ChangedEventHandler();
	/// <summary>
	/// The host creates an action body of the given language ("LADDER" or "ST") and returns the
	/// name of the new action.
	/// </summary>
	public delegate void AddActionBodyEventHandler(string actiontype, out string name);
	/// <summary>
	/// The host creates a subchart body and returns its name.
	/// </summary>
	public delegate void AddSubchartBodyEventHandler(out string name);

	/// <summary>
	/// A main chart starts with an INITIAL step; a subchart has ENTRY and RETURN steps. The host
	/// passes the value as a number to SetSFCChartType, so the order must not change.
	/// </summary>
	public enum SFCChartType { SFCChart, Subchart };

	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{
		/// <summary>
		/// Which elements an operation covers: none, only the selected ones, or all of them.
		/// </summary>
		public enum SelectionType { None, Selected, All };

		/// <summary>
		/// Direction of a search for the nearest element on screen.
		/// </summary>
		internal enum Direction { Up, Down, Left, Right };

		/// <summary>
		/// Number of snapshots the undo ring holds.
		/// </summary>
		private const int DefaultUndoLimit = 20;

		// Host replies and notifications are waited for or signalled through these events.
		private ManualResetEvent ValidationEvent;
		private ManualResetEvent CreateBooleanSymbolEvent;
		private ManualResetEvent AddActionBodyEvent;
		private ManualResetEvent AddSubchartBodyEvent;
		private ManualResetEvent SFCEditorOperationEvent;

		/// <summary>
		/// The chart as it was when an online edit began, so that a cancelled edit can be undone.
		/// </summary>
		private string onlineEditXml = "";

		#region Construction

		public SFCEditorControl()
		{
			// The UI culture is read first, because both the designer code and GetResourceString
			// look their strings up in it.
			ReadCultureUISetting();
			resourceTable = new ResourceManager(typeof(SFCEditorControl));

			Elements = new ArrayList();
			ElementIndex = new Hashtable();
			Connectors = new ArrayList();
			serializableData = new SFCSerializableData();
			serializer = new XmlSerializer(typeof(SFCSerializableData));
			serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
			serializer.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);
			remoteProfile = new Profile();
			remoteProfile.Editor = this;
			tracker = new Tracker();

			// Prototypes of each element type, used only to ask whether the current element may
			// be followed by an element of that type.
			Step = new SFCStep();
			Transition = new SFCTransition();
			Convergence = new SFCConvergence();
			Divergence = new SFCDivergence();
			SSConvergence = new SFCSSConvergence();
			SSDivergence = new SFCSSDivergence();

			// The words of the SFC text form; none of them may name an element.
			Keywords = new string[] { "INITIAL_STEP", "ENTRY_STEP", "RETURN_STEP", "SUBCHART_STEP", "STEP", "END_STEP",
				"TRANSITION", "END_TRANSITION", "FROM", "TO", "PRIORITY", "SUBCHART", "END_SUBCHART", "ACTION", "TIME" };
			POUFormat = "POU";

			ValidationEvent = new ManualResetEvent(false);
			CreateBooleanSymbolEvent = new ManualResetEvent(false);
			AddActionBodyEvent = new ManualResetEvent(false);
			AddSubchartBodyEvent = new ManualResetEvent(false);
			SFCEditorOperationEvent = new ManualResetEvent(false);

			actionlist = "";
			transitionlist = "";
			subchartlist = "";
			InitialLocation = new Point(DefaultAddXPos, DefaultAddYPos);

			scaling = defaultScaling;
			scaleValue = defaultScaleValue;
			scaleFactor = defaultScaleFactor;

			userInteraction = true;
			UIEnabled = true;
			UndoRedoEnabled = true;
			DeselectAutomatically = true;

			InitializeComponent();
			textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
			comboBox1.LostFocus += new EventHandler(comboBox1_LostFocus);

			backgroundColour = SystemColors.Window;
			readOnlyColour = SystemColors.Control;
			elementColour = Color.Black;
			elementBackgroundColour = Color.White;
			monitoringColour = Color.LimeGreen;
			gridLineColour = Color.LightGray;
			actionColour = Color.Black;
			actionBackgroundColour = Color.White;
			subchartColour = Color.DarkBlue;
			subchartBackgroundColour = Color.White;
			transitionExpressionColour = Color.Blue;
			transitionNameColour = Color.Black;
			errorColour = Color.Red;
			InvalidColourBrush = new SolidBrush(errorColour);
			STDefaultColour = Color.Black;
			STKeywordColour = Color.Blue;
			STCommentColour = Color.Green;
			STHighlightFgdColour = SystemColors.HighlightText;
			STHighlightBgdColour = SystemColors.Highlight;

			textFont = new Font(FontFamily.GenericSansSerif, 8.25f);
			smallTextFont = new Font(textFont.Name, textFont.SizeInPoints * 8f / 10f);
			gridSize = DefaultGridSize;
			SetSizes(DefaultCellSize, DefaultCellSize, DefaultElementWidth / DefaultCellSize);

			UpdateBackgroundColour();
			InitUndoRedo(DefaultUndoLimit);
		}

		/// <summary>
		/// A page of the scroll range is the visible client area.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			autoScrollPageSize = ClientSize;
			SetScrollBars();
		}

		internal string GetResourceString(string key)
		{
			return resourceTable.GetString(key);
		}

		#endregion Construction

		#region Scaling and Zoom

		internal int ScaleValue(int value)
		{
			return scaling ? (int)(value * scaleFactor) : value;
		}
		internal float ScaleValue(float value)
		{
			return scaling ? value * scaleFactor : value;
		}
		internal Point ScaleValue(Point pt)
		{
			return new Point(ScaleValue(pt.X), ScaleValue(pt.Y));
		}
		internal Point ScaleValue(int x, int y)
		{
			return new Point(ScaleValue(x), ScaleValue(y));
		}
		internal Rectangle ScaleValue(Rectangle rect)
		{
			return new Rectangle(ScaleValue(rect.X), ScaleValue(rect.Y), ScaleValue(rect.Width), ScaleValue(rect.Height));
		}
		internal int UnScaleValue(int value)
		{
			return scaling ? (int)(value / scaleFactor) : value;
		}
		internal Point UnScaleValue(int x, int y)
		{
			return new Point(UnScaleValue(x), UnScaleValue(y));
		}
		internal Rectangle UnScaleValue(Rectangle rect)
		{
			return new Rectangle(UnScaleValue(rect.X), UnScaleValue(rect.Y), UnScaleValue(rect.Width), UnScaleValue(rect.Height));
		}

		/// <summary>
		/// Sets the zoom in percent, kept within scaleMin and scaleMax; 100 percent turns scaling
		/// off.
		/// </summary>
		private void SetZoom(int percent)
		{
			scaleValue = Math.Max(scaleMin, Math.Min(scaleMax, percent));
			scaleFactor = scaleValue / (float)scalePercentage;
			scaling = (scaleValue != scalePercentage);
			SetScrollBars();
			Invalidate();
		}
		public void ZoomIn()
		{
			SetZoom(scaleValue + scaleIncrenment);
		}
		public void ZoomOut()
		{
			SetZoom(scaleValue - scaleIncrenment);
		}
		/// <summary>
		/// Picks the largest zoom step at which the whole drawing fits the client area.
		/// </summary>
		public void ZoomToFit()
		{
			SetMaximumDrawingArea();
			if (drawingSize.Width > 0 && drawingSize.Height > 0)
			{
				int percent = Math.Min(ClientSize.Width * scalePercentage / drawingSize.Width,
					ClientSize.Height * scalePercentage / drawingSize.Height);
				SetZoom(percent - percent % scaleIncrenment);
			}
		}
		public void ResetZoom()
		{
			scaling = defaultScaling;
			scaleValue = defaultScaleValue;
			scaleFactor = defaultScaleFactor;
			SetScrollBars();
			Invalidate();
		}
		public bool CanZoomIn()
		{
			return scaleValue < scaleMax;
		}
		public bool CanZoomOut()
		{
			return scaleValue > scaleMin;
		}
		public bool CanZoomToFit()
		{
			return Elements.Count > 0;
		}
		public bool CanResetZoom()
		{
			return scaleValue != defaultScaleValue;
		}

		/// <summary>
		/// The drawing reaches to the right and bottom edges of the visible elements plus one
		/// horizontal spacing, so there is always room to add beside and below them.
		/// </summary>
		private void SetMaximumDrawingArea()
		{
			Size extent = new Size(0, 0);
			foreach (SFCElement el in Elements)
			{
				if (el.Visible)
				{
					Rectangle rect = el.GetVisibleRect();
					extent.Width = Math.Max(extent.Width, rect.Right);
					extent.Height = Math.Max(extent.Height, rect.Bottom);
				}
			}
			drawingSize = extent + new Size(HorizontalSpacing, HorizontalSpacing);
		}

		#endregion Scaling and Zoom

		#region Import and Paste

		/// <summary>
		/// Reads XML (already pre-processed) or SFC text into a new SFCSerializableData and, when
		/// setElements is set, merges its elements and wires into the chart. Returns false when
		/// the XML cannot be read; with setElements false the data is only read.
		/// </summary>
		public bool SetData(bool isXML, string data, bool clearExisting, bool selectAllNew, bool setElements, Point topLeft)
		{
			SFCSerializableData newData;
			if (isXML)
			{
				try
				{
					newData = (SFCSerializableData)serializer.Deserialize(new StringReader(data));
				}
				catch (InvalidOperationException E)
				{
					// Reported as GetDataAsXml reports a failed serialization.
					Show(E.ToString());
					return false;
				}
			}
			else
			{
				newData = new SFCReader(this).ReadSFCText(data);
			}
			serializableData = newData;

			if (setElements)
			{
				if (clearExisting)
				{
					Connectors.Clear();
					Elements.Clear();
					ElementIndex.Clear();
					currentElement = null;
				}
				serializableData.TidyAfterSerializeIn(this, topLeft);
				TransferSerializedElements();
				Connectors.AddRange(serializableData.Connectors);
				// Selection and current element are taken before UpdateAfterChange, which reuses
				// serializableData for the XML it saves.
				if (selectAllNew)
				{
					SelectSerializedNewItems();
				}
				if (serializableData.CurrentElement != null)
				{
					currentElement = serializableData.CurrentElement;
				}
				UpdateAfterChange();
			}
			return true;
		}

		/// <summary>
		/// Pastes the clipboard text, XML or SFC text, as new selected elements. At the mouse the
		/// elements go where the user last clicked; from a menu command or otherwise they go to
		/// the default paste offset from the top-left corner of the view.
		/// </summary>
		public bool Paste(bool atMouse)
		{
			if (inPlaceEditSubEl != SFCSubElement.None)
				return false;
			IDataObject iData = Clipboard.GetDataObject();
			if (iData == null || !iData.GetDataPresent(DataFormats.Text))
				return false;
			string text = (string)iData.GetData(DataFormats.Text);

			if (atMouse && !MainMenuOp)
			{
				PasteLocation = MousePoint;
			}
			else
			{
				PasteLocation = UnScaleValue(-AutoScrollPosition.X, -AutoScrollPosition.Y);
				PasteLocation.Offset(DefaultPasteXPos, DefaultPasteYPos);
			}

			bool pasted = false;
			if (IsXml(text))
			{
				pasted = SetDataAsXml(text, false, true, true, PasteLocation);
			}
			else if (IsST(text))
			{
				pasted = SetDataAsST(text, false, true, true, PasteLocation);
				// SFC text carries no positions, so the pasted elements (the new selection) are laid
				// out here, from the first of them as the text gives it: they all stand at the paste
				// location, where a walk of the selection by position would meet them in no order.
				if (pasted)
				{
					foreach (SFCElement el in Elements)
					{
						if (el.Selected && !(el is SFCActionBlock))
						{
							el.TidyPosition(el, null, 0, true);
							break;
						}
					}
					UpdateAfterChange();
				}
			}
			return pasted;
		}

		#endregion Import and Paste

		#region Rubber Bands

		/// <summary>
		/// XOR-draws the last rubber-band frame again, which removes it, and forgets it.
		/// </summary>
		private void EraseRubberBandRectangle()
		{
			if (!oldRect.IsEmpty)
			{
				DrawReversibleFrame(oldRect);
				oldRect = Rectangle.Empty;
			}
		}

		/// <summary>
		/// XOR-draws the last rubber-band line again, which removes it, and forgets it.
		/// </summary>
		private void EraseRubberBandLine()
		{
			if (OldPt1 != OldPt2)
			{
				ControlPaint.DrawReversibleLine(OldPt1, OldPt2, Color.Black);
				OldPt2 = OldPt1;
			}
		}

		#endregion Rubber Bands

		#region Element Creation

		/// <summary>
		/// Puts a new convergence above a step that is already fed by a transition, so a second
		/// transition can join it. Returns null when the step's input may not feed a convergence
		/// or a convergence may not feed the step.
		/// </summary>
		internal SFCConvergence InsertConvergence(SFCElement step)
		{
			SFCConvergence conv = new SFCConvergence();
			if (!(step is SFCStep) || step.FirstInput == null
				|| !step.FirstInput.CanConnectToTypeOf(conv) || !conv.CanConnectToTypeOf(step))
			{
				return null;
			}
			AddElement(conv, true);
			InsertConvergenceAbove(conv, (SFCStep)step);
			return conv;
		}

		#endregion Element Creation

		#region Host Callbacks

		/// <summary>
		/// Asks the host for the declared symbols of each scope. The host answers with the
		/// names of the scope as one comma-separated list.
		/// </summary>
		private void GetSymbols()
		{
			if (getSymbolsHandler == null)
				return;
			m_LocalSymbols = GetScopeSymbols("LOCAL");
			m_ProgramSymbols = GetScopeSymbols("PROGRAM");
			m_GlobalSymbols = GetScopeSymbols("GLOBAL");
			m_TagSymbols = GetScopeSymbols("TAG");
		}

		private string[] GetScopeSymbols(string scope)
		{
			string pou, names;
			getSymbolsHandler("", scope, "", out pou, out names);
			if (names == null || names.Length == 0)
				return new string[0];
			return names.Split(',');
		}

		/// <summary>
		/// Returns the declared spelling of a symbol typed in any case, or the text unchanged
		/// when no symbol matches.
		/// </summary>
		private string GetMatchSymbol(string text)
		{
			string[][] scopes = { m_LocalSymbols, m_ProgramSymbols, m_GlobalSymbols, m_TagSymbols };
			foreach (string[] symbols in scopes)
			{
				if (symbols == null)
					continue;
				foreach (string symbol in symbols)
				{
					if (String.Compare(symbol.Trim(), text.Trim(), true) == 0)
						return symbol.Trim();
				}
			}
			return text;
		}

		/// <summary>
		/// Asks the host for the type and access of a symbol; both are left as they are when no
		/// host is attached.
		/// </summary>
		internal void GetSymbolAttributes(string symbol, ref string typeName, ref string kind)
		{
			if (getSymbolAttrHandler != null)
			{
				string type, access;
				getSymbolAttrHandler(symbol, out type, out access);
				typeName = type;
				kind = access;
			}
		}

		/// <summary>
		/// Asks the host to create a Boolean symbol and waits up to one second for its answer
		/// through CreateBooleanSymbolResult. Without a host there is nothing to create.
		/// </summary>
		internal bool CreateBooleanSymbol(string name, ref string errorMessage)
		{
			if (createBooleanSymbolHandler == null)
				return true;
			CreateBooleanSymbolEvent.Reset();
			createBooleanSymbolHandler(ValidationType.NewSymbolName, name);
			if (!CreateBooleanSymbolEvent.WaitOne(new TimeSpan(0, 0, 1), false))
			{
				errorMessage = GetResourceString("TimedOutEvent");
				return false;
			}
			errorMessage = ValidationText;
			return NumValidationErrors == 0;
		}

		private void SetStepTimerIntervalFlag(string step, bool msTimer)
		{
			if (setStepTimerIntervalFlagHandler != null)
			{
				setStepTimerIntervalFlagHandler(step, msTimer);
			}
		}

		/// <summary>
		/// Sends a line to the host's message window for this chart.
		/// </summary>
		private void Fire_Message(string message)
		{
			if (messageHandler != null)
			{
				messageHandler(sfcChartName, 0, message);
			}
		}

		/// <summary>
		/// The host opens the action's body in its action editor.
		/// </summary>
		internal void OpenActionDef(string action)
		{
			if (openActionDefHandler != null)
			{
				openActionDefHandler(action);
			}
		}

		/// <summary>
		/// The action the current element stands for: an action block's own, or for a step the
		/// block last selected among its actions. Empty when there is none.
		/// </summary>
		private string GetCurrentActionName()
		{
			if (currentElement is SFCActionBlock)
				return ((SFCActionBlock)currentElement).DisplayName;
			if (currentElement is SFCStep)
			{
				ArrayList blocks = ((SFCStep)currentElement).actionBlocks;
				if (blocks.Count > 0)
					return ((SFCActionBlock)blocks[Math.Min(nBlock, blocks.Count - 1)]).DisplayName;
			}
			return "";
		}

		#endregion Host Callbacks

		#region Online Operations

		private bool CanForce()
		{
			return Monitoring && (currentElement is SFCStep || currentElement is SFCTransition);
		}
		public bool CanForceOn()
		{
			return CanForce();
		}
		public bool CanForceOff()
		{
			return CanForce();
		}
		/// <summary>
		/// Only a forced step or transition can have its force cancelled.
		/// </summary>
		public bool CanForceCancel()
		{
			if (!CanForce())
				return false;
			if (currentElement is SFCStep)
				return ((SFCStep)currentElement).forced;
			return ((SFCTransition)currentElement).forced;
		}

		/// <summary>
		/// Asks the host to force the current step or transition ("ON", "OFF") or to release it
		/// ("CANCEL"). The forced state shown comes back through UpdateSFC.
		/// </summary>
		private bool Force(string state)
		{
			if (forceHandler == null)
				return false;
			string type = (currentElement is SFCStep) ? "STEP" : "TRANSITION";
			forceHandler(currentElement.Name, type, state);
			return true;
		}
		public bool ForceOn()
		{
			return CanForceOn() && Force("ON");
		}
		public bool ForceOff()
		{
			return CanForceOff() && Force("OFF");
		}
		public bool ForceCancel()
		{
			return CanForceCancel() && Force("CANCEL");
		}

		public bool CanSetStepTimerValue()
		{
			return Monitoring && currentElement is SFCStep
				&& ((SFCStep)currentElement).StepType != SFCStepType.Subchart;
		}

		/// <summary>
		/// Sends a new timer value for the current step to the host. The user enters it, starting
		/// from the value shown; without user interaction the value shown is sent.
		/// </summary>
		public bool SetStepTimerValue()
		{
			if (!CanSetStepTimerValue())
				return false;
			SFCStep step = (SFCStep)currentElement;
			int time = step.TimerValue;
			if (userInteraction && !PromptForValue(menuItemOnlineStepSetTimerVal.Text.Replace("&", ""), ref time))
				return false;
			SetStepTimerValue(step.Name, time);
			return true;
		}

		/// <summary>
		/// A small modal dialog for one whole number; false when it is cancelled.
		/// </summary>
		private bool PromptForValue(string caption, ref int value)
		{
			using (Form dlg = new Form())
			{
				NumericUpDown number = new NumericUpDown();
				Button ok = new Button();
				Button cancel = new Button();
				number.Maximum = int.MaxValue;
				number.Value = Math.Max(0, value);
				number.SetBounds(12, 12, 196, 20);
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(52, 44, 75, 23);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(133, 44, 75, 23);
				dlg.Text = caption;
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.MinimizeBox = false;
				dlg.MaximizeBox = false;
				dlg.ShowInTaskbar = false;
				dlg.ClientSize = new Size(220, 79);
				dlg.Controls.AddRange(new Control[] { number, ok, cancel });
				dlg.AcceptButton = ok;
				dlg.CancelButton = cancel;
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;
				value = (int)number.Value;
				return true;
			}
		}

		/// <summary>
		/// Commits an open in-place edit. False when the value was refused and the editor is
		/// open again.
		/// </summary>
		public bool EndInPlaceEdit()
		{
			if (IsInplaceEdit())
			{
				UpdateAfterInPlaceEdit();
			}
			return !IsInplaceEdit();
		}

		#endregion Online Operations

		#region Renaming by the Host

		public void RenameAction(string oldName, string newName)
		{
			foreach (SFCStep step in GetActionUsedSteps(oldName))
			{
				foreach (SFCActionBlock block in step.actionBlocks)
				{
					if (block.DisplayName == oldName)
						block.DisplayName = newName;
				}
			}
			UpdateAfterChange();
		}

		/// <summary>
		/// Renames the transitions whose whole condition is the named transition.
		/// </summary>
		public void RenameNamedTransition(string oldName, string newName)
		{
			foreach (SFCElement el in Elements)
			{
				SFCTransition trans = el as SFCTransition;
				if (trans != null && trans.NamedTransition.Length > 0 && trans.Expression == oldName)
					trans.Expression = newName;
			}
			UpdateAfterChange();
		}

		public void RenameSubchart(string oldName, string newName)
		{
			foreach (SFCElement el in Elements)
			{
				SFCStep step = el as SFCStep;
				if (step != null && step.StepType == SFCStepType.Subchart && step.SubchartName == oldName)
					step.SubchartName = newName;
			}
			UpdateAfterChange();
		}

		#endregion Renaming by the Host

		#region Menu Handlers

		private void ShowAllActions(bool show)
		{
			BeginMultipleChanges();
			foreach (SFCElement el in Elements)
			{
				if (el is SFCStep)
					ShowAction((SFCStep)el, show);
			}
			EndMultipleChanges();
		}
		private void OnShowAllActions(object sender, EventArgs e)
		{
			ShowAllActions(true);
		}
		private void OnHideAllActions(object sender, EventArgs e)
		{
			ShowAllActions(false);
		}

		private void menuItemNewSubchart_Click(object sender, EventArgs e)
		{
			AddSubchartBody();
		}
		private void menuItemTransNewSubchart_Click(object sender, EventArgs e)
		{
			AddSubchartBody();
		}
		private void menuItemConvNewSubchart_Click(object sender, EventArgs e)
		{
			AddSubchartBody();
		}

		private void menuItemExistingSubchart_Click(object sender, EventArgs e)
		{
			CreateStep(SFCStepType.Subchart);
		}
		private void menuItemTransExistingSubchart_Click(object sender, EventArgs e)
		{
			CreateStep(SFCStepType.Subchart);
		}
		private void menuItemConvExistingSubchart_Click(object sender, EventArgs e)
		{
			CreateStep(SFCStepType.Subchart);
		}
		private void menuItemConvReturnStep_Click(object sender, EventArgs e)
		{
			CreateStep(SFCStepType.Return);
		}

		private void menuItemStepandTrans_Click(object sender, EventArgs e)
		{
			CreateStepTransition();
		}
		private void menuItemTransandStep_Click(object sender, EventArgs e)
		{
			CreateTransitionStep();
		}

		private void menuItemImportST_Click(object sender, EventArgs e)
		{
			ImportFromST();
		}
		private void menuItemExportST_Click(object sender, EventArgs e)
		{
			ExportToST();
		}

		private void menuDisplayMS_Click(object sender, EventArgs e)
		{
			SetStepTimer(true);
		}
		private void menuItemStepDisplaySec_Click(object sender, EventArgs e)
		{
			SetStepTimer(false);
		}

		/// <summary>
		/// Adds a Boolean action and opens its name for editing; the action block has the host
		/// create the Boolean symbol when the name is entered.
		/// </summary>
		private void menuItemActionBoolean_Click(object sender, EventArgs e)
		{
			if (AddActionWithName("", true) != null)
			{
				EditBoolActionName();
			}
		}

		private void ShowConnectorDlg()
		{
			ConnectorDlg dlg = new ConnectorDlg(this, Elements);
			dlg.ShowDialog(this);
		}
		private void menuItemStepAddConnection_Click(object sender, EventArgs e)
		{
			ShowConnectorDlg();
		}
		private void menuItemTransAddConnection_Click(object sender, EventArgs e)
		{
			ShowConnectorDlg();
		}
		private void menuItemDivAddConnection_Click(object sender, EventArgs e)
		{
			ShowConnectorDlg();
		}
		private void menuItemConvAddConnection_Click(object sender, EventArgs e)
		{
			ShowConnectorDlg();
		}
		private void menuItemSSDAddConnection_Click(object sender, EventArgs e)
		{
			ShowConnectorDlg();
		}
		private void menuItemSSCAddConnection_Click(object sender, EventArgs e)
		{
			ShowConnectorDlg();
		}

		private void menuItemStepJumpTo_Click(object sender, EventArgs e)
		{
			CreateConnector(ConnectorDrawingStatus.ConnectingTo, currentElement, true);
		}
		private void menuItemTransJumpFrom_Click(object sender, EventArgs e)
		{
			CreateConnector(ConnectorDrawingStatus.ConnectingFrom, currentElement, true);
		}

		/// <summary>
		/// A jump is drawn from the transition, so for a step the flag of its input transition
		/// is toggled.
		/// </summary>
		private void menuItemStepDrawJumpTo_Click(object sender, EventArgs e)
		{
			if (currentElement != null && currentElement.FirstInput is SFCTransition)
			{
				currentElement.FirstInput.ShowAsJump = !currentElement.FirstInput.ShowAsJump;
				UpdateAfterChange();
			}
		}
		private void menuItemTransDrawJumpFrom_Click(object sender, EventArgs e)
		{
			if (currentElement is SFCTransition)
			{
				currentElement.ShowAsJump = !currentElement.ShowAsJump;
				UpdateAfterChange();
			}
		}

		private void menuItemStepOpenSubchartDef_Click(object sender, EventArgs e)
		{
			if (openSubchartDefHandler != null && currentElement is SFCStep)
			{
				openSubchartDefHandler(((SFCStep)currentElement).SubchartName);
			}
		}
		private void menuItemOnlineStepOpenSubchartDef_Click(object sender, EventArgs e)
		{
			menuItemStepOpenSubchartDef_Click(sender, e);
		}
		private void menuItemTransOpenTransDef_Click(object sender, EventArgs e)
		{
			if (openTransitionDefHandler != null && currentElement is SFCTransition)
			{
				openTransitionDefHandler(((SFCTransition)currentElement).DisplayExpression);
			}
		}
		private void menuItemOnlineTransOpenTransDef_Click(object sender, EventArgs e)
		{
			menuItemTransOpenTransDef_Click(sender, e);
		}
		private void menuItemOpenActionDef_Click(object sender, EventArgs e)
		{
			OpenActionDef(GetCurrentActionName());
		}
		private void menuItemOnlineActionOpenActionDef_Click(object sender, EventArgs e)
		{
			menuItemOpenActionDef_Click(sender, e);
		}

		private void TidySelectedElements_Click(object sender, EventArgs e)
		{
			TidySelectedElementPositions();
		}

		/// <summary>
		/// The browse button beside a Boolean action name lets the host pick a BOOL symbol.
		/// </summary>
		private void button1_MouseDown(object sender, MouseEventArgs e)
		{
			if (getSymbolsHandler != null && inPlaceEditSubEl == SFCSubElement.ABBoolName)
			{
				string pou, name;
				getSymbolsHandler("BOOL", "", "", out pou, out name);
				if (name != null && name.Length > 0)
					textBox1.Text = name;
				textBox1.Focus();
			}
		}

		/// <summary>
		/// An online edit opens the chart for editing and keeps a copy to return to if it is
		/// cancelled; sending it closes the chart again and passes the result to the host.
		/// </summary>
		private void menuItemOnlineEditBegin_Click(object sender, EventArgs e)
		{
			if (OnlineEditInProgress)
				return;
			onlineEditXml = GetDataAsXml(SelectionType.All, true);
			OnlineEditInProgress = true;
			SetReadOnly(false);
			Fire_Message(((MenuItem)sender).Text);
		}
		private void menuItemOnlineEditSend_Click(object sender, EventArgs e)
		{
			if (!OnlineEditInProgress || !EndInPlaceEdit())
				return;
			OnlineEditInProgress = false;
			SetReadOnly(true);
			UpdateAfterChange();
			Fire_Message(((MenuItem)sender).Text);
		}
		private void menuItemOnlineEditCancel_Click(object sender, EventArgs e)
		{
			if (!OnlineEditInProgress)
				return;
			inPlaceEditSubEl = SFCSubElement.None;
			textBox1.Visible = false;
			comboBox1.Visible = false;
			SetDataAsXml(onlineEditXml, true, false, true, new Point(-1, -1));
			OnlineEditInProgress = false;
			SetReadOnly(true);
			Fire_Message(((MenuItem)sender).Text);
		}

		private void menuItemOnlineNoSelShowAllAB_Click(object sender, EventArgs e)
		{
			ShowAllActions(true);
		}
		private void menuItemOnlineNoSelHideAllAB_Click(object sender, EventArgs e)
		{
			ShowAllActions(false);
		}
		private void menuItemOnlineNoSelTidyAll_Click(object sender, EventArgs e)
		{
			TidyAllElementPositions(false);
		}
		private void menuItemOnlineTidyDescend_Click(object sender, EventArgs e)
		{
			TidyDescendantElementPositions();
		}

		private void menuItemOnlineStepForceOn_Click(object sender, EventArgs e)
		{
			ForceOn();
		}
		private void menuItemOnlineStepForceOff_Click(object sender, EventArgs e)
		{
			ForceOff();
		}
		private void menuItemOnlineStepForceCancel_Click(object sender, EventArgs e)
		{
			ForceCancel();
		}
		private void menuItemOnlineTransForceOn_Click(object sender, EventArgs e)
		{
			ForceOn();
		}
		private void menuItemOnlineTransForceOff_Click(object sender, EventArgs e)
		{
			ForceOff();
		}
		private void menuItemOnlineTransForceCancel_Click(object sender, EventArgs e)
		{
			ForceCancel();
		}
		private void menuItemOnlineStepSetTimerVal_Click(object sender, EventArgs e)
		{
			SetStepTimerValue();
		}
		private void menuItemOnlineStepShowAB_Click(object sender, EventArgs e)
		{
			OnShowActions(sender, e);
		}
		private void menuItemOnlineActionDispInd_Click(object sender, EventArgs e)
		{
			menuItemDisplayIndicatorOnDiagram_Click(sender, e);
		}

		/// <summary>
		/// The spin button counts the action blocks from 1.
		/// </summary>
		private void SpinButton_ValueChanged(object sender, EventArgs e)
		{
			SelectSpecificActionBlock((int)SpinButton.Value - 1);
		}

		private void SFCEditorControl_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// The same help file as the connector dialog, resolved relative to the process.
			Help.ShowHelp(this, ConnectorDlg.HelpFile, HelpNavigator.TableOfContents);
			hlpevent.Handled = true;
		}

		#endregion Menu Handlers
	}
}
