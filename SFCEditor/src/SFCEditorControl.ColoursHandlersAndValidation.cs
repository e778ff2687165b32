/*
 * Part of the SFC editor control that connects a host to the chart model. Host-facing getters and
 * setters convert packed integer colours to and from System.Drawing.Color. The Can* queries
 * decide, from the selected element and the chart type, which commands are available. Menu and
 * control event handlers forward to editing operations or change a step's type directly. Wire
 * routing is scored by counting what a candidate path crosses, and names and expressions are
 * checked locally before they can be sent to the host, whose reply arrives through
 * ValidationResult and releases a wait in ValidateUsingContainer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SFCEditor
{
	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{
		public bool AutoEditNewElements
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		public bool AutoShowNewTransNames
		{
			get
			{
				return autoShowNewTransNames;
			}
			set
			{
				autoShowNewTransNames = value;
			}
		}
		public bool AutoShowAllTransitionNames
		{
			get
			{
				return autoShowAllTransitionNames;
			}
			set
			{
				// The setter applies the flag straight away to every existing transition, not only
				// to ones created later.
				autoShowAllTransitionNames = value;
				ShowTransitionNames(autoShowAllTransitionNames);
			}
		}
		
		//========================================
		// Conversion between colors.
		//========================================
		static System.Drawing.Color FromCXPColour(int colour)
		{
			// The packed int keeps red in the lowest byte, green in the next and blue in the
			// third. For example, 0x00FF8000 gives red 0x00, green 0x80 and blue 0xFF. The top
			// byte is ignored.
			int red = (colour & 0x0000FF);
			int green	= ((colour & 0x00FF00) >> 8);
			int blue = ((colour & 0xFF0000) >> 16);

			// The three-argument FromArgb returns a fully opaque colour.
			return Color.FromArgb(red, green, blue);
		}
		static int ToCXPColour(System.Drawing.Color colour)
		{
			int cxpColor;

			// This is the reverse of FromCXPColour, and alpha is dropped. For example, R=0x12,
			// G=0x34, B=0x56 packs to 0x563412.
			cxpColor = colour.R | (colour.G << 8) | (colour.B << 16);
			return cxpColor;
		}
		//========================================
		// IControl Implementation for the editor.
		//========================================
		public void SetSTKeywords(short group, string keywords)
		{
			// Not implemented in Software Verification.
		}
		public void RemoveAllSTKeywords()
		{
			// Not implemented in Software Verification.
		}
		public int GetSTKeywordColour(short group)
		{
			// The group argument is not read, so every keyword group reads and writes the single
			// STKeywordColour.
			return ToCXPColour(STKeywordColour);
		}
		public void SetSTKeywordColour(short group, int rgbColour)
		{
			STKeywordColour = FromCXPColour(rgbColour);
		}
		public int GetSTDefaultColour()
		{
			return ToCXPColour(STDefaultColour);
		}
		public void SetSTDefaultColour(int rgbColour)
		{
			STDefaultColour = FromCXPColour(rgbColour);
		}
		public int GetSTCommentColour()
		{
			return ToCXPColour(STCommentColour);
		}
		public void SetSTCommentColour(int rgbColour)
		{
			STCommentColour = FromCXPColour(rgbColour);
		}
		public int GetBackgroundColour()
		{
			return ToCXPColour(backgroundColour);
		}
		public void SetBackgroundColour(int rgbColour)
		{
			backgroundColour = FromCXPColour(rgbColour);
		}
		public void STHighlightLine(ulong pos)
		{
			// Not implemented in Software Verification.
		}
		public void SetSTHighlightColour(int fgdColour, int bgdColour)
		{
			STHighlightFgdColour = FromCXPColour(fgdColour);
			STHighlightBgdColour = FromCXPColour(bgdColour);
		}
		public void GetSTHighlightColour(ref int fgdColour, ref int bgdColour)
		{
			// Both values are written through ref parameters in the same packed layout that
			// SetSTHighlightColour accepts.
			fgdColour = ToCXPColour(STHighlightFgdColour);
			bgdColour = ToCXPColour(STHighlightBgdColour);
		}
		public void SetReadOnly(bool readOnly)
		{
			ReadOnly = readOnly;
			// This runs after ReadOnly is assigned, so the background update sees the new flag.
			UpdateBackgroundColour();
		}
		public void SetOnlineEditStatus(bool bStatus)
		{
			OnlineEditInProgress = bStatus;
		}
		public void SuppressActiveStepSelection(bool suppress)
		{
			SuppressActStepSel = suppress;
		}
		public int GetReadOnlyColour()
		{
			return ToCXPColour(readOnlyColour);
		}
		public void SetReadOnlyColour(int rgbColour)
		{
			readOnlyColour = FromCXPColour(rgbColour);;
		}
		public void SetMonitoringColour(int rgbColour)
		{
			monitoringColour = FromCXPColour(rgbColour);
		}
		public int GetMonitoringColour()
		{
			return ToCXPColour(monitoringColour);
		}
		public void SetElementColour(int rgbColour)
		{
			elementColour = FromCXPColour(rgbColour);
		}
		public int GetElementColour()
		{
			return ToCXPColour(elementColour);
		}
		public void SetElementBackgroundColour(int rgbColour)
		{
			elementBackgroundColour = FromCXPColour(rgbColour);
		}
		public int GetElementBackgroundColour()
		{
			return ToCXPColour(elementBackgroundColour);
		}
		public void SetTransitionExpressionColour(int rgbColour)
		{
			transitionExpressionColour = FromCXPColour(rgbColour);
		}
		public int GetTransitionExpressionColour()
		{
			return ToCXPColour(transitionExpressionColour);
		}
		public void SetTransitionNameColour(int rgbColour)
		{
			transitionNameColour = FromCXPColour(rgbColour);
		}
		public int GetTransitionNameColour()
		{
			return ToCXPColour(transitionNameColour);
		}
		public void SetActionColour(int rgbColour)
		{
			actionColour = FromCXPColour(rgbColour);
		}
		public int GetActionColour()
		{
			return ToCXPColour(actionColour);
		}
		public void SetActionBackgroundColour(int rgbColour)
		{
			actionBackgroundColour = FromCXPColour(rgbColour);
		}
		public int GetActionBackgroundColour()
		{
			return ToCXPColour(actionBackgroundColour);
		}
		public void SetSubchartStepColour(int rgbColour)
		{
			subchartColour = FromCXPColour(rgbColour);
		}
		public int GetSubChartStepColour()
		{
			return ToCXPColour(subchartColour);
		}
		public void SetSubchartStepBackgroundColour(int rgbColour)
		{
			subchartBackgroundColour = FromCXPColour(rgbColour);
		}
		public int GetSubChartStepBackgroundColour()
		{
			return ToCXPColour(subchartBackgroundColour);
		}
		public void SetGridLineColour(int rgbColour)
		{
			gridLineColour = FromCXPColour(rgbColour);
		}
		public int GetGridLineColour()
		{
			return ToCXPColour(gridLineColour);
		}
		//========================================
		// IControl Implementation for the editor.
		//========================================
		public void RefreshSFC()
		{
			UpdateAfterChange();
		}
		public void UnHighlightST()
		{
			// Not Implemented in the Software Veirifcation Tool.
		}

		//========================================
		// Can* commands from the HMI
		// Controlling the state of menu items, etc
		//========================================
		public bool CanCreateSSDivergence()
		{
			if (currentElement == null)
				return false;

			// Besides a direct connection, a transition whose first output is a step also
			// qualifies.
			return currentElement.CanConnectTo(SSDivergence) || ((currentElement is SFCTransition) && (currentElement.FirstOutput is SFCStep));

		}

		public bool CanCreateSSConvergence()
		{
			if (currentElement == null)
				return false;

			// A Return step never offers a simultaneous convergence, even if it could connect to
			// one.
			if ((currentElement is SFCStep) && (((SFCStep)currentElement).StepType == SFCStepType.Return))
				return false;

			return currentElement.CanConnectTo(SSConvergence) || ((currentElement is SFCStep) && (currentElement.FirstOutput is SFCTransition));
		}

		public bool CanCreateStepTransition()
		{
			if (currentElement == null)
				return false;

			return currentElement.CanConnectToTypeOf(Step);
		}

		public bool CanCreateTransitionStep()
		{
			if (currentElement == null)
				return false;

			return currentElement.CanConnectToTypeOf(Transition)
				&& !((currentElement is SFCStep) 
				&& (((SFCStep)currentElement).StepType == SFCStepType.Return));
		}

		public bool CanInsertStep()
		{
			// Insertion above needs an element with no inputs yet that will accept a step as its
			// input.
			return this.currentElement != null
				&& this.currentElement.CanConnectFromTypeOf(this.Step)
				&& (this.currentElement.NumInputs == 0);
		}

		public bool CanInsertTransition()
		{
			return this.currentElement != null
				&& this.currentElement.CanConnectFromTypeOf(this.Transition)
				&& (this.currentElement.NumInputs == 0);
		}

		public bool CanInsertStepTransition()
		{
			// Unlike CanInsertStep and CanInsertTransition, this check does not require the
			// element to be free of inputs.
			return this.currentElement != null
				&& this.currentElement.CanConnectFromTypeOf(this.Transition);
		}

		public bool CanInsertTransitionStep()
		{
			return this.currentElement != null
				&& this.currentElement.CanConnectFromTypeOf(this.Step);
		}

		public bool CanInsertConvergentTransitionAbove()
		{
			return this.currentElement is SFCConvergence;
		}

		public bool CanInsertSSConvergentStepAbove()
		{
			return this.currentElement is SFCSSConvergence;
		}

		public bool CanToggleInitialStep()
		{
			// This has the same condition as CanSetInitialStep, listed in a different order. Only
			// top-level charts have Initial steps, and subchart steps are never retyped.
			return this.currentElement is SFCStep
				&& this.ChartType == SFCChartType.SFCChart
				&& (((SFCStep)currentElement).StepType != SFCStepType.Subchart);
		}

		public bool CanSetInitialStep()
		{
			return this.ChartType == SFCChartType.SFCChart
				&& this.currentElement is SFCStep
				&& (((SFCStep)currentElement).StepType != SFCStepType.Subchart);
		}


		public bool CanSetNormalStep()
		{
			return this.currentElement is SFCStep
				&& (((SFCStep)currentElement).StepType != SFCStepType.Subchart);
		}

		public bool CanSetEntryStep()
		{
			return this.ChartType == SFCChartType.Subchart
				&& this.currentElement is SFCStep
				&& (((SFCStep)currentElement).StepType != SFCStepType.Subchart);
		}

		public bool CanSetReturnStep()
		{
			// A Return step must have no outputs, so a step that already leads somewhere cannot be
			// made a Return step.
			return (this.ChartType == SFCChartType.Subchart) 
				&& (this.currentElement is SFCStep) 
				&& (((SFCStep)this.currentElement).StepType != SFCStepType.Subchart)
				&& (this.currentElement.NumOutputs == 0);
		}

		public bool CanTidyDescendantElements()
		{
			return this.currentElement != null;
		}

		public bool CanCreateActionBlock()
		{
			// Steps that call a subchart cannot hold actions. When an action block is selected, a
			// further block can be added to its parent step, as AddActionWithName does.
			if ( this.currentElement is SFCStep )
			{
				SFCStep step = (SFCStep) this.currentElement;
				if ( step.StepType == SFCStepType.Subchart )
					return false;
				else
					return true;
			}
			if (this.currentElement is SFCActionBlock)
				return true;

			return false;
		}

		public bool CanCreateExistingActionBlock()
		{
			// ActionList is the comma-separated action list supplied by the host through
			// SFCSymbolNames. An empty list means there is nothing existing to pick.
			if (this.ActionList == "")
				return false;
			return this.CanCreateActionBlock();
		}

		public bool CanCreateSubchartStep()
		{
			// SubchartList also comes from SFCSymbolNames, and an empty list hides the option.
			if (CanCreateStep() && this.SubchartList != "")
				return true;
			return false;
		}


		public bool CanCreateEntryStep()
		{
			// An Entry step is offered only when nothing is selected and the chart is a subchart.
			if (CurrentElement == null && ChartType == SFCChartType.Subchart)
			{
				// Can only have on ENTRY step on a subchart.
				bool EntryFound = false;
				// This scans every element for an existing Entry step and stops at the first one
				// found.
				foreach (SFCElement elem in this.Elements)
				{
					if (elem != null && elem  is SFCStep)
					{
						SFCStep step = (SFCStep)elem;
						if (step.StepType == SFCStepType.Entry)
						{
							EntryFound = true;
							break;
						}
					}
				}

				if (EntryFound)
					return false;
				else
					return true;
			}

			return false;
		}

		public bool CanCreateReturnStep()
		{
			// Can aways have a RETURN step on a subchart.
			if (ChartType != SFCChartType.Subchart)
				return false;

			// If there is no current element, create a Return step.
			if (CurrentElement == null)
			{
				// With no selection, the step is placed on its own. Otherwise it must follow a
				// transition or convergence that can take a step.
				return true;
			}
			else if ( this.CurrentElement is SFCTransition && this.CanCreateStep())
			{
				return true;
			}
			if ( this.CurrentElement is SFCConvergence && this.CanCreateStep())
			{
				return true;
			}
			else
				return false;
		}

		public bool CanShowActions()
		{
			if (this.currentElement as SFCStep != null)
			{
				SFCStep step = (SFCStep)this.currentElement;
				// Only a step with at least one action block has actions to toggle.
				return step.actionBlocks.Count > 0;
			}
			return false;
		}
		public bool CanSelectAll()
		{
			if (this.ReadOnly)
				return false;

			return true;
		}
		private bool SetNoSelect()
		{
			NoSelect = true;
			return true;
		}
		public bool CanAddConnector()
		{

			// Read-only returns false before the cache is consulted, so the cache is not filled
			// while read-only.
			if (this.ReadOnly)
				return false;

			// This is very costly, so don't do it every time the Tools menu is shown.
			if (!CanAddConnectorCalculated)
			{
				// The flag is set before the search, so every later call returns the cached
				// CanAddConnectorOK until something clears CanAddConnectorCalculated.
				CanAddConnectorCalculated = true;

				// The search tries ordered pairs and returns at the first pair that can connect.
				// With 50 elements, that is up to 50×49 = 2450 CanConnectTo calls.
				foreach (SFCElement src in this.Elements)
				{
					foreach (SFCElement dest in this.Elements)
					{
						if ( (src != dest) && src.CanConnectTo(dest) )
						{
							CanAddConnectorOK = true;
							return CanAddConnectorOK;
						}
					}
				}
				CanAddConnectorOK = false;
			}

			return CanAddConnectorOK;
		}

		private void ValidateSFC_Click(object sender, System.EventArgs e)
		{
			ValidateSFC();
		}

		private void SelectAll_Click(object sender, System.EventArgs e)
		{
			SelectAll();
		}


		private void TransitionStep_Click(object sender, System.EventArgs e)
		{
			CreateTransitionStep();
		}

		private void TidyElementPositions_Click(object sender, System.EventArgs e)
		{
			TidyElementPositions();
		}


		//========================================
		// X events / Callbacks
		// These callbacks are as the result of menu
		// selections moving the model forward.
		//========================================
		private void OnUndo(object sender, System.EventArgs e)
		{
			Undo();
		}

		private void OnRedo(object sender, System.EventArgs e)
		{
			Redo();
		}

		private void ConnectTo_Click(object sender, System.EventArgs e)
		{
			ConnectTo();
		}

		private void menuItemEditAQualifier_Click(object sender, System.EventArgs e)
		{
			EditActionQualifier();
		}
	
		private void menuItemAQTime_Click(object sender, System.EventArgs e)
		{
			EditActionQualifierTime();
		}

		private void DeleteConnectionFrom_Click(object sender, System.EventArgs e)
		{
			DeleteConnectionFrom();
		}

		private void DeleteConnectionTo_Click(object sender, System.EventArgs e)
		{
			DeleteConnectionTo();
		}


		private void DrawConnector_Click(object sender, System.EventArgs e)
		{
			DrawConnector();
		}

		private void OnExportToXML(object sender, System.EventArgs e)
		{
			ExportToXML();

		}

		private void OnImportFromXML(object sender, System.EventArgs e)
		{
			ImportFromXML();
		}

		private void ConnectFrom_Click(object sender, System.EventArgs e)
		{
			ConnectFrom();
		}

		private void OnStep(object sender, System.EventArgs e)
		{
			CreateStep(SFCStepType.Normal);
		}

		private void OnTransition(object sender, System.EventArgs e)
		{
			CreateTransition();
		}

		private void OnEditDelete(object sender, System.EventArgs e)
		{
			this.Delete();
		}

		private void OnDivergence(object sender, System.EventArgs e)
		{
			CreateDivergence();
		}

		private void OnSSDivergence(object sender, System.EventArgs e)
		{
			CreateSSDivergence();
		}

		private void OnConvergence(object sender, System.EventArgs e)
		{
			CreateConvergence();
		}

		private void OnSSConvergence(object sender, System.EventArgs e)
		{
			CreateSSConvergence();
		}

		private void OnInsertConvergentTransitionAbove(object sender, System.EventArgs e)
		{
			InsertConvergentTransitionAbove();
		}

		private void OnInsertTransitionAbove(object sender, System.EventArgs e)
		{
			InsertTransitionAbove();
		}

		private void OnInsertStepAbove(object sender, System.EventArgs e)
		{
			InsertStepAbove();
		}

		private void OnInsertStepTransitionAbove(object sender, System.EventArgs e)
		{
			InsertStepTransitionAbove();
		}

		private void OnInsertTransitionStepAbove(object sender, System.EventArgs e)
		{
			InsertTransitionStepAbove();
		}

		private void OnInitialStep(object sender, System.EventArgs e)
		{
			// Only a top-level chart has an Initial step. Choosing a step that is already Initial
			// does nothing and skips the redraw.
			if (this.ChartType == SFCChartType.SFCChart 
				&& this.currentElement is SFCStep)
			{
				SFCStep step = (SFCStep) this.currentElement;

				if (step.StepType != SFCStepType.Initial)
				{
					// Every non-subchart step is reset to Normal, including any Entry or Return
					// step, so exactly one Initial step remains afterwards.
					foreach (SFCElement elem in this.Elements)
					{
						if (elem is SFCStep)
						{
							SFCStep elemStep = (SFCStep) elem;

							// The only time a Step is an ENTRY, AND subchart is when
							// it is a Subchart step.
							if (elemStep.StepType != SFCStepType.Subchart)
							{
								elemStep.StepType = SFCStepType.Normal;
							}
						}
					}

					step.StepType = SFCStepType.Initial;
					UpdateAfterChange();
				}
			}
		}

		private void OnNormalStep(object sender, System.EventArgs e)
		{
			if (this.currentElement is SFCStep)
			{
				SFCStep step = (SFCStep) this.currentElement;
				if (step.StepType != SFCStepType.Normal)
				{
					step.StepType = SFCStepType.Normal;
					UpdateAfterChange();
				}
			}
		}

		private void OnEntryStep(object sender, System.EventArgs e)
		{
			if (this.ChartType == SFCChartType.Subchart
				&& this.currentElement is SFCStep)
			{
				SFCStep step = (SFCStep) this.currentElement;
				if (step.StepType != SFCStepType.Entry)
				{
					// Can only have one entry step - so reset
					// existing entry step if found.
					foreach (SFCElement elem in this.Elements)
					{
						if (elem is SFCStep)
						{
							SFCStep elemStep = (SFCStep) elem;
							if (elemStep.StepType == SFCStepType.Entry)
							{
								elemStep.StepType = SFCStepType.Normal;
								break;
							}
						}
					}
					step.StepType = SFCStepType.Entry;
					UpdateAfterChange();
				}
			}
		}

		private void OnReturnStep(object sender, System.EventArgs e)
		{
			if (this.ChartType == SFCChartType.Subchart
				&& this.currentElement is SFCStep)
			{
				SFCStep step = (SFCStep) this.currentElement;
				// No uniqueness is enforced here, so a subchart may hold several Return steps.
				if (step.StepType != SFCStepType.Return)
				{
					step.StepType = SFCStepType.Return;
					UpdateAfterChange();
				}
			}
		}

		private void OnStepTransition(object sender, System.EventArgs e)
		{
			CreateStepTransition();
		}

		private void OnInsertSSDivergentStepBranch(object sender, System.EventArgs e)
		{
			// This creates a Normal step through the same call as OnStep.
			CreateStep(SFCStepType.Normal);
		}

		private void OnInsertSSConvergentStepAbove(object sender, System.EventArgs e)
		{
			InsertSSConvergentStepAbove();
		}

		private void OnEditStepName(object sender, System.EventArgs e)
		{
			EditStepName();

		}

		private void OnInsertDivergentTransition(object sender, System.EventArgs e)
		{
			// This creates a transition through the same call as OnTransition.
			CreateTransition();
		}

		private void OnEditTransitionExpression(object sender, System.EventArgs e)
		{
			EditTransitionExpression();
		}

		private void OnEditTransitionName(object sender, System.EventArgs e)
		{
			EditTransitionName();
		}

		private void OnShowActions(object sender, System.EventArgs e)
		{
			// Hiding the spin button and toggling the step's actions happen inside one
			// BeginMultipleChanges/EndMultipleChanges pair.
			BeginMultipleChanges();

			if (this.currentElement is SFCStep)
			{
				if (this.SpinButton.Visible)
					this.SpinButton.Visible = false;

				// This inverts the step's current ShowActions state.
				ShowAction(((SFCStep)this.currentElement), !((SFCStep)this.currentElement).ShowActions);
			}

			EndMultipleChanges();
		}

		private void ShowAction(SFCStep step, bool showAction)
		{
			if (step != null)
			{
				step.DisplayAction(showAction);
			}
		}

		private void SetStepTimer(bool useMSTimer)
		{
			if (this.currentElement is SFCStep)
			{
				SFCStep step = (SFCStep)this.currentElement;
				step.DisplayMSTime = useMSTimer;
				// The step's name is passed along with the flag to SetStepTimerIntervalFlag, and
				// the redraw follows.
				SetStepTimerIntervalFlag(step.Name, useMSTimer);
				UpdateAfterChange();
			}
		}

		private void OnEditAction(object sender, System.EventArgs e)
		{
			EditActionName();
		}

		private void OnEditActionIndicator(object sender, System.EventArgs e)
		{
			EditActionIndicator();
		}

		private void OnStepAddAction(object sender, System.EventArgs e)
		{

			BeginMultipleChanges();

			if (this.currentElement is SFCStep)
			{
				SFCStep step = (SFCStep) this.currentElement;
				// Hidden actions are shown first so the new block is visible. Both calls open
				// their own Begin/EndMultipleChanges pair inside this outer one.
				if ( !step.ShowActions)
				{
					this.OnShowActions(sender, e);
				}
			}
			
			OnAddAction(sender, e);

			EndMultipleChanges();

		}

		private void OnAddAction(object sender, System.EventArgs e)
		{
			string tempActionList = ActionList;
			// Only the first entry of the comma-separated list is used. For example, "Fill,Drain"
			// gives "Fill". When no comma is present, or the comma is the first character, the
			// whole string is used.
			int index = ActionList.IndexOf(",");
			if ( index > 0)
				tempActionList = ActionList.Substring(0, index);

			AddActionWithName(tempActionList, false);

			if (AutoEditNewElements)
			{
				EditActionName();
			}
		}

		public SFCActionBlock AddActionWithName(string Name, bool boolAction)
		{

			// The method returns the last action block selected, or null when the selection was
			// neither a step nor a block with a parent step.
			SFCActionBlock action = null;

			bool Done = false;

			BeginMultipleChanges();

			if (this.currentElement is SFCStep)
			{
				SFCStep step = (SFCStep) this.currentElement;

				// The menu is set up so that only one action can be added to 
				// a step - add to action block if one already exists.
				if (step.actionBlocks.Count == 0)
				{
					// The first block of a step is registered with the chart before the step is
					// told about it. The branch for a selected block below uses the opposite order
					// and also passes CellSize.
					action = new SFCActionBlock(this, step);
					action.BoolAction = boolAction;
					action.DisplayName = Name;
					AddElement(action, true);
					step.AddActionBlock(action);
					Done = true;
				}

				ShowAction(step, true);
				UpdateAfterChange();

				// Remove the select from the Step and select the newly created
				// Action Block.
				if (step.actionBlocks.Count > 0)
				{
					// Whether or not a block was created above, selection moves to the step's last
					// block. When nothing was created, Done stays false, so if that block is now
					// the current element, the next branch appends a new one.
					action = (SFCActionBlock) (step.actionBlocks[step.actionBlocks.Count-1]);
					if (action != null)
						SetCurrentElement(action);
				}
			}

			if (this.currentElement is SFCActionBlock && !Done)
			{
				// Add another actionBlock to current ActionBlock rather than
				// the parent step.
				SFCActionBlock actionBlock = (SFCActionBlock) this.currentElement;

				if (actionBlock.ParentStep != null)
				{
					SFCActionBlock newAction = new SFCActionBlock(this, actionBlock.ParentStep);
					newAction.BoolAction = boolAction;
					newAction.DisplayName = Name;
					actionBlock.ParentStep.AddActionBlock(newAction);
					AddElement(newAction, true, CellSize);

					if (actionBlock.ParentStep.actionBlocks.Count > 0)
					{
						// The block just appended is the last in the parent's list, so it becomes
						// the selection and the return value.
						action = (SFCActionBlock)(actionBlock.ParentStep.actionBlocks[actionBlock.ParentStep.actionBlocks.Count-1]);
						if (action != null)
							SetCurrentElement(action);
					}
				}
			}

			EndMultipleChanges();
			return action;
		}
		private void OnDisplayAsST(object sender, System.EventArgs e)
		{
			DisplayAsST();
		}

		private void OnDisplayXML(object sender, System.EventArgs e)
		{
			DisplayAsXML();
		}

		private void OnEditPaste(object sender, System.EventArgs e)
		{
			this.Paste(true);
		}

		private void OnEditCut(object sender, System.EventArgs e)
		{
			this.Cut();
		}

		private void OnEditCopy(object sender, System.EventArgs e)
		{
			this.Copy();
		}


		//========================================
		// Control Implementation
		//========================================
		private void textBox1_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.currentElement != null)
			{
				// Both in-place editors forward a double-click to the selected element at that
				// element's own location.
				this.currentElement.OnDoubleClick(this.currentElement.Location);
			}
		}

		private void comboBox1_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.currentElement != null)
			{
				this.currentElement.OnDoubleClick(this.currentElement.Location);
			}
		}



		private void ResizeAB()
		{
			Graphics g = this.CreateGraphics();
			// This assumes the current element is an action block and the combo has a selected
			// item. The measured text width is compared against the stored name width.
			Size newSize = g.MeasureString(this.comboBox1.SelectedItem.ToString(), this.comboBox1.Font).ToSize(); 
			SFCActionBlock action = (SFCActionBlock) this.currentElement;

			// The block only ever grows. A shorter name keeps the old width.
			if (action.NameWidth < newSize.Width)
			{
				action.NameWidth = newSize.Width;
				action.UpdateRect();
			}
			g.Dispose();
		}
		private void comboBox1_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// A selection made from the open drop-down sets ComboDropItemSelected. The next
			// TextChanged consumes that flag and commits the edit.
			if (this.ComboDroppedDown)
			{
				this.ComboDroppedDown = false;
				this.ComboDropItemSelected = true;
			}

			// Subchart names do not resize an action block, so the resize is skipped.
			if (this.inPlaceEditSubEl == SFCSubElement.SubchartName)
				return;

			this.ResizeAB(); //Resize in case new name is longer than old.
		}

		private void comboBox1_ValueMemberChanged(object sender, System.EventArgs e)
		{
		}


		private void comboBox1_TextChanged(object sender, System.EventArgs e)
		{
			// The flag is cleared before the commit, so only the first text change after a
			// drop-down pick calls UpdateAfterInPlaceEdit.
			if (this.ComboDropItemSelected)
			{
				this.ComboDropItemSelected = false;
				this.UpdateAfterInPlaceEdit();
			}
		}

		private void OnTransDisplayName(object sender, System.EventArgs e)
		{
			if (this.currentElement is SFCTransition)
			{
				SFCTransition trans = (SFCTransition) this.currentElement;
				trans.DisplayName = !trans.DisplayName;
				// This toggle only repaints, whereas the precedence-default toggle below runs
				// UpdateAfterChange.
				this.Invalidate();
			}
		}

		private void OnDivDisplayPrecedence(object sender, System.EventArgs e)
		{
			if (this.currentElement is SFCDivergence)
			{
				SFCDivergence div = (SFCDivergence) this.currentElement;
				div.DisplayPrecedence = !div.DisplayPrecedence;
				this.Invalidate();
			}
		}

		private void OnDivUseDefaultPrecendence(object sender, System.EventArgs e)
		{
			if (this.currentElement is SFCDivergence)
			{
				SFCDivergence div = (SFCDivergence) this.currentElement;
				div.UseDefaultPrecedence = !div.UseDefaultPrecedence;
				this.UpdateAfterChange();
			}
		}


		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Size elementSize = new Size();
			Point newPos = new Point();

			//
			// Re-size the text box when pressing a key to keep text on one line.
			//
			if ((this.currentElement is SFCStep) 
				|| ( (this.currentElement is SFCTransition) && (e.KeyChar >= ' ')) )
			{
				// KeyPress fires before the character reaches the text box, so the pending
				// character is appended to measure the text as it will be.
				string newText = this.textBox1.Text + e.KeyChar;

				this.currentElement.GetTextSize(this.inPlaceEditSubEl, null, newText, true, ref elementSize, ref newPos);

				// With scaling on, both the position and the size from GetTextSize are passed
				// through ScaleValue before being applied.
				if (scaling)
				{
					this.textBox1.Location = ScaleValue(newPos);
					this.textBox1.Size = new Size(ScaleValue(elementSize.Width), ScaleValue(elementSize.Height));
				}
				else
				{
					this.textBox1.Location = newPos;
					this.textBox1.Size = elementSize;
				}
			}

			// Ignore the [RETURN].
			if (e.KeyChar == '\r')
				e.Handled = true;

		}



		private bool CanMonitor(bool turnOn)
		{
			// This returns true only when the requested state differs from the current Monitoring
			// state.
			return (Monitoring != turnOn);
		}
		//========================================
		// Calculate a score for the new wire
		//========================================
		internal int CalculateScore(int numEls, int numTrans, int numWires, int offset)
		{
			// A transition is counted in numEls as well as numTrans, so each one adds
			// ElIntersectScore - 800. For example, 2 elements (one a transition), 1 wire and
			// offset 0 give 2*ElIntersectScore - 800 + WireIntersectScore.
			return (numEls * ElIntersectScore) - (numTrans * 800) + (numWires * WireIntersectScore) + offset;
		}

		//========================================
		// Count the intersections on the new wire.
		//========================================
		internal int GetIntersectScore(ArrayList pts, Wire wire, int offset, int maxScore)
		{
			int ret = 0;
			int els = 0;
			int trans = 0;
			int wires = 0;
			int first = 0;
			// pts is the wire's point list, and each pair i, i+1 is one segment.
			int last = pts.Count - 1;
			Rectangle ptRect = new Rectangle();

			//
			// Do not test any point that occurs at the start of a wire that
			// comes out of a convergence.
			// 
			if (last >= 5)
			{
				// With six or more points, the first and last segments are skipped. For example, 6
				// points have segments 0–4, and only 1–3 are tested. With 4 points, all three
				// segments are tested.
				first = 1;
				last -= 1;
			}


			for (int i = first; i < last; i++)
			{
				Point pt = ((Point)pts[i]);
				Point pt2 = ((Point)pts[i+1]);
				GetRectFromPts(pt, pt2, ref ptRect);
				// This widens the segment's rectangle by one pixel on every side before testing
				// overlaps.
				ptRect.Inflate(1,1);

				// Are there any Elements in the way?
				foreach (SFCElement el in this.Elements)
				{
					Rectangle elRect = el.GetWireSpacingRect();
					if (elRect.IntersectsWith(ptRect))
					{
						els++;
						if ( el is SFCTransition )
							trans++;

						// Counts add up across segments, so an element crossed by two segments
						// counts twice. The score is only recomputed on a hit, so a path with no
						// crossings returns 0 rather than offset.
						ret = CalculateScore(els, trans, wires, offset);
						// Counting stops once the score reaches maxScore, so a result at or above
						// it is only a lower bound.
						if (ret >= maxScore)
							break;
					}
				}

				// Are there any wires in the way
				if (ret < maxScore)
				{
					foreach (Wire wireInList in this.Connectors)
					{
						// The wire itself, wires joined end-to-end with it, and wires drawn as
						// jumps are not counted as crossings.
						if (wireInList != wire
							&& wireInList.Output != wire.Input
							&& wireInList.Input != wire.Output
							&& !wireInList.ShowAsJump
							&& wireInList.IntersectsWith(ptRect) )
						{
							wires++;
							ret = CalculateScore(els, trans, wires, offset);
							if (ret >= maxScore)
								break;
						}
					}
				}
				if (ret >= maxScore)
					break;
				
			}

			return ret;

		}


		internal bool ValidateUsingContainer(string nameOrExpression,
			ValidationType validationType,
			ref int numErrors,
			ref string errorMessage)
		{
			if (validationHandler != null)
			{
				// The event is reset before the handler runs, so a signal left from an earlier
				// request is not taken as this reply. A reply sent synchronously by the handler
				// stays signalled until WaitOne sees it.
				ValidationEvent.Reset();
				try
				{
					validationHandler(validationType, nameOrExpression);
					// The host answers by calling ValidationResult, which fills
					// NumValidationErrors and ValidationText and sets the event. If no answer
					// arrives within one second, the check counts as one error with the
					// TimedOutEvent text.
					if (ValidationEvent.WaitOne(new TimeSpan(0,0,1), false))
					{
						numErrors = NumValidationErrors;
						errorMessage = ValidationText;
					}
					else
					{
						errorMessage = GetResourceString("TimedOutEvent");
						numErrors = 1;
					}
				}
				catch (Exception){}
			}

			// With no handler attached, the result depends only on the numErrors value the caller
			// passed in.
			return numErrors == 0;
		}

		//
		// function: Check for illegal characters in ST Expression.
		//
		internal virtual bool IsValidExpression(bool validateUsingContainer, string expression, ref int numErrors, ref string validationText)
		{

			// Both outputs are cleared first, so an earlier result never leaks into this one.
			numErrors = 0;
			validationText = "";

			// Ensure expression is not empty.
			if (expression.Length == 0)
			{
				numErrors = 1;
				validationText = GetResourceString("EmptyAction");
				return false;
			}

			// Check for duplicates.
			if (validateUsingContainer)
				return ValidateUsingContainer(expression, ValidationType.Expression, ref numErrors, ref validationText);

			// Without the container, any non-empty expression is accepted.
			return numErrors == 0;
		}

		//
		// Function: Determine if a name is valid for use in an SFC.
		// A valid name must:
		//  - not start with underscore
		//  - not start with a number
		//  - not start with whitespace
		//  - not start with punctuation
		//  - not contain two or more underscores in a row
		//  - be unique
		//  If no - then add detail to the errorMessage
		//
		internal virtual bool IsValidName(string name, 
			ref string errorMessage,
			bool validateUsingContainer,
			ValidationType validationType)
		{
			int numErrors = 0;

			// Names shorter than two characters, starting with a digit, or failing the
			// first-character tests are rejected without setting errorMessage.
			if (name.Length < 2)
				return false;

			if (name[0] >= '0' && name[0] <= '9') //Cannot be a number.
				return false;


			// Disallow " " and any punctuation as the first letter.
			if (Char.IsControl(name[0])
				|| Char.IsPunctuation(name[0])
				|| Char.IsWhiteSpace(name[0]))
			{
				return false;
			}

			// Must not be a keyword.
			if (IsKeyword(name))
			{
				return false;
			}

			// No more than one underscore in a row. 
			int squareBracket = 0; //0 - not in bracket, 1 - in bracket, -1 bracket complete
			bool cannotBeUnderscore = false;
			// Examples of how the loop treats names: "a__b" fails at the second underscore, "x[1]"
			// passes, and "x[1][2]" fails at the second '['. A ']' with no '[' before it fails,
			// because brackets are otherwise punctuation.
			foreach (char ch in name)
			{
				// Don't allow more than one underscore in a row.
				if (ch == '_')
				{
					if (cannotBeUnderscore)
						return false;
					cannotBeUnderscore = true;
					continue;
				}

				// Don't allow any punctuation or whitespace, except for array index.
				bool valid = !Char.IsControl(ch)
					&& !Char.IsPunctuation(ch)
					&& !Char.IsWhiteSpace(ch);

				// Allow array index
				if ( (ch == '[' && squareBracket == 0) )
				{
					squareBracket = 1;
					valid = true;
				}
				else if ( (ch == ']' && squareBracket == 1) )
				{
					squareBracket = -1;
					valid = true;
				}
				
				if (!valid)
				{
					return false;
				}
				// Any accepted non-underscore character allows the next underscore again.
				cannotBeUnderscore = false;
			}

			// Check for duplicates.
			if (this.ActionExists(name))
			{
				errorMessage = String.Format(GetResourceString("ErrorActionExists"), name);
				return false;
			}

			if (this.TransitionExists(name))
			{
				errorMessage = String.Format(GetResourceString("ErrorNamedTransitionExists"), name);
				return false;
			}

			if (this.SubchartExists(name))
			{
				errorMessage = String.Format(GetResourceString("ErrorSubchartExists"), name);
				return false;
			}

			if (validateUsingContainer)
				return ValidateUsingContainer(name, validationType, ref numErrors, ref errorMessage);

			// The local numErrors starts at 0, so a name that passes the local checks is valid
			// when the container is not asked.
			return numErrors == 0;
		}
		public bool ValidationResult(int numErrors, string errorText)
		{
			NumValidationErrors = numErrors;
			ValidationText = errorText;
			ValidationEvent.Set();
			return true;
		}
		public bool CreateBooleanSymbolResult(int numErrors, string errorText)
		{
			// This writes the same shared fields as ValidationResult but signals
			// CreateBooleanSymbolEvent instead.
			NumValidationErrors = numErrors;
			ValidationText = errorText;
			CreateBooleanSymbolEvent.Set();
			return true;
		}
		public bool SFCSymbolNames(string actionNames, string namedTransitionNames, string transitionElementNames, string stepNames, string subchartNames)
		{
			// These lists feed CanCreateExistingActionBlock, CanCreateSubchartStep and
			// OnAddAction. The repaint follows the update.
			ActionList = actionNames;
			SubchartList = subchartNames;
			TransitionList = namedTransitionNames;
			this.Invalidate();
			return true;
		}

		//========================================
		// Context menu commands.
		//========================================
		private void OnAutoEditNewElements(object sender, System.EventArgs e)
		{
			AutoEditNewElements = !AutoEditNewElements;
		}

		private void ShowTransitionNames(bool Show)
		{
			foreach (SFCElement el in this.Elements)
			{
				if (el is SFCTransition)
				{
					SFCTransition trans = (SFCTransition)el;
					// The same value is applied to every transition, and the chart is refreshed
					// once after the loop.
					trans.DisplayName = Show;
				}
			}
			UpdateAfterChange();
		}

		// Show Names when first created.
		private void menuItemAutoShowTransNames_Click(object sender, System.EventArgs e)
		{
			AutoShowAllTransitionNames = !AutoShowAllTransitionNames;
		}

		// Show as new transitoins are created.
		private void menuItemShowNewTransNames_Click(object sender, System.EventArgs e)
		{
			// This only stores the flag and does not change transitions that already exist.
			AutoShowNewTransNames = !AutoShowNewTransNames;
		}

		// Show Indicator on Diagram.
		private void menuItemDisplayIndicatorOnDiagram_Click(object sender, System.EventArgs e)
		{
			if (this.currentElement is SFCActionBlock)
			{
				SFCActionBlock action = (SFCActionBlock) this.currentElement;
				action.DisplayIndicatorOnDiagram = !action.DisplayIndicatorOnDiagram;

				// Space is made only when the indicator is turned on. Turning it off just
				// refreshes the chart.
				if (action.DisplayIndicatorOnDiagram && action.ParentStep != null)
				{
					// Ensure the INdicator's rectangle does not overlap with any other elements.
					Rectangle indRect = action.ParentStep.ActionBlockRect;
					// The rectangle runs from the step's right edge to the action-block area's
					// right edge, at the step's Y and with the block area's height. For example, a
					// step right edge of 100 at Y 40, a block-area right of 260 and height 30 give
					// (100,40,160,30). Inflating by a gap of 10 then gives (90,40,180,30), which
					// is passed to MoveRightOf.
					indRect = new Rectangle(action.ParentStep.Rect.Right, action.ParentStep.Rect.Y,
						indRect.Right - action.ParentStep.Rect.Right, indRect.Height);
					indRect.Inflate(HorizontalElementGap, 0);
					MoveRightOf(indRect, null);
					
				}

				UpdateAfterChange();
			}
		}
	}
}
