/*
 * Part of the SFCEditorControl partial class that brings serialized elements into the chart, picks
 * and prepares the context menu for the current selection, handles clipboard cut/copy/paste and
 * undo/redo, draws rubber-band feedback and validates the diagram. Pasted or loaded data arrives
 * in serializableData, is renamed and normalized by TransferSerializedElements, and is then marked
 * as the new selection by SelectSerializedNewItems. Undo and redo share a circular array of
 * whole-diagram XML snapshots indexed by UndoBufferHead, UndoBufferTail and UndoBufferPos.
 * SaveState writes to it, and RestoreState reloads a snapshot through SetDataAsXml. The Can*
 * predicates read currentElement and these indices, and the popup handlers call them to enable and
 * check menu items each time a menu opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SFCEditor
{
	/// <summary>
	///    Always offline methods - used by ST IDE
	/// </summary>
	public partial class SFCEditorControl : UserControl, ComClass1Interface
	{
		/// <summary>
		///    Reads ST data to fill the SFC diagram
		/// </summary>
		/// <param name="STData"></param>
		/// <returns></returns>
		public bool SetDataAsST(string STData, [MarshalAs(UnmanagedType.Bool)]bool clearExisting, [MarshalAs(UnmanagedType.Bool)]bool selectAllNew, [MarshalAs(UnmanagedType.Bool)]bool setElements, Point newTopLeft)
		{
			// The MarshalAs(UnmanagedType.Bool) attributes make the flags cross the COM interface
			// as 4-byte Win32 BOOL values. The call goes to the shared SetData routine with false
			// as its leading argument, and the other arguments pass through unchanged.
			return SetData(false, STData, clearExisting, selectAllNew, setElements, newTopLeft);
		}

		/// <summary>
		/// Clears the selection on every chart element first, so that afterwards only the freshly
		/// deserialized elements are selected. Action blocks whose parent step has ShowActions off
		/// are left unselected because they are not displayed.
		/// </summary>
		private void SelectSerializedNewItems()
		{
			// deselect all items
			foreach ( SFCElement element in Elements)
			{
				element.Selected = false;
			}
			// select new items
			foreach ( SFCElement element in serializableData.Elements)
			{
				element.Selected = true;

				// hide ActionBlocks whose parents are not displaying ActionDetails
				if ( element is SFCActionBlock ) 
				{
					SFCActionBlock ab = (SFCActionBlock)element;
					if ( ab.ParentStep != null && ab.ParentStep.ShowActions == false )
						element.Selected = false;
				}
			}
		}

		/// <summary>
		/// Counts only SFCStep elements of the given type, so other element kinds are ignored and
		/// an empty chart gives 0. CountEntrySteps below does the same for Entry steps.
		/// </summary>
		private int CountInitialSteps()
		{
			int numInitialSteps = 0;
			foreach ( SFCElement elWalk in Elements)
			{
				if ( elWalk is SFCStep && ((SFCStep)elWalk).StepType == SFCStepType.Initial )
					numInitialSteps++;
			}
			return numInitialSteps;
		}

		private int CountEntrySteps()
		{
			int numEntrySteps = 0;
			foreach ( SFCElement elWalk in Elements)
			{
				if ( elWalk is SFCStep && ((SFCStep)elWalk).StepType == SFCStepType.Entry )
					numEntrySteps++;
			}
			return numEntrySteps;
		}

		/// <summary>
		/// The initial-step and entry-step flags start from the steps already in the chart and are
		/// updated as incoming steps are accepted. This lets at most one incoming step keep each of
		/// those types. Example: pasting two Initial steps into an SFCChart that has none lets the
		/// first stay Initial and set the flag, and the second becomes Normal. In a Subchart every
		/// incoming Initial step is demoted. In an SFCChart every Entry and Return step is demoted.
		/// </summary>
		private void TransferSerializedElements()
		{
			// count number of initial steps
			bool hasInitialStep = (CountInitialSteps() > 0);

			// count number of entry steps
			bool hasEntryStep = (CountEntrySteps() > 0);

			foreach (SFCElement element in serializableData.Elements)
			{
				// check that this name does not already exist
				string uniqueName = element.Name;
				// PrevName keeps the name the element had before any renaming. Each retry passes
				// the last candidate and the next counter value (1, 2, ...) to CreateUniqueName
				// until ElementExists no longer reports a clash.
				int i = 1;
				element.PrevName = element.Name;
				while ( ElementExists(element) )
				{
					uniqueName = CreateUniqueName(uniqueName, i++);
					element.Name = uniqueName;
				}

				// special handling for Action Blocks
				if ( !(element is SFCActionBlock) )
				{
					// Every non-action-block element is added at once, using the cell size stored
					// with the serialized data. Its step type is adjusted only after it has been
					// added. Action blocks are added in the branch below, and only if they can be
					// attached to a step.
					AddElement(element, false, serializableData.Defaults.CellSize);
				}

				// check that we do not have more than one initial step - if we do, change this
				// new one to a normal one
				if ( element is SFCStep )
				{
					SFCStep serializedStep = (SFCStep)element;
					if ( serializedStep.StepType == SFCStepType.Initial)
					{
						// A Subchart never receives an Initial step from pasted data, even when it
						// has none yet.
						if ( hasInitialStep || this.ChartType == SFCChartType.Subchart )
						{
							serializedStep.StepType = SFCStepType.Normal;
						}
						else
						{
							hasInitialStep =  true;
						}
					}
					if ( serializedStep.StepType == SFCStepType.Entry)
					{
						if ( hasEntryStep || this.ChartType == SFCChartType.SFCChart )
						{
							serializedStep.StepType = SFCStepType.Normal;
						}
						else
						{
							hasEntryStep =  true;
						}
					}
					// Return steps are kept only when the chart is a Subchart.
					if ( serializedStep.StepType == SFCStepType.Return  && this.ChartType == SFCChartType.SFCChart)
					{
						serializedStep.StepType = SFCStepType.Normal;
					}
				}

				// special handling for Action Blocks
				if ( element is SFCActionBlock )
				{
					SFCActionBlock serializedActionBlock = (SFCActionBlock) element;
					// if there is a parent step already, then parent the action block to
					// the step
					if ( serializedActionBlock.ParentStep != null)
					{
						// A block that already has a ParentStep is added as it is. Otherwise it is
						// attached to the current step, or to the parent of the current action
						// block. If neither applies, the block is not added to the chart at all.
						AddElement(element, false, serializableData.Defaults.CellSize);
					}
					// else if the current element is a step - parent to this step
					else if ( currentElement is SFCStep || currentElement is SFCActionBlock )
					{
						// deal with stand alone action blocks
						SFCStep currentStep = null;
						// The |= below can only switch the step's indicator display on, never off,
						// and it is applied only when the step has no action blocks yet.
						if ( currentElement is SFCStep )
						{
							currentStep = (SFCStep)currentElement;
							if ( currentStep.actionBlocks.Count == 0 )
							{
								currentStep.DisplayIndicatorOnDiagram |= serializedActionBlock.DisplayIndicatorOnDiagram;
							}
						}
						else
						{
							SFCActionBlock currentAB = (SFCActionBlock)currentElement;
							currentStep = currentAB.ParentStep;
						}

						// When the current element is an action block with no ParentStep,
						// currentStep stays null and the pasted block is dropped. In the other
						// case the block is added, attached to the step, and the step's actions
						// are shown so that the new block is visible.
						if ( currentStep != null)
						{
							AddElement(element, false, serializableData.Defaults.CellSize);
							currentStep.AddActionBlock(serializedActionBlock);
							ShowAction(currentStep, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Has the signature of XmlSerializer's UnknownNode event and builds a localized message
		/// from the node's name and text.
		/// </summary>
		protected void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			string msg = GetResourceString("XMLUnknownType") + " " + e.Name + "\t" + e.Text;
		}

		protected void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			System.Xml.XmlAttribute attr = e.Attr;
			string msg = GetResourceString("XMLUnknownAttribute") + " " + attr.Name + "='" + attr.Value + "'";
		}

		/// <summary>
		/// Shows the menu chosen by GetContextMenu at the current element's Centre, or at (10, 10)
		/// in control coordinates when nothing is current.
		/// </summary>
		internal void InvokeRightButtonMenu()
		{
			ContextMenu cm = GetContextMenu();
			Point pt = new Point(10, 10);
			if ( currentElement != null )
				pt = currentElement.Centre;
			cm.Show(this, pt);
			return;
		}

		/// <summary>
		/// The checks run in a fixed order. Read-only mode comes first and uses the online menus.
		/// Next, two or more selected main elements choose contextMenuMultiple whatever the current
		/// element is. Only then is the menu chosen by element type. In edit mode, no current
		/// element or an unmatched type falls back to contextMenuMain. In read-only mode an
		/// unmatched type gets the common-selection menu.
		/// </summary>
		public ContextMenu GetContextMenu()
		{
			ContextMenu cm = contextMenuMain;

			if ( ReadOnly)
			{
				if ( currentElement != null)
				{
					if ( currentElement is SFCStep )
						cm = contextMenuOnlineStep;
					else if ( currentElement is SFCTransition )
						cm = contextMenuOnlineTransition;
					else if ( currentElement is SFCActionBlock )
						cm = contextMenuOnlineAction;
					else
						cm = contextMenuOnlineCommonSelection;
				}
				else
				{
					cm = contextMenuOnlineNoSelection;
				}
			}
			else if ( GetNumberMainElsSelected() > 1)
			{
					// Example: with a step current and a transition also selected, the count is 2,
					// so the multiple-selection menu wins over contextMenuStep.
					cm = contextMenuMultiple;
			}
			else
			{
				if ( currentElement != null )
				{
					if ( currentElement is SFCStep )
						cm = contextMenuStep;
					else if ( currentElement is SFCTransition)
						cm = contextMenuTransition;
					else if ( currentElement is SFCDivergence )
						cm = contextMenuDivergence;
					else if ( currentElement is SFCConvergence )
						cm = contextMenuConvergence;
					else if ( currentElement is SFCSSConvergence )
						cm = contextMenuSimultaneousSequenceConvergence;
					else if ( currentElement is SFCSSDivergence )
						cm = contextMenuSimultaneousSequenceDivergence;
					else if ( currentElement is SFCActionBlock )
						cm = contextMenuAction;
				}
			}
			return cm;
		}

		#region OfflineEvents

		/// <summary>
		/// Popup handlers run each time their menu opens, so item states always reflect the current
		/// element at that moment.
		/// </summary>
		private void contextMenuOnlineStep_Popup(object sender, System.EventArgs e)
		{
			if ( currentElement is SFCStep)
			{
				SFCStep step = (SFCStep)currentElement;
				this.menuItemOnlineStepOpenSubchartDef.Enabled = step.StepType == SFCStepType.Subchart;
				this.menuItemOnlineStepShowAB.Enabled = this.CanShowActions();
				// The check mark is cleared whenever the item is disabled, so it never shows as
				// checked while it is unavailable.
				if ( this.menuItemOnlineStepShowAB.Enabled)
					this.menuItemOnlineStepShowAB.Checked = step.ShowActions;
				else
					this.menuItemOnlineStepShowAB.Checked = false;
			}
		}

		private void contextMenuOnlineTransition_Popup(object sender, System.EventArgs e)
		{
			if ( this.currentElement is SFCTransition)
			{
				SFCTransition trans = (SFCTransition)currentElement;
				// The open-definition item is enabled only when TransitionExists finds an entry
				// for the transition's displayed expression.
				menuItemOnlineTransOpenTransDef.Enabled = TransitionExists(trans.DisplayExpression);
			}
		}

		private void contextMenuOnlineAction_Popup(object sender, System.EventArgs e)
		{
			if ( currentElement is SFCActionBlock)
			{
				SFCActionBlock action = (SFCActionBlock)currentElement;
				menuItemOnlineActionOpenActionDef.Enabled = ActionExists(action.DisplayName);
				menuItemOnlineActionDispInd.Checked = action.DisplayIndicatorOnDiagram;
			}
		}

		private void contextMenuMultiple_Popup(object sender, System.EventArgs e)
		{

		}
		#endregion OfflineEvents

		/// <summary>
		/// Refreshes the undo, redo and paste states and mirrors each editor option into its check
		/// mark every time the main menu opens.
		/// </summary>
		private void contextMenuMain_Popup(object sender, System.EventArgs e)
		{
			this.menuItemUndo.Enabled = CanUndo();
			this.menuItemRedo.Enabled = CanRedo();
			this.menuItemPaste.Enabled = CanPaste();
			this.menuItemAutoEditNewElements.Checked = AutoEditNewElements;
			this.menuItemAutoShowTransNames.Checked = AutoShowAllTransitionNames;
			this.menuItemShowNewTransNames.Checked = AutoShowNewTransNames;
			this.menuItemSnapToGrid.Checked = SnapToGrid;
			this.menuItemValidateEditedTransitions.Checked = AutoValidateTransitions;
			this.menuItemABDblClickEditActions.Checked = ABDblClickEditActions;
			this.menuItemNewSubchart.Enabled = !this.OnlineEditInProgress;
			this.menuItemExistingSubchart.Enabled = CanCreateSubchartStep();
			this.menuItemEntryStep.Enabled = CanCreateEntryStep();
			// The Entry and Return step items are hidden entirely in an SFCChart, not just
			// disabled, because those step types are only allowed in subcharts.
			this.menuItemEntryStep.Visible = this.ChartType == SFCChartType.Subchart;
			this.menuItemReturnStep.Enabled = CanCreateReturnStep();
			this.menuItemReturnStep.Visible = ChartType == SFCChartType.Subchart;
			this.menuItemDrawConnector.Enabled = CanAddConnector();

			// Disable Transition and Transition & Step - they do not provide any added
			// functionality compared to Connection Wizard
			this.menuItemTransition.Enabled = false;
			this.menuItemTransandStep.Enabled = false;
		}

		private void OnContextMenuStepPopup(object sender, System.EventArgs e)
		{
			bool showTestMenus = true;

			if ( currentElement is SFCStep )
			{
				menuItemStepAddConnection.Enabled = CanDisplayConnectorDlg();
				menuItemStepLadder.Enabled = !OnlineEditInProgress;
				menuItemStepST.Enabled = !OnlineEditInProgress;
				menuItemStepAddAction.Enabled = CanCreateExistingActionBlock();
				menuItemStepShowActions.Enabled = CanShowActions();

				SFCStep step = (SFCStep)currentElement;
				// showTestMenus is always true, so the milliseconds item is checked exactly when
				// DisplayMSTime is true. The seconds item gets the opposite value, so exactly one
				// of the two is checked.
				menuItemStepDisplayMS.Checked = step.DisplayMSTime == showTestMenus;
				menuItemStepDisplaySec.Checked = ! step.DisplayMSTime;	
				menuItemStepShowActions.Checked = step.ShowActions;
				this.menuItemStepOpenSubchartDef.Enabled = step.StepType == SFCStepType.Subchart;

				menuItemStepCut.Enabled = CanCut();
				menuItemStepCopy.Enabled = CanCopy();
				menuItemStepPaste.Enabled = CanPaste();
				menuItemStepDelete.Enabled = CanDelete();
				menuItemStepNormalStep.Enabled = CanSetNormalStep();
				menuItemStepNormalStep.Checked = step.StepType == SFCStepType.Normal;
				menuItemStepInitialStep.Enabled = CanSetInitialStep();
				menuItemStepInitialStep.Checked = step.StepType == SFCStepType.Initial;
				this.menuItemStepEntryStep.Enabled = CanSetEntryStep();
				this.menuItemStepEntryStep.Checked = step.StepType == SFCStepType.Entry;
				this.menuItemStepReturnStep.Enabled = CanSetReturnStep();
				this.menuItemStepReturnStep.Checked = step.StepType == SFCStepType.Return;
				menuItemStepConnectFrom.Enabled = CanConnectFromCurrent();
				menuItemStepConnectTo.Enabled = CanConnectToCurrent();
				menuItemStepDeleteConnectionFrom.Enabled = CanDeleteConnectionFrom();
				menuItemStepDeleteConnectionTo.Enabled = CanDeleteConnectionTo();
				this.menuItemStepDivergence.Enabled = CanCreateDivergence();
				this.menuItemStepSSConvergence.Enabled = this.CanCreateSSConvergence();

				// A step that already has an output, or a Return step, cannot have another
				// transition appended below it.
				if ( step.Outputs.Count > 0 || step.StepType == SFCStepType.Return )
				{
					menuItemStepTransition.Enabled = false;
				}
				else
				{
					menuItemStepTransition.Enabled = true;
				}
				// A transition can be inserted above only when the step has no inputs and is not
				// an Entry step.
				if ( step.NumInputs > 0 || step.StepType == SFCStepType.Entry )
				{
					this.menuItemStepInsertTAbove.Enabled = false;
				}
				else
				{
					this.menuItemStepInsertTAbove.Enabled = true;
				}
				this.menuItemStepTransitionStep.Enabled = step.StepType != SFCStepType.Return;
				this.menuItemStepInsertSTAbove.Enabled = step.StepType != SFCStepType.Entry;

				this.menuItemStepAddActionBody.Enabled = step.StepType != SFCStepType.Subchart;

				this.menuItemStepJumpTo.Enabled = this.CanJumpToCurrent();
				// The && short-circuits, so FirstInput is read only when the step has at least one
				// input. The draw-as-jump toggle works only when that input is a transition.
				menuItemStepDrawJumpTo.Checked = this.CurrentElement.NumInputs > 0 && 
					this.CurrentElement.FirstInput.ShowAsJump;
				menuItemStepDrawJumpTo.Enabled = this.CurrentElement.NumInputs > 0 && 
					this.CurrentElement.FirstInput is SFCTransition;
			}
		}
	
		/// <summary>
		/// Mirrors the step handler. Items that append below are enabled only when the transition
		/// has no output, and items that insert above only when it has no input.
		/// </summary>
		private void OnContextMenuTransitionPopup(object sender, System.EventArgs e)
		{
			if ( currentElement is SFCTransition )
			{
				menuItemTransAddConnection.Enabled = CanDisplayConnectorDlg();
				menuItemTransCut.Enabled = CanCut();
				menuItemTransCopy.Enabled = CanCopy();
				menuItemTransPaste.Enabled = CanPaste();
				menuItemTransDelete.Enabled = CanDelete();
				menuItemTransConnectFrom.Enabled = CanConnectFromCurrent();
				menuItemTransConnectTo.Enabled = CanConnectToCurrent();
				menuItemTransDeleteConnectionFrom.Enabled = CanDeleteConnectionFrom();
				menuItemTransDeleteConnectionTo.Enabled = CanDeleteConnectionTo();

				SFCTransition trans = (SFCTransition)currentElement;
				menuItemTransDisplayName.Checked = trans.DisplayName;

				menuItemTransConvergence.Enabled = CanCreateConvergence();
				menuItemTransSSDivergence.Enabled = this.CanCreateSSDivergence();

				// The Return-step item follows the same rule as the plain step item, but its
				// visibility is set further down so that it appears only in subcharts.
				if ( trans.Outputs.Count > 0 )
				{
					menuItemTransStep.Enabled = false;
					this.menuItemTransReturnStep.Enabled = false;
				}
				else
				{
					menuItemTransStep.Enabled = true;
					this.menuItemTransReturnStep.Enabled = true;
				}
				if ( trans.NumInputs > 0 )
				{
					this.menuItemTransInsertSAbove.Enabled = false;
				}
				else
				{
					this.menuItemTransInsertSAbove.Enabled = true;
				}

				this.menuItemTransNewSubchart.Enabled = CanCreateStep() && !OnlineEditInProgress;
				this.menuItemTransExistingSubchart.Enabled = CanCreateSubchartStep();
				menuItemTransReturnStep.Visible = ChartType == SFCChartType.Subchart;


				// Jump From
				this.menuItemTransJumpFrom.Enabled = CanJumpFromCurrent();
				this.menuItemTransDrawJumpFrom.Checked = CurrentElement.ShowAsJump;
				// Drawing as a jump needs an existing first output that is a step or a
				// convergence. This is checked separately from CanJumpFromCurrent, which requires
				// no outputs.
				this.menuItemTransDrawJumpFrom.Enabled = CurrentElement.NumOutputs > 0 &&
					(CurrentElement.FirstOutput is SFCStep || CurrentElement.FirstOutput is SFCConvergence);
				this.menuItemTransOpenTransDef.Enabled = TransitionExists(trans.DisplayExpression);
			}
		}

		private void OnContextMenuDivergencePopup(object sender, System.EventArgs e)
		{
			if ( currentElement is SFCDivergence )
			{
				menuItemDivAddConnection.Enabled = CanDisplayConnectorDlg();
				menuItemDivCut.Enabled = CanCut();
				menuItemDivCopy.Enabled = CanCopy();
				menuItemDivPaste.Enabled = CanPaste();
				menuItemDivDelete.Enabled = CanDelete();
				menuItemDivConnectFrom.Enabled = CanConnectFromCurrent();
				menuItemDivConnectTo.Enabled = CanConnectToCurrent();
				menuItemDivDeleteConnectionsFrom.Enabled = CanDeleteConnectionFrom();
				menuItemDivDeleteConnectionTo.Enabled = CanDeleteConnectionTo();

				SFCDivergence div = (SFCDivergence)currentElement;
				// The check mark reflects UseDefaultPrecedence on the divergence itself, so
				// toggling the menu item has to update that property to keep the two in step.
				menuItemDivDefaultPrecedence.Checked = div.UseDefaultPrecedence;

				if ( div.NumInputs > 0 )
				{
					this.menuItemDivInsertSAbove.Enabled = false;
				}
				else
				{
					this.menuItemDivInsertSAbove.Enabled = true;
				}
			}
		}

		/// <summary>
		/// The indicator-variable item is enabled only while the indicator is displayed. The ladder
		/// and ST body items are disabled during an online edit.
		/// </summary>
		private void OnContextMenuActionPopup(object sender, System.EventArgs e)
		{
			if ( currentElement is SFCActionBlock)
			{
				menuItemAddAction.Enabled = CanCreateActionBlock();

				SFCActionBlock actionBlock = (SFCActionBlock)currentElement;
				menuItemEditIndicatorVariable.Enabled = actionBlock.DisplayIndicatorOnDiagram;
				menuItemDisplayIndicatorOnDiagram.Checked = actionBlock.DisplayIndicatorOnDiagram;
				// The qualifier-time item is enabled only when the block's AQTDisplayed flag is
				// set.
				menuItemAQTime.Enabled = actionBlock.AQTDisplayed;
				menuItemOpenActionDef.Enabled = ActionExists(actionBlock.DisplayName);
				menuItemActionLadder.Enabled = !OnlineEditInProgress;
				menuItemActionST.Enabled = !OnlineEditInProgress;
			}
		}

		private void contextMenuConvergence_Popup(object sender, System.EventArgs e)
		{
			if ( currentElement is SFCConvergence )
			{
				menuItemConvAddConnection.Enabled = CanDisplayConnectorDlg();
				menuItemConvCut.Enabled = CanCut();
				menuItemConvCopy.Enabled = CanCopy();
				menuItemConvPaste.Enabled = CanPaste();
				menuItemConvDelete.Enabled = CanDelete();
				menuItemConvConnectFrom.Enabled = CanConnectFromCurrent();
				menuItemConvConnectTo.Enabled = CanConnectToCurrent();
				menuItemConvDeleteConnectionFrom.Enabled = CanDeleteConnectionFrom();
				menuItemConvDeleteConnectionsTo.Enabled = CanDeleteConnectionTo();
				this.menuItemConvStep.Enabled = CanCreateStep();
				this.menuItemConvReturnStep.Enabled = CanCreateReturnStep();
				this.menuItemConvNewSubchart.Enabled = CanCreateStep() && !OnlineEditInProgress;
				this.menuItemConvExistingSubchart.Enabled = CanCreateSubchartStep();
				// As in the other menus, the Return-step item is visible only for subcharts, while
				// its enabled state comes from CanCreateReturnStep.
				this.menuItemConvReturnStep.Visible = ChartType == SFCChartType.Subchart;
			}
		}

		private void contextMenuSimultaneousSequenceConvergence_Popup(object sender, System.EventArgs e)
		{
			if ( this.currentElement is SFCSSConvergence )
			{
				this.menuItemSSCAddConnection.Enabled = CanDisplayConnectorDlg();
				this.menuItemSSCCut.Enabled = CanCut();
				this.menuItemSSCCopy.Enabled = CanCopy();
				this.menuItemSSCPaste.Enabled = CanPaste();
				this.menuItemSSCDelete.Enabled = CanDelete();
				this.menuItemSSCConnectFrom.Enabled = CanConnectFromCurrent();
				this.menuItemSSCConnectTo.Enabled = CanConnectToCurrent();
				this.menuItemSSCDeleteConnectionFrom.Enabled = CanDeleteConnectionFrom();
				this.menuItemSSCDeleteConnectionsTo.Enabled = CanDeleteConnectionTo();

				// A transition can be added below the convergence only while it has no output.
				if ( this.currentElement.Outputs.Count > 0 )
				{
					this.menuItemSSCTransition.Enabled = false;
				}
				else
				{
					this.menuItemSSCTransition.Enabled = true;
				}
			}
		}

		private void contextMenuSimultaneousSequenceDivergence_Popup(object sender, System.EventArgs e)
		{
			if ( this.currentElement is SFCSSDivergence )
			{
				this.menuItemSSDAddConnection.Enabled = CanDisplayConnectorDlg();
				this.menuItemSSDCut.Enabled = CanCut();
				this.menuItemSSDCopy.Enabled = CanCopy();
				this.menuItemSSDPaste.Enabled = CanPaste();
				this.menuItemSSDDelete.Enabled = CanDelete();
				this.menuItemSSDConnectFrom.Enabled = CanConnectFromCurrent();
				this.menuItemSSDConnectTo.Enabled = CanConnectToCurrent();
				this.menuItemSSDDeleteConnectionsFrom.Enabled = CanDeleteConnectionFrom();
				this.menuItemSSDDeleteConnectionTo.Enabled = CanDeleteConnectionTo();

				// A transition can be inserted above the divergence only while it has no input.
				if ( this.currentElement.NumInputs > 0 )
				{
					this.menuItemSSDInsertTAbove.Enabled = false;
				}
				else
				{
					this.menuItemSSDInsertTAbove.Enabled = true;
				}
			}
		}

		#region EditMenu

		/// <summary>
		///    Moves the selected elements to the clipboard
		/// </summary>
		/// <returns></returns>
		public bool Cut()
		{
			// Does nothing while a sub-element is being edited in place. Otherwise it copies
			// before deleting, so the selection is on the clipboard before it is removed.
			if ( inPlaceEditSubEl != SFCSubElement.None)
				return false;
			Copy();
			Delete();
			return true;
		}

		/// <summary>
		///    Copies the selected elements to the clipboard
		/// </summary>
		/// <returns></returns>
		public bool Copy()
		{
			if ( inPlaceEditSubEl != SFCSubElement.None)
				return false;
			// Serializes only the selected elements as XML text and puts that string on the
			// clipboard. This is why CanPaste only needs to check for the Text format.
			string text = GetDataAsXml(SelectionType.Selected, true);
			Clipboard.SetDataObject(text);
			return true;
		}

		/// <summary>
		/// Only the first non-blank character is checked. For example, "  &lt;SFC" counts as XML,
		/// while an empty or all-whitespace string does not. A null argument throws on Trim.
		/// </summary>
		private bool IsXml(string textData)
		{
			textData = textData.Trim();
			return ( textData.StartsWith("<") );
		}

		/// <summary>
		/// The result is whatever a new SFCReader bound to this control returns from ParseSFCText
		/// for the text.
		/// </summary>
		private bool IsST(string textData)
		{
			SFCReader reader = new SFCReader(this);
			return reader.ParseSFCText(textData);
		}

		/// <summary>
		///    Pastes data from the clipboard into the SFC diagram
		/// </summary>
		/// <returns></returns>
		public bool Paste()
		{
			// The public, argument-free entry point, which always calls the overload with true.
			return Paste(true);
		}
		#endregion

		#region UndoRedo
		/// <summary>
		///    Undoes last operation if undo buffer exists
		/// </summary>
		/// <returns></returns>
		public bool Undo()
		{
			// The buffer is circular. UndoBufferTail is the oldest snapshot, UndoBufferHead the
			// newest, and UndoBufferPos the one shown now. Undo steps Pos back one slot and Redo
			// steps it forward one slot. CanUndo and CanRedo stop them at the tail and the head.
			if ( inPlaceEditSubEl != SFCSubElement.None)
				return false;

			if ( !CanUndo() ) return false;

			// Stepping back from slot 0 wraps to the last slot, UndoLimit-1, which is the
			// predecessor of slot 0 once the buffer has wrapped.
			UndoBufferPos--;
			if ( UndoBufferPos < 0 )
				UndoBufferPos = UndoLimit-1;
			RestoreState(UndoBufferPos);
			// After the reload the current element is set again, or, if there is none, the first
			// element found searching downward is made current, so a selection always exists after
			// undo.
			if ( CurrentElement != null )
			{
				SetCurrentElement(CurrentElement);
			}
			else
			{
				SetCurrentElement(GetFirstElement(FindDirection.Down), true);
			}
			return true;
		}

		/// <summary>
		///    Applies a redo to last operation if redo buffer exists
		/// </summary>
		/// <returns></returns>
		public bool Redo()
		{
			if ( inPlaceEditSubEl != SFCSubElement.None)
				return false;
			if ( !CanRedo() ) return false;

			// Stepping forward past the last slot wraps to slot 0, the mirror image of the wrap in
			// Undo.
			UndoBufferPos++;
			if ( UndoBufferPos >= UndoLimit )
				UndoBufferPos = 0;
			RestoreState(UndoBufferPos);
			if ( CurrentElement != null )
			{
				SetCurrentElement(CurrentElement);
			}
			else
			{
				SetCurrentElement(GetFirstElement(FindDirection.Down), true);
			}
			return true;
		}

		/// <summary>
		/// All three indices at -1 mean that no snapshot exists yet. CanUndo and CanRedo then
		/// compare -1 with -1 and both return false.
		/// </summary>
		internal void InitUndoRedo(int undoLimit)
		{
			UndoLimit = undoLimit;
			UndoBuffer = new string[UndoLimit];
			UndoBufferHead = -1;
			UndoBufferTail = -1;
			UndoBufferPos = -1;
			UndoBufferFull = false;
			xmlDataSaved = "";
			// Every slot starts as an empty string, which RestoreState treats as an unused slot
			// and skips.
			for ( int i = 0; i < UndoLimit; i++ )
				UndoBuffer[i] = "";
		}

		internal void ClearUndoBuffer()
		{
			InitUndoRedo(UndoLimit);
		}

		/// <summary>
		/// Records the whole diagram as XML after an edit and returns that XML, or returns ""
		/// without touching the buffer while undo/redo is disabled.
		/// </summary>
		private string SaveState()
		{
			if ( !UndoRedoEnabled )
				return "";
			// Starting from Pos means that saving after an undo overwrites the slot after Pos, so
			// the redo history beyond it can no longer be reached.
			UndoBufferHead = UndoBufferPos;
			xmlDataSaved = GetDataAsXml(SelectionType.All, true);
			// A snapshot identical to the one at Pos is not stored again. Example with UndoLimit
			// 3: saves go to slots 0, 1 and 2. The fourth save wraps Head to 0, marks the buffer
			// full and moves Tail to 1, which is the oldest surviving snapshot.
			if ( UndoBufferHead < 0 || xmlDataSaved != UndoBuffer[UndoBufferHead] )
			{
				UndoBufferHead++;
				if ( UndoBufferTail == -1 )
					UndoBufferTail = UndoBufferHead;
				if ( UndoBufferHead >= UndoLimit )
				{
					UndoBufferHead = 0;
					UndoBufferFull = true;
				}
				// Once the buffer is full, the tail always sits one slot after the head, with
				// wraparound, because the head has just overwritten the oldest snapshot.
				if ( UndoBufferFull)
				{
					UndoBufferTail = UndoBufferHead+1;
					if ( UndoBufferTail >= UndoLimit )
						UndoBufferTail = 0;
				}
				UndoBuffer[UndoBufferHead] = xmlDataSaved;
			}
			UndoBufferPos = UndoBufferHead;
			return xmlDataSaved;
		}

		private void RestoreState(int state)
		{
			if ( !UndoRedoEnabled)
				return;
			// Empty slots are ignored, so the diagram is left as it is.
			string oldStateString = UndoBuffer[state];
			if ( oldStateString.Length > 0)
			{
				// Undo/redo is switched off during the load, so any SaveState call made while the
				// snapshot is applied returns early instead of recording it again.
				UndoRedoEnabled = false;
				SetDataAsXml(UndoBuffer[state], true, false, true, new  Point(-1, -1));
				UndoRedoEnabled = true;
				UndoBufferPos = state;
				this.Invalidate();
			}
		}
		#endregion UndoRedo

		#region utilityFunctions

		// utility functions

		internal void PopUndoBuffer()
		{
			// Moves Pos back one slot with the same wraparound as Undo, but it does not reload the
			// diagram and does not change Head or Tail.
			UndoBufferPos --;
			if ( UndoBufferPos < 0)
				UndoBufferPos = UndoLimit - 1;
		}


		/// <summary>
		/// convert two points into a rectangle, rc, whose width and height are not negative
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="rc"></param>
		static internal void GetRectFromPts(Point p1, Point p2, ref Rectangle rc)
		{
			// Example: p1 = (50, 20) and p2 = (10, 40) give X = 10, Width = 40, Y = 20, Height =
			// 20. Equal coordinates give a width or height of 0.
			if ( p1.X < p2.X )
			{
				rc.X = p1.X;
				rc.Width = p2.X - p1.X;
			}
			else
			{
				rc.X = p2.X;
				rc.Width = p1.X - p2.X;
			}	

			if ( p1.Y < p2.Y )
			{
				rc.Y = p1.Y;
				rc.Height = p2.Y - p1.Y;
			}
			else
			{
				rc.Y = p2.Y;
				rc.Height = p1.Y - p2.Y;
			}	
		}

		private Point PtToScreen(Point pt)
		{
			// The diagram point is scaled first, then shifted by AutoScrollPosition, which is zero
			// or negative once scrolled, and finally mapped to screen coordinates. Example: at
			// scale 1 with the view scrolled down 30 pixels, (100, 100) becomes client point (100,
			// 70).
			pt = ScaleValue(pt);
			pt.X = pt.X + this.AutoScrollPosition.X;
			pt.Y = pt.Y + this.AutoScrollPosition.Y;
			return this.PointToScreen(pt);
		}

		private void DrawReversibleFrame(Rectangle rc)
		{
			// make sure that the rubber band is only drawn for a visible rectangle
			Rectangle rcClient = this.RectangleToScreen(this.ClientRectangle);
			// ControlPaint draws reversible frames in screen coordinates, so the client area is
			// converted to screen coordinates before clipping the frame to it.
			rc.Intersect(rcClient);
			if ( !rc.IsEmpty)
				ControlPaint.DrawReversibleFrame(rc, Color.Black, FrameStyle.Dashed);
		}
		/// <summary>
		/// Draw rubber band rectangle (client area coordinates)
		/// </summary>
		/// <param name="p1">point in view (Client) coords that is anchor</param>
		/// <param name="p2"></param>
		private void DrawRubberBandRectangle( Point p1, Point p2)
		{
			// Reversible drawing erases itself when drawn a second time in the same place. The
			// previous band is therefore erased first, and the new rectangle is stored in oldRect
			// so the next call can erase it.
			EraseRubberBandRectangle();
			Point screenPt1 = PtToScreen(p1);
			Point screenPt2 = PtToScreen(p2);

			Rectangle rc = new Rectangle();
			GetRectFromPts(screenPt1, screenPt2, ref rc);
			if (!rc.IsEmpty)
				DrawReversibleFrame(rc);

			// oldRect is updated even when the rectangle is empty, so the next erase uses the
			// latest band.
			oldRect = rc;
		}

		private void DrawRubberBandLine(Point pt1, Point pt2)
		{
			EraseRubberBandLine();
			pt1 = PtToScreen(pt1);
			pt2 = PtToScreen(pt2);
			// A zero-length line is not drawn. The end points are still stored in OldPt1 and
			// OldPt2 for the next erase.
			if ( pt1 != pt2 )
				ControlPaint.DrawReversibleLine(pt1, pt2, Color.Black);
			OldPt1 = pt1;
			OldPt2 = pt2;
		}

		#endregion utilityFunctions

		#region GUIUpdate


		/// <summary>
		/// Each error adds to the returned count and appends its text to errors. Element-level
		/// errors come first, followed by the missing initial or entry step check and the
		/// simultaneous-sequence balance check.
		/// </summary>
		public int GetValidationText(ref string errors)
		{
			int numErrors = 0;
			int numSimSeqConvergences = 0, numInputsForConvergences = 0;
			int numSimSeqDivergences = 0, numOutputsFromDivergences = 0;
			bool hasInitOrEntryStep = false;

			// check that there is at least one SFC element in pous
			if ( Elements.Count == 0 )
			{
				numErrors = 1;
				// This uses = rather than +=, so for an empty chart any text already in errors is
				// replaced, and the method returns 1 without further checks.
				errors = GetResourceString("ErrorNoSFCElements") + '\n';
				return numErrors;
			}

			// check that all elements are valid
			foreach ( SFCElement element in Elements)
			{
				string newErrors;
				int newErrs = element.GetValidationErrors(out newErrors);
				if ( newErrs > 0)
				{
					numErrors += newErrs;
					errors += newErrors;
				}
				if ( element is SFCSSConvergence)
				{
					numSimSeqConvergences++;
					numInputsForConvergences += element.NumInputs;
				}
				else if ( element is SFCSSDivergence)
				{
					numSimSeqDivergences++;
					numOutputsFromDivergences += element.NumOutputs;
				}
				if ( element is SFCStep )
				{
					SFCStep step = (SFCStep)element;
					hasInitOrEntryStep = hasInitOrEntryStep || (step.StepType == SFCStepType.Initial || step.StepType == SFCStepType.Entry);
				}
			}

			// check that initial or entry step exists
			if (!hasInitOrEntryStep)
			{
				numErrors++;
				// Either an Initial or an Entry step satisfies the check in both chart types. Only
				// the message depends on ChartType.
				errors += String.Format(ChartType == SFCChartType.SFCChart ? GetResourceString("MissingInitialStep")
					: GetResourceString("MissingEntryStep")) + '\n';
			}

			// check that there are matching simultaneous sequence convergences and divergences
			if ( numSimSeqDivergences < numSimSeqConvergences || numOutputsFromDivergences < numInputsForConvergences)
			{
				// Example: one divergence with 2 outputs and one convergence with 3 inputs gives 2
				// < 3, which adds a single error.
				numErrors ++;
				errors +=GetResourceString("ErrorSimultaneousConvergence");
			}
			return numErrors;
		}

		public void ValidateSFC()
		{
			string errorText = "";
			int numErrors = GetValidationText(ref errorText);
			if ( numErrors > 0)
			{
				// Errors are shown in a modal dialog. When there are none, a confirmation message
				// is shown instead.
				STDisplayDlg dlg = new STDisplayDlg();
				dlg.Text = "SFC Diagram Validation Errors";
				dlg.SetText(errorText);
				dlg.ShowDialog();
			}
			else
			{
				Show(GetResourceString("SFCDiagramValidated"));
			}
		}

		#region MenuAvailability

		public bool CanCut()
		{
			// Cut, copy and delete are all available whenever any element is current.
			return CanCopy();
		}

		public bool CanCopy()
		{
			return (currentElement != null );
		}
		public bool CanPaste()
		{
			// Any text on the clipboard enables paste. Whether that text is XML or ST is not
			// checked here.
			IDataObject iData = Clipboard.GetDataObject();
			return ( iData != null && iData.GetDataPresent(DataFormats.Text) );
		}
		public bool CanDelete()
		{
			return (currentElement != null );
		}
		public bool CanUndo()
		{
			// Undo is possible while Pos has not reached the oldest snapshot, and redo while it
			// has not reached the newest. Both are blocked while undo/redo is disabled or an
			// online edit is in progress.
			return 
				UndoRedoEnabled && 
					UndoBufferPos != UndoBufferTail && 
					!OnlineEditInProgress;
		}
		public bool CanRedo()
		{
			return
				UndoRedoEnabled && 
					UndoBufferPos != UndoBufferHead && 
					!OnlineEditInProgress;
		}

		public bool CanEdit()
		{
			return ( this.currentElement != null && currentElement.CanEdit() );
		}

		public bool CanEditStepName()
		{
			// The element kind is matched by its GetTypeName string, and the element must also
			// report that it can be edited.
			return ( this.currentElement != null && 
				currentElement.GetTypeName() == "Step" && currentElement.CanEdit() );
		}
		public bool CanEditTransitionCondition()
		{
			return ( this.currentElement != null && 
				currentElement.GetTypeName() == "Transition" && currentElement.CanEdit() );
		}
		public bool CanEditActionDetails()
		{
			return ( this.currentElement != null && 
				currentElement.GetTypeName() == "ActionBlock" && currentElement.CanEdit() );
		}
		public bool CanEditActionQualifierTime()
		{
			if ( this.currentElement != null && currentElement.GetTypeName() == "ActionBlock")
			{
				SFCActionBlock ab = (SFCActionBlock)currentElement;
				// The comparison is exact and case-sensitive. These are the IEC 61131-3 action
				// qualifiers that carry a time value, so a qualifier such as N or "d" returns
				// false.
				return (ab.ActionQualifier == "D" || 
					ab.ActionQualifier == "DS" || 
					ab.ActionQualifier == "L" || 
					ab.ActionQualifier == "SD" || 
					ab.ActionQualifier == "SL") && currentElement.CanEdit();
			}
				
			return false;
		}
		public bool CanEditActionIndicatorVariable()
		{
			if ( this.currentElement != null && currentElement.GetTypeName() == "ActionBlock")
			{
				SFCActionBlock ab = (SFCActionBlock)currentElement;
				return ab.DisplayIndicatorOnDiagram && currentElement.CanEdit();
			}
				
			return false;
		}

		private bool CanConnect(SFCElement srcEl, SFCElement destEl, ConnectorDrawingStatus direction)
		{
			if ( srcEl != null && destEl != null)
			{
				// Both ends must agree. For ConnectingFrom, the source must accept connecting to
				// the destination and the destination must accept connecting from the source.
				// ConnectingTo reverses both checks. Any other direction, or a null end, gives
				// false.
				if ( direction == ConnectorDrawingStatus.ConnectingFrom && srcEl.CanConnectTo(destEl) && destEl.CanConnectFrom(srcEl) )
				{
					return true;
				}
				else if ( direction == ConnectorDrawingStatus.ConnectingTo && srcEl.CanConnectFrom(destEl) && destEl.CanConnectTo(srcEl) )
				{
					return true;
				}
			}
			return false;
		}
		public bool CanConnectToCurrent()
		{
			// Passing null asks the current element whether it accepts an input at all, without
			// naming a partner element.
			if ( currentElement != null && currentElement.CanConnectFrom(null))
			{
				return true;
			}
			return false;
		}
		public bool CanConnectFromCurrent()
		{
			if ( currentElement != null && currentElement.CanConnectTo(null))
			{
				if ( currentElement is SFCStep)
				{
					SFCStep step = (SFCStep)currentElement;
					// A Return step never starts a connection, whatever CanConnectTo reports.
					if ( step.StepType == SFCStepType.Return)
						return false;
				}
				return true;
			}
			return false;
		}

		public bool CanJumpFromCurrent()
		{
			// A jump can start only from a transition that has no output, and it can end only at a
			// step that has no input.
			if ( currentElement != null && currentElement is SFCTransition && currentElement.NumOutputs == 0)
			{
				return true;
			}
			return false;
		}
		public bool CanJumpToCurrent()
		{
			if ( currentElement != null && currentElement is SFCStep && currentElement.NumInputs == 0)
			{
				return true;
			}
			return false;
		}

		public bool CanConnect()
		{
			return Elements.Count > 0;
		}


		/// <summary>
		///    returns true if currentElement has 1 or more incoming elements
		/// </summary>
		public bool CanDeleteConnectionTo()
		{
			return (currentElement != null && currentElement.NumInputs > 0);
		}
		/// <summary>
		///    returns true if currentElement has 1 or more outgoing elements
		/// </summary>
		public bool CanDeleteConnectionFrom()
		{
			return (currentElement != null && currentElement.Outputs.Count > 0);
		}

		public bool CanCreateStep()
		{
			// A step can always be created when nothing is current. Otherwise the current element
			// must accept a connection to the Step member.
			return ( currentElement == null || currentElement.CanConnectTo(Step) );
		}

		public bool CanCreateTransition()
		{
			if ( currentElement == null )
				return false;
			// Unlike CanCreateStep, this needs a current element, and it excludes Return steps.
			return ( currentElement.CanConnectTo(Transition) 
				&& !( currentElement is SFCStep && ((SFCStep)currentElement).StepType == SFCStepType.Return ) );
		}

		public bool CanCreateDivergence()
		{
			if ( currentElement == null )
				return false;
			if ( currentElement is SFCStep && ((SFCStep)currentElement).StepType == SFCStepType.Return)
				return false;
			// A step whose first output is already a transition qualifies even if it refuses a
			// direct Divergence connection. Return steps never do.
			return ( currentElement.CanConnectTo(Divergence) || (currentElement is SFCStep && currentElement.FirstOutput is SFCTransition));
		}

		public bool CanCreateConvergence()
		{
			if ( currentElement == null )
				return false;
			// A transition whose first output is already a step qualifies even if it refuses a
			// direct Convergence connection.
			return ( currentElement.CanConnectTo(Convergence) || (currentElement is SFCTransition && currentElement.FirstOutput is SFCStep));
		}

		#endregion MenuAvailability

		#endregion GUIUpdate
	}
}
