/*
 * Builds the convergence, divergence and action context menus and a text box, loading their
 * settings from localized resources.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices.ComTypes;

namespace SFCEditor
{
	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{
		/// <summary>
		/// Cut, paste, delete and tidy items in these different menus share the same handlers.
		/// </summary>
		private void InitializeComponentPart3()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SFCEditorControl)); 
			// 
			// menuItemDivCut
			// 
			this.menuItemDivCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivCut.Shortcut"))); 
			this.menuItemDivCut.ShowShortcut = ((bool)(resources.GetObject("menuItemDivCut.ShowShortcut"))); 
			this.menuItemDivCut.Text = resources.GetString("menuItemDivCut.Text"); 
			this.menuItemDivCut.Visible = ((bool)(resources.GetObject("menuItemDivCut.Visible"))); 
			this.menuItemDivCut.Click += new System.EventHandler(this.OnEditCut); 
			// 
			// menuItemDivCopy
			// 
			this.menuItemDivCopy.Enabled = ((bool)(resources.GetObject("menuItemDivCopy.Enabled"))); 
			this.menuItemDivCopy.Index = 10; 
			this.menuItemDivCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivCopy.Shortcut"))); 
			this.menuItemDivCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemDivCopy.ShowShortcut"))); 
			this.menuItemDivCopy.Text = resources.GetString("menuItemDivCopy.Text"); 
			this.menuItemDivCopy.Visible = ((bool)(resources.GetObject("menuItemDivCopy.Visible"))); 
			this.menuItemDivCopy.Click += new System.EventHandler(this.OnEditCopy); 
			// 
			// menuItemDivPaste
			// 
			this.menuItemDivPaste.Enabled = ((bool)(resources.GetObject("menuItemDivPaste.Enabled"))); 
			this.menuItemDivPaste.Index = 11; 
			this.menuItemDivPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivPaste.Shortcut"))); 
			this.menuItemDivPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemDivPaste.ShowShortcut"))); 
			this.menuItemDivPaste.Text = resources.GetString("menuItemDivPaste.Text"); 
			this.menuItemDivPaste.Visible = ((bool)(resources.GetObject("menuItemDivPaste.Visible"))); 
			this.menuItemDivPaste.Click += new System.EventHandler(this.OnEditPaste); 
			// 
			// menuItemDivDelete
			// 
			this.menuItemDivDelete.Enabled = ((bool)(resources.GetObject("menuItemDivDelete.Enabled"))); 
			this.menuItemDivDelete.Index = 12; 
			this.menuItemDivDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivDelete.Shortcut"))); 
			this.menuItemDivDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemDivDelete.ShowShortcut"))); 
			this.menuItemDivDelete.Text = resources.GetString("menuItemDivDelete.Text"); 
			this.menuItemDivDelete.Visible = ((bool)(resources.GetObject("menuItemDivDelete.Visible"))); 
			this.menuItemDivDelete.Click += new System.EventHandler(this.OnEditDelete); 
			// 
			// menuItem55
			// 
			this.menuItem55.Enabled = ((bool)(resources.GetObject("menuItem55.Enabled"))); 
			this.menuItem55.Index = 13; 
			this.menuItem55.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem55.Shortcut"))); 
			this.menuItem55.ShowShortcut = ((bool)(resources.GetObject("menuItem55.ShowShortcut"))); 
			this.menuItem55.Text = resources.GetString("menuItem55.Text"); 
			this.menuItem55.Visible = ((bool)(resources.GetObject("menuItem55.Visible"))); 
			// 
			// menuItemDivTidyElements
			// 
			this.menuItemDivTidyElements.Enabled = ((bool)(resources.GetObject("menuItemDivTidyElements.Enabled"))); 
			this.menuItemDivTidyElements.Index = 14; 
			this.menuItemDivTidyElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivTidyElements.Shortcut"))); 
			this.menuItemDivTidyElements.ShowShortcut = ((bool)(resources.GetObject("menuItemDivTidyElements.ShowShortcut"))); 
			this.menuItemDivTidyElements.Text = resources.GetString("menuItemDivTidyElements.Text"); 
			this.menuItemDivTidyElements.Visible = ((bool)(resources.GetObject("menuItemDivTidyElements.Visible"))); 
			this.menuItemDivTidyElements.Click += new System.EventHandler(this.TidyElementPositions_Click); 
			// 
			// contextMenuConvergence
			// 
			this.contextMenuConvergence.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.menuItem82,
																									this.menuItem62,
																									this.menuItemConvStep,
																									this.menuItemConvSubchartStep,
																									this.menuItemConvReturnStep,
																									this.menuItemConvStepTransition,
																									this.menuItem20,
																									this.menuItemConvEditConnections,
																									this.menuItem17,
																									this.menuItemConvCut,
																									this.menuItemConvCopy,
																									this.menuItemConvPaste,
																									this.menuItemConvDelete,
																									this.menuItem81,
																									this.menuItemConvTidyElements}); 
			this.contextMenuConvergence.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuConvergence.RightToLeft"))); 
			this.contextMenuConvergence.Popup += new System.EventHandler(this.contextMenuConvergence_Popup); 
			// 
			// menuItem82
			// 
			this.menuItem82.Enabled = ((bool)(resources.GetObject("menuItem82.Enabled"))); 
			this.menuItem82.Index = 0; 
			this.menuItem82.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem82.Shortcut"))); 
			this.menuItem82.ShowShortcut = ((bool)(resources.GetObject("menuItem82.ShowShortcut"))); 
			this.menuItem82.Text = resources.GetString("menuItem82.Text"); 
			this.menuItem82.Visible = ((bool)(resources.GetObject("menuItem82.Visible"))); 
			this.menuItem82.Click += new System.EventHandler(this.OnInsertConvergentTransitionAbove); 
			// 
			// menuItem62
			// 
			this.menuItem62.Enabled = ((bool)(resources.GetObject("menuItem62.Enabled"))); 
			this.menuItem62.Index = 1; 
			this.menuItem62.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem62.Shortcut"))); 
			this.menuItem62.ShowShortcut = ((bool)(resources.GetObject("menuItem62.ShowShortcut"))); 
			this.menuItem62.Text = resources.GetString("menuItem62.Text"); 
			this.menuItem62.Visible = ((bool)(resources.GetObject("menuItem62.Visible"))); 
			// 
			// menuItemConvStep
			// 
			this.menuItemConvStep.Enabled = ((bool)(resources.GetObject("menuItemConvStep.Enabled"))); 
			this.menuItemConvStep.Index = 2; 
			this.menuItemConvStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvStep.Shortcut"))); 
			this.menuItemConvStep.ShowShortcut = ((bool)(resources.GetObject("menuItemConvStep.ShowShortcut"))); 
			this.menuItemConvStep.Text = resources.GetString("menuItemConvStep.Text"); 
			this.menuItemConvStep.Visible = ((bool)(resources.GetObject("menuItemConvStep.Visible"))); 
			this.menuItemConvStep.Click += new System.EventHandler(this.OnStep); 
			// 
			// menuItemConvSubchartStep
			// 
			this.menuItemConvSubchartStep.Enabled = ((bool)(resources.GetObject("menuItemConvSubchartStep.Enabled"))); 
			this.menuItemConvSubchartStep.Index = 3; 
			this.menuItemConvSubchartStep.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									  this.menuItemConvNewSubchart,
																									  this.menuItem29,
																									  this.menuItemConvExistingSubchart}); 
			this.menuItemConvSubchartStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvSubchartStep.Shortcut"))); 
			this.menuItemConvSubchartStep.ShowShortcut = ((bool)(resources.GetObject("menuItemConvSubchartStep.ShowShortcut"))); 
			this.menuItemConvSubchartStep.Text = resources.GetString("menuItemConvSubchartStep.Text"); 
			this.menuItemConvSubchartStep.Visible = ((bool)(resources.GetObject("menuItemConvSubchartStep.Visible"))); 
			this.menuItemConvSubchartStep.Click += new System.EventHandler(this.menuItemConvSubchartStep_Click); 
			// 
			// menuItemConvNewSubchart
			// 
			this.menuItemConvNewSubchart.Enabled = ((bool)(resources.GetObject("menuItemConvNewSubchart.Enabled"))); 
			this.menuItemConvNewSubchart.Index = 0; 
			this.menuItemConvNewSubchart.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvNewSubchart.Shortcut"))); 
			this.menuItemConvNewSubchart.ShowShortcut = ((bool)(resources.GetObject("menuItemConvNewSubchart.ShowShortcut"))); 
			this.menuItemConvNewSubchart.Text = resources.GetString("menuItemConvNewSubchart.Text"); 
			this.menuItemConvNewSubchart.Visible = ((bool)(resources.GetObject("menuItemConvNewSubchart.Visible"))); 
			this.menuItemConvNewSubchart.Click += new System.EventHandler(this.menuItemConvNewSubchart_Click); 
			// 
			// menuItem29
			// 
			this.menuItem29.Enabled = ((bool)(resources.GetObject("menuItem29.Enabled"))); 
			this.menuItem29.Index = 1; 
			this.menuItem29.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem29.Shortcut"))); 
			this.menuItem29.ShowShortcut = ((bool)(resources.GetObject("menuItem29.ShowShortcut"))); 
			this.menuItem29.Text = resources.GetString("menuItem29.Text"); 
			this.menuItem29.Visible = ((bool)(resources.GetObject("menuItem29.Visible"))); 
			// 
			// menuItemConvExistingSubchart
			// 
			this.menuItemConvExistingSubchart.Enabled = ((bool)(resources.GetObject("menuItemConvExistingSubchart.Enabled"))); 
			this.menuItemConvExistingSubchart.Index = 2; 
			this.menuItemConvExistingSubchart.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvExistingSubchart.Shortcut"))); 
			this.menuItemConvExistingSubchart.ShowShortcut = ((bool)(resources.GetObject("menuItemConvExistingSubchart.ShowShortcut"))); 
			this.menuItemConvExistingSubchart.Text = resources.GetString("menuItemConvExistingSubchart.Text"); 
			this.menuItemConvExistingSubchart.Visible = ((bool)(resources.GetObject("menuItemConvExistingSubchart.Visible"))); 
			this.menuItemConvExistingSubchart.Click += new System.EventHandler(this.menuItemConvExistingSubchart_Click); 
			// 
			// menuItemConvReturnStep
			// 
			this.menuItemConvReturnStep.Enabled = ((bool)(resources.GetObject("menuItemConvReturnStep.Enabled"))); 
			this.menuItemConvReturnStep.Index = 4; 
			this.menuItemConvReturnStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvReturnStep.Shortcut"))); 
			this.menuItemConvReturnStep.ShowShortcut = ((bool)(resources.GetObject("menuItemConvReturnStep.ShowShortcut"))); 
			this.menuItemConvReturnStep.Text = resources.GetString("menuItemConvReturnStep.Text"); 
			this.menuItemConvReturnStep.Visible = ((bool)(resources.GetObject("menuItemConvReturnStep.Visible"))); 
			this.menuItemConvReturnStep.Click += new System.EventHandler(this.menuItemConvReturnStep_Click); 
			// 
			// menuItemConvStepTransition
			// 
			this.menuItemConvStepTransition.Enabled = ((bool)(resources.GetObject("menuItemConvStepTransition.Enabled"))); 
			this.menuItemConvStepTransition.Index = 5; 
			this.menuItemConvStepTransition.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvStepTransition.Shortcut"))); 
			this.menuItemConvStepTransition.ShowShortcut = ((bool)(resources.GetObject("menuItemConvStepTransition.ShowShortcut"))); 
			this.menuItemConvStepTransition.Text = resources.GetString("menuItemConvStepTransition.Text"); 
			this.menuItemConvStepTransition.Visible = ((bool)(resources.GetObject("menuItemConvStepTransition.Visible"))); 
			this.menuItemConvStepTransition.Click += new System.EventHandler(this.OnStepTransition); 
			// 
			// menuItem20
			// 
			this.menuItem20.Enabled = ((bool)(resources.GetObject("menuItem20.Enabled"))); 
			this.menuItem20.Index = 6; 
			this.menuItem20.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem20.Shortcut"))); 
			this.menuItem20.ShowShortcut = ((bool)(resources.GetObject("menuItem20.ShowShortcut"))); 
			this.menuItem20.Text = resources.GetString("menuItem20.Text"); 
			this.menuItem20.Visible = ((bool)(resources.GetObject("menuItem20.Visible"))); 
			// 
			// menuItemConvEditConnections
			// 
			this.menuItemConvEditConnections.Enabled = ((bool)(resources.GetObject("menuItemConvEditConnections.Enabled"))); 
			this.menuItemConvEditConnections.Index = 7; 
			this.menuItemConvEditConnections.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										 this.menuItemConvAddConnection,
																										 this.menuItem34,
																										 this.menuItemConvConnectTo,
																										 this.menuItemConvConnectFrom,
																										 this.menuItem48,
																										 this.menuItemConvDeleteConnectionsTo,
																										 this.menuItemConvDeleteConnectionFrom}); 
			this.menuItemConvEditConnections.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvEditConnections.Shortcut"))); 
			this.menuItemConvEditConnections.ShowShortcut = ((bool)(resources.GetObject("menuItemConvEditConnections.ShowShortcut"))); 
			this.menuItemConvEditConnections.Text = resources.GetString("menuItemConvEditConnections.Text"); 
			this.menuItemConvEditConnections.Visible = ((bool)(resources.GetObject("menuItemConvEditConnections.Visible"))); 
			// 
			// menuItemConvAddConnection
			// 
			this.menuItemConvAddConnection.Enabled = ((bool)(resources.GetObject("menuItemConvAddConnection.Enabled"))); 
			this.menuItemConvAddConnection.Index = 0; 
			this.menuItemConvAddConnection.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvAddConnection.Shortcut"))); 
			this.menuItemConvAddConnection.ShowShortcut = ((bool)(resources.GetObject("menuItemConvAddConnection.ShowShortcut"))); 
			this.menuItemConvAddConnection.Text = resources.GetString("menuItemConvAddConnection.Text"); 
			this.menuItemConvAddConnection.Visible = ((bool)(resources.GetObject("menuItemConvAddConnection.Visible"))); 
			this.menuItemConvAddConnection.Click += new System.EventHandler(this.menuItemConvAddConnection_Click); 
			// 
			// menuItem34
			// 
			this.menuItem34.Enabled = ((bool)(resources.GetObject("menuItem34.Enabled"))); 
			this.menuItem34.Index = 1; 
			this.menuItem34.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem34.Shortcut"))); 
			this.menuItem34.ShowShortcut = ((bool)(resources.GetObject("menuItem34.ShowShortcut"))); 
			this.menuItem34.Text = resources.GetString("menuItem34.Text"); 
			this.menuItem34.Visible = ((bool)(resources.GetObject("menuItem34.Visible"))); 
			// 
			// menuItemConvConnectTo
			// 
			this.menuItemConvConnectTo.Enabled = ((bool)(resources.GetObject("menuItemConvConnectTo.Enabled"))); 
			this.menuItemConvConnectTo.Index = 2; 
			this.menuItemConvConnectTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvConnectTo.Shortcut"))); 
			this.menuItemConvConnectTo.ShowShortcut = ((bool)(resources.GetObject("menuItemConvConnectTo.ShowShortcut"))); 
			this.menuItemConvConnectTo.Text = resources.GetString("menuItemConvConnectTo.Text"); 
			this.menuItemConvConnectTo.Visible = ((bool)(resources.GetObject("menuItemConvConnectTo.Visible"))); 
			this.menuItemConvConnectTo.Click += new System.EventHandler(this.ConnectTo_Click); 
			// 
			// menuItemConvConnectFrom
			// 
			this.menuItemConvConnectFrom.Enabled = ((bool)(resources.GetObject("menuItemConvConnectFrom.Enabled"))); 
			this.menuItemConvConnectFrom.Index = 3; 
			this.menuItemConvConnectFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvConnectFrom.Shortcut"))); 
			this.menuItemConvConnectFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemConvConnectFrom.ShowShortcut"))); 
			this.menuItemConvConnectFrom.Text = resources.GetString("menuItemConvConnectFrom.Text"); 
			this.menuItemConvConnectFrom.Visible = ((bool)(resources.GetObject("menuItemConvConnectFrom.Visible"))); 
			this.menuItemConvConnectFrom.Click += new System.EventHandler(this.ConnectFrom_Click); 
			// 
			// menuItem48
			// 
			this.menuItem48.Enabled = ((bool)(resources.GetObject("menuItem48.Enabled"))); 
			this.menuItem48.Index = 4; 
			this.menuItem48.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem48.Shortcut"))); 
			this.menuItem48.ShowShortcut = ((bool)(resources.GetObject("menuItem48.ShowShortcut"))); 
			this.menuItem48.Text = resources.GetString("menuItem48.Text"); 
			this.menuItem48.Visible = ((bool)(resources.GetObject("menuItem48.Visible"))); 
			// 
			// menuItemConvDeleteConnectionsTo
			// 
			this.menuItemConvDeleteConnectionsTo.Enabled = ((bool)(resources.GetObject("menuItemConvDeleteConnectionsTo.Enabled"))); 
			this.menuItemConvDeleteConnectionsTo.Index = 5; 
			this.menuItemConvDeleteConnectionsTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvDeleteConnectionsTo.Shortcut"))); 
			this.menuItemConvDeleteConnectionsTo.ShowShortcut = ((bool)(resources.GetObject("menuItemConvDeleteConnectionsTo.ShowShortcut"))); 
			this.menuItemConvDeleteConnectionsTo.Text = resources.GetString("menuItemConvDeleteConnectionsTo.Text"); 
			this.menuItemConvDeleteConnectionsTo.Visible = ((bool)(resources.GetObject("menuItemConvDeleteConnectionsTo.Visible"))); 
			this.menuItemConvDeleteConnectionsTo.Click += new System.EventHandler(this.DeleteConnectionTo_Click); 
			// 
			// menuItemConvDeleteConnectionFrom
			// 
			this.menuItemConvDeleteConnectionFrom.Enabled = ((bool)(resources.GetObject("menuItemConvDeleteConnectionFrom.Enabled"))); 
			this.menuItemConvDeleteConnectionFrom.Index = 6; 
			this.menuItemConvDeleteConnectionFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvDeleteConnectionFrom.Shortcut"))); 
			this.menuItemConvDeleteConnectionFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemConvDeleteConnectionFrom.ShowShortcut"))); 
			this.menuItemConvDeleteConnectionFrom.Text = resources.GetString("menuItemConvDeleteConnectionFrom.Text"); 
			this.menuItemConvDeleteConnectionFrom.Visible = ((bool)(resources.GetObject("menuItemConvDeleteConnectionFrom.Visible"))); 
			this.menuItemConvDeleteConnectionFrom.Click += new System.EventHandler(this.DeleteConnectionFrom_Click); 
			// 
			// menuItem17
			// 
			this.menuItem17.Enabled = ((bool)(resources.GetObject("menuItem17.Enabled"))); 
			this.menuItem17.Index = 8; 
			this.menuItem17.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem17.Shortcut"))); 
			this.menuItem17.ShowShortcut = ((bool)(resources.GetObject("menuItem17.ShowShortcut"))); 
			this.menuItem17.Text = resources.GetString("menuItem17.Text"); 
			this.menuItem17.Visible = ((bool)(resources.GetObject("menuItem17.Visible"))); 
			// 
			// menuItemConvCut
			// 
			this.menuItemConvCut.Enabled = ((bool)(resources.GetObject("menuItemConvCut.Enabled"))); 
			this.menuItemConvCut.Index = 9; 
			this.menuItemConvCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvCut.Shortcut"))); 
			this.menuItemConvCut.ShowShortcut = ((bool)(resources.GetObject("menuItemConvCut.ShowShortcut"))); 
			this.menuItemConvCut.Text = resources.GetString("menuItemConvCut.Text"); 
			this.menuItemConvCut.Visible = ((bool)(resources.GetObject("menuItemConvCut.Visible"))); 
			this.menuItemConvCut.Click += new System.EventHandler(this.OnEditCut); 
			// 
			// menuItemConvCopy
			// 
			this.menuItemConvCopy.Enabled = ((bool)(resources.GetObject("menuItemConvCopy.Enabled"))); 
			this.menuItemConvCopy.Index = 10; 
			this.menuItemConvCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvCopy.Shortcut"))); 
			this.menuItemConvCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemConvCopy.ShowShortcut"))); 
			this.menuItemConvCopy.Text = resources.GetString("menuItemConvCopy.Text"); 
			this.menuItemConvCopy.Visible = ((bool)(resources.GetObject("menuItemConvCopy.Visible"))); 
			this.menuItemConvCopy.Click += new System.EventHandler(this.OnEditCopy); 
			// 
			// menuItemConvPaste
			// 
			this.menuItemConvPaste.Enabled = ((bool)(resources.GetObject("menuItemConvPaste.Enabled"))); 
			this.menuItemConvPaste.Index = 11; 
			this.menuItemConvPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvPaste.Shortcut"))); 
			this.menuItemConvPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemConvPaste.ShowShortcut"))); 
			this.menuItemConvPaste.Text = resources.GetString("menuItemConvPaste.Text"); 
			this.menuItemConvPaste.Visible = ((bool)(resources.GetObject("menuItemConvPaste.Visible"))); 
			this.menuItemConvPaste.Click += new System.EventHandler(this.OnEditPaste); 
			// 
			// menuItemConvDelete
			// 
			this.menuItemConvDelete.Enabled = ((bool)(resources.GetObject("menuItemConvDelete.Enabled"))); 
			this.menuItemConvDelete.Index = 12; 
			this.menuItemConvDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvDelete.Shortcut"))); 
			this.menuItemConvDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemConvDelete.ShowShortcut"))); 
			this.menuItemConvDelete.Text = resources.GetString("menuItemConvDelete.Text"); 
			this.menuItemConvDelete.Visible = ((bool)(resources.GetObject("menuItemConvDelete.Visible"))); 
			this.menuItemConvDelete.Click += new System.EventHandler(this.OnEditDelete); 
			// 
			// menuItem81
			// 
			this.menuItem81.Enabled = ((bool)(resources.GetObject("menuItem81.Enabled"))); 
			this.menuItem81.Index = 13; 
			this.menuItem81.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem81.Shortcut"))); 
			this.menuItem81.ShowShortcut = ((bool)(resources.GetObject("menuItem81.ShowShortcut"))); 
			this.menuItem81.Text = resources.GetString("menuItem81.Text"); 
			this.menuItem81.Visible = ((bool)(resources.GetObject("menuItem81.Visible"))); 
			// 
			// menuItemConvTidyElements
			// 
			this.menuItemConvTidyElements.Enabled = ((bool)(resources.GetObject("menuItemConvTidyElements.Enabled"))); 
			this.menuItemConvTidyElements.Index = 14; 
			this.menuItemConvTidyElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvTidyElements.Shortcut"))); 
			this.menuItemConvTidyElements.ShowShortcut = ((bool)(resources.GetObject("menuItemConvTidyElements.ShowShortcut"))); 
			this.menuItemConvTidyElements.Text = resources.GetString("menuItemConvTidyElements.Text"); 
			this.menuItemConvTidyElements.Visible = ((bool)(resources.GetObject("menuItemConvTidyElements.Visible"))); 
			this.menuItemConvTidyElements.Click += new System.EventHandler(this.TidyElementPositions_Click); 
			// 
			// contextMenuSimultaneousSequenceDivergence
			// 
			this.contextMenuSimultaneousSequenceDivergence.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																													 this.menuItemSSDInsertSDStepBranch,
																													 this.menuItem60,
																													 this.menuItemSSDInsertTAbove,
																													 this.menuItemSSDInsertSTAbove,
																													 this.menuItem2,
																													 this.menuItem53,
																													 this.menuItem7,
																													 this.menuItemSSDCut,
																													 this.menuItemSSDCopy,
																													 this.menuItemSSDPaste,
																													 this.menuItemSSDDelete,
																													 this.menuItem91,
																													 this.menuItemSSDTidyElements}); 
			this.contextMenuSimultaneousSequenceDivergence.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuSimultaneousSequenceDivergence.RightToLeft"))); 
			this.contextMenuSimultaneousSequenceDivergence.Popup += new System.EventHandler(this.contextMenuSimultaneousSequenceDivergence_Popup); 
			// 
			// menuItemSSDInsertSDStepBranch
			// 
			this.menuItemSSDInsertSDStepBranch.Enabled = ((bool)(resources.GetObject("menuItemSSDInsertSDStepBranch.Enabled"))); 
			this.menuItemSSDInsertSDStepBranch.Index = 0; 
			this.menuItemSSDInsertSDStepBranch.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDInsertSDStepBranch.Shortcut"))); 
			this.menuItemSSDInsertSDStepBranch.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDInsertSDStepBranch.ShowShortcut"))); 
			this.menuItemSSDInsertSDStepBranch.Text = resources.GetString("menuItemSSDInsertSDStepBranch.Text"); 
			this.menuItemSSDInsertSDStepBranch.Visible = ((bool)(resources.GetObject("menuItemSSDInsertSDStepBranch.Visible"))); 
			this.menuItemSSDInsertSDStepBranch.Click += new System.EventHandler(this.OnInsertSSDivergentStepBranch); 
			// 
			// menuItem60
			// 
			this.menuItem60.Enabled = ((bool)(resources.GetObject("menuItem60.Enabled"))); 
			this.menuItem60.Index = 1; 
			this.menuItem60.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem60.Shortcut"))); 
			this.menuItem60.ShowShortcut = ((bool)(resources.GetObject("menuItem60.ShowShortcut"))); 
			this.menuItem60.Text = resources.GetString("menuItem60.Text"); 
			this.menuItem60.Visible = ((bool)(resources.GetObject("menuItem60.Visible"))); 
			// 
			// menuItemSSDInsertTAbove
			// 
			this.menuItemSSDInsertTAbove.Enabled = ((bool)(resources.GetObject("menuItemSSDInsertTAbove.Enabled"))); 
			this.menuItemSSDInsertTAbove.Index = 2; 
			this.menuItemSSDInsertTAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDInsertTAbove.Shortcut"))); 
			this.menuItemSSDInsertTAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDInsertTAbove.ShowShortcut"))); 
			this.menuItemSSDInsertTAbove.Text = resources.GetString("menuItemSSDInsertTAbove.Text"); 
			this.menuItemSSDInsertTAbove.Visible = ((bool)(resources.GetObject("menuItemSSDInsertTAbove.Visible"))); 
			this.menuItemSSDInsertTAbove.Click += new System.EventHandler(this.OnInsertTransitionAbove); 
			// 
			// menuItemSSDInsertSTAbove
			// 
			this.menuItemSSDInsertSTAbove.Enabled = ((bool)(resources.GetObject("menuItemSSDInsertSTAbove.Enabled"))); 
			this.menuItemSSDInsertSTAbove.Index = 3; 
			this.menuItemSSDInsertSTAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDInsertSTAbove.Shortcut"))); 
			this.menuItemSSDInsertSTAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDInsertSTAbove.ShowShortcut"))); 
			this.menuItemSSDInsertSTAbove.Text = resources.GetString("menuItemSSDInsertSTAbove.Text"); 
			this.menuItemSSDInsertSTAbove.Visible = ((bool)(resources.GetObject("menuItemSSDInsertSTAbove.Visible"))); 
			this.menuItemSSDInsertSTAbove.Click += new System.EventHandler(this.OnInsertStepTransitionAbove); 
			// 
			// menuItem2
			// 
			this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled"))); 
			this.menuItem2.Index = 4; 
			this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut"))); 
			this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut"))); 
			this.menuItem2.Text = resources.GetString("menuItem2.Text"); 
			this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible"))); 
			// 
			// menuItem53
			// 
			this.menuItem53.Enabled = ((bool)(resources.GetObject("menuItem53.Enabled"))); 
			this.menuItem53.Index = 5; 
			this.menuItem53.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemSSDAddConnection,
																						this.menuItem36,
																						this.menuItemSSDConnectTo,
																						this.menuItemSSDConnectFrom,
																						this.menuItem51,
																						this.menuItemSSDDeleteConnectionTo,
																						this.menuItemSSDDeleteConnectionsFrom}); 
			this.menuItem53.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem53.Shortcut"))); 
			this.menuItem53.ShowShortcut = ((bool)(resources.GetObject("menuItem53.ShowShortcut"))); 
			this.menuItem53.Text = resources.GetString("menuItem53.Text"); 
			this.menuItem53.Visible = ((bool)(resources.GetObject("menuItem53.Visible"))); 
			// 
			// menuItemSSDAddConnection
			// 
			this.menuItemSSDAddConnection.Enabled = ((bool)(resources.GetObject("menuItemSSDAddConnection.Enabled"))); 
			this.menuItemSSDAddConnection.Index = 0; 
			this.menuItemSSDAddConnection.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDAddConnection.Shortcut"))); 
			this.menuItemSSDAddConnection.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDAddConnection.ShowShortcut"))); 
			this.menuItemSSDAddConnection.Text = resources.GetString("menuItemSSDAddConnection.Text"); 
			this.menuItemSSDAddConnection.Visible = ((bool)(resources.GetObject("menuItemSSDAddConnection.Visible"))); 
			this.menuItemSSDAddConnection.Click += new System.EventHandler(this.menuItemSSDAddConnection_Click); 
			// 
			// menuItem36
			// 
			this.menuItem36.Enabled = ((bool)(resources.GetObject("menuItem36.Enabled"))); 
			this.menuItem36.Index = 1; 
			this.menuItem36.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem36.Shortcut"))); 
			this.menuItem36.ShowShortcut = ((bool)(resources.GetObject("menuItem36.ShowShortcut"))); 
			this.menuItem36.Text = resources.GetString("menuItem36.Text"); 
			this.menuItem36.Visible = ((bool)(resources.GetObject("menuItem36.Visible"))); 
			// 
			// menuItemSSDConnectTo
			// 
			this.menuItemSSDConnectTo.Enabled = ((bool)(resources.GetObject("menuItemSSDConnectTo.Enabled"))); 
			this.menuItemSSDConnectTo.Index = 2; 
			this.menuItemSSDConnectTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDConnectTo.Shortcut"))); 
			this.menuItemSSDConnectTo.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDConnectTo.ShowShortcut"))); 
			this.menuItemSSDConnectTo.Text = resources.GetString("menuItemSSDConnectTo.Text"); 
			this.menuItemSSDConnectTo.Visible = ((bool)(resources.GetObject("menuItemSSDConnectTo.Visible"))); 
			this.menuItemSSDConnectTo.Click += new System.EventHandler(this.ConnectTo_Click); 
			// 
			// menuItemSSDConnectFrom
			// 
			this.menuItemSSDConnectFrom.Enabled = ((bool)(resources.GetObject("menuItemSSDConnectFrom.Enabled"))); 
			this.menuItemSSDConnectFrom.Index = 3; 
			this.menuItemSSDConnectFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDConnectFrom.Shortcut"))); 
			this.menuItemSSDConnectFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDConnectFrom.ShowShortcut"))); 
			this.menuItemSSDConnectFrom.Text = resources.GetString("menuItemSSDConnectFrom.Text"); 
			this.menuItemSSDConnectFrom.Visible = ((bool)(resources.GetObject("menuItemSSDConnectFrom.Visible"))); 
			this.menuItemSSDConnectFrom.Click += new System.EventHandler(this.ConnectFrom_Click); 
			// 
			// menuItem51
			// 
			this.menuItem51.Enabled = ((bool)(resources.GetObject("menuItem51.Enabled"))); 
			this.menuItem51.Index = 4; 
			this.menuItem51.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem51.Shortcut"))); 
			this.menuItem51.ShowShortcut = ((bool)(resources.GetObject("menuItem51.ShowShortcut"))); 
			this.menuItem51.Text = resources.GetString("menuItem51.Text"); 
			this.menuItem51.Visible = ((bool)(resources.GetObject("menuItem51.Visible"))); 
			// 
			// menuItemSSDDeleteConnectionTo
			// 
			this.menuItemSSDDeleteConnectionTo.Enabled = ((bool)(resources.GetObject("menuItemSSDDeleteConnectionTo.Enabled"))); 
			this.menuItemSSDDeleteConnectionTo.Index = 5; 
			this.menuItemSSDDeleteConnectionTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDDeleteConnectionTo.Shortcut"))); 
			this.menuItemSSDDeleteConnectionTo.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDDeleteConnectionTo.ShowShortcut"))); 
			this.menuItemSSDDeleteConnectionTo.Text = resources.GetString("menuItemSSDDeleteConnectionTo.Text"); 
			this.menuItemSSDDeleteConnectionTo.Visible = ((bool)(resources.GetObject("menuItemSSDDeleteConnectionTo.Visible"))); 
			this.menuItemSSDDeleteConnectionTo.Click += new System.EventHandler(this.DeleteConnectionTo_Click); 
			// 
			// menuItemSSDDeleteConnectionsFrom
			// 
			this.menuItemSSDDeleteConnectionsFrom.Enabled = ((bool)(resources.GetObject("menuItemSSDDeleteConnectionsFrom.Enabled"))); 
			this.menuItemSSDDeleteConnectionsFrom.Index = 6; 
			this.menuItemSSDDeleteConnectionsFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDDeleteConnectionsFrom.Shortcut"))); 
			this.menuItemSSDDeleteConnectionsFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDDeleteConnectionsFrom.ShowShortcut"))); 
			this.menuItemSSDDeleteConnectionsFrom.Text = resources.GetString("menuItemSSDDeleteConnectionsFrom.Text"); 
			this.menuItemSSDDeleteConnectionsFrom.Visible = ((bool)(resources.GetObject("menuItemSSDDeleteConnectionsFrom.Visible"))); 
			this.menuItemSSDDeleteConnectionsFrom.Click += new System.EventHandler(this.DeleteConnectionFrom_Click); 
			// 
			// menuItem7
			// 
			this.menuItem7.Enabled = ((bool)(resources.GetObject("menuItem7.Enabled"))); 
			this.menuItem7.Index = 6; 
			this.menuItem7.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem7.Shortcut"))); 
			this.menuItem7.ShowShortcut = ((bool)(resources.GetObject("menuItem7.ShowShortcut"))); 
			this.menuItem7.Text = resources.GetString("menuItem7.Text"); 
			this.menuItem7.Visible = ((bool)(resources.GetObject("menuItem7.Visible"))); 
			// 
			// menuItemSSDCut
			// 
			this.menuItemSSDCut.Enabled = ((bool)(resources.GetObject("menuItemSSDCut.Enabled"))); 
			this.menuItemSSDCut.Index = 7; 
			this.menuItemSSDCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDCut.Shortcut"))); 
			this.menuItemSSDCut.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDCut.ShowShortcut"))); 
			this.menuItemSSDCut.Text = resources.GetString("menuItemSSDCut.Text"); 
			this.menuItemSSDCut.Visible = ((bool)(resources.GetObject("menuItemSSDCut.Visible"))); 
			this.menuItemSSDCut.Click += new System.EventHandler(this.OnEditCut); 
			// 
			// menuItemSSDCopy
			// 
			this.menuItemSSDCopy.Enabled = ((bool)(resources.GetObject("menuItemSSDCopy.Enabled"))); 
			this.menuItemSSDCopy.Index = 8; 
			this.menuItemSSDCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDCopy.Shortcut"))); 
			this.menuItemSSDCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDCopy.ShowShortcut"))); 
			this.menuItemSSDCopy.Text = resources.GetString("menuItemSSDCopy.Text"); 
			this.menuItemSSDCopy.Visible = ((bool)(resources.GetObject("menuItemSSDCopy.Visible"))); 
			this.menuItemSSDCopy.Click += new System.EventHandler(this.OnEditCopy); 
			// 
			// menuItemSSDPaste
			// 
			this.menuItemSSDPaste.Enabled = ((bool)(resources.GetObject("menuItemSSDPaste.Enabled"))); 
			this.menuItemSSDPaste.Index = 9; 
			this.menuItemSSDPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDPaste.Shortcut"))); 
			this.menuItemSSDPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDPaste.ShowShortcut"))); 
			this.menuItemSSDPaste.Text = resources.GetString("menuItemSSDPaste.Text"); 
			this.menuItemSSDPaste.Visible = ((bool)(resources.GetObject("menuItemSSDPaste.Visible"))); 
			this.menuItemSSDPaste.Click += new System.EventHandler(this.OnEditPaste); 
			// 
			// menuItemSSDDelete
			// 
			this.menuItemSSDDelete.Enabled = ((bool)(resources.GetObject("menuItemSSDDelete.Enabled"))); 
			this.menuItemSSDDelete.Index = 10; 
			this.menuItemSSDDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDDelete.Shortcut"))); 
			this.menuItemSSDDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDDelete.ShowShortcut"))); 
			this.menuItemSSDDelete.Text = resources.GetString("menuItemSSDDelete.Text"); 
			this.menuItemSSDDelete.Visible = ((bool)(resources.GetObject("menuItemSSDDelete.Visible"))); 
			this.menuItemSSDDelete.Click += new System.EventHandler(this.OnEditDelete); 
			// 
			// menuItem91
			// 
			this.menuItem91.Enabled = ((bool)(resources.GetObject("menuItem91.Enabled"))); 
			this.menuItem91.Index = 11; 
			this.menuItem91.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem91.Shortcut"))); 
			this.menuItem91.ShowShortcut = ((bool)(resources.GetObject("menuItem91.ShowShortcut"))); 
			this.menuItem91.Text = resources.GetString("menuItem91.Text"); 
			this.menuItem91.Visible = ((bool)(resources.GetObject("menuItem91.Visible"))); 
			// 
			// menuItemSSDTidyElements
			// 
			this.menuItemSSDTidyElements.Enabled = ((bool)(resources.GetObject("menuItemSSDTidyElements.Enabled"))); 
			this.menuItemSSDTidyElements.Index = 12; 
			this.menuItemSSDTidyElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDTidyElements.Shortcut"))); 
			this.menuItemSSDTidyElements.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDTidyElements.ShowShortcut"))); 
			this.menuItemSSDTidyElements.Text = resources.GetString("menuItemSSDTidyElements.Text"); 
			this.menuItemSSDTidyElements.Visible = ((bool)(resources.GetObject("menuItemSSDTidyElements.Visible"))); 
			this.menuItemSSDTidyElements.Click += new System.EventHandler(this.TidyElementPositions_Click); 
			// 
			// contextMenuSimultaneousSequenceConvergence
			// 
			this.contextMenuSimultaneousSequenceConvergence.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																														this.menuItemSSCInsertSCStepAbove,
																														this.menuItem61,
																														this.menuItemSSCTransition,
																														this.menuItemSSCTransitionStep,
																														this.menuItem8,
																														this.menuItemSSCEditConnections,
																														this.menuItem13,
																														this.menuItemSSCCut,
																														this.menuItemSSCCopy,
																														this.menuItemSSCPaste,
																														this.menuItemSSCDelete,
																														this.menuItem99,
																														this.menuItemSSCTidyElements}); 
			this.contextMenuSimultaneousSequenceConvergence.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuSimultaneousSequenceConvergence.RightToLeft"))); 
			this.contextMenuSimultaneousSequenceConvergence.Popup += new System.EventHandler(this.contextMenuSimultaneousSequenceConvergence_Popup); 
			// 
			// menuItemSSCInsertSCStepAbove
			// 
			this.menuItemSSCInsertSCStepAbove.Enabled = ((bool)(resources.GetObject("menuItemSSCInsertSCStepAbove.Enabled"))); 
			this.menuItemSSCInsertSCStepAbove.Index = 0; 
			this.menuItemSSCInsertSCStepAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCInsertSCStepAbove.Shortcut"))); 
			this.menuItemSSCInsertSCStepAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCInsertSCStepAbove.ShowShortcut"))); 
			this.menuItemSSCInsertSCStepAbove.Text = resources.GetString("menuItemSSCInsertSCStepAbove.Text"); 
			this.menuItemSSCInsertSCStepAbove.Visible = ((bool)(resources.GetObject("menuItemSSCInsertSCStepAbove.Visible"))); 
			this.menuItemSSCInsertSCStepAbove.Click += new System.EventHandler(this.OnInsertSSConvergentStepAbove); 
			// 
			// menuItem61
			// 
			this.menuItem61.Enabled = ((bool)(resources.GetObject("menuItem61.Enabled"))); 
			this.menuItem61.Index = 1; 
			this.menuItem61.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem61.Shortcut"))); 
			this.menuItem61.ShowShortcut = ((bool)(resources.GetObject("menuItem61.ShowShortcut"))); 
			this.menuItem61.Text = resources.GetString("menuItem61.Text"); 
			this.menuItem61.Visible = ((bool)(resources.GetObject("menuItem61.Visible"))); 
			// 
			// menuItemSSCTransition
			// 
			this.menuItemSSCTransition.Enabled = ((bool)(resources.GetObject("menuItemSSCTransition.Enabled"))); 
			this.menuItemSSCTransition.Index = 2; 
			this.menuItemSSCTransition.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCTransition.Shortcut"))); 
			this.menuItemSSCTransition.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCTransition.ShowShortcut"))); 
			this.menuItemSSCTransition.Text = resources.GetString("menuItemSSCTransition.Text"); 
			this.menuItemSSCTransition.Visible = ((bool)(resources.GetObject("menuItemSSCTransition.Visible"))); 
			this.menuItemSSCTransition.Click += new System.EventHandler(this.OnTransition); 
			// 
			// menuItemSSCTransitionStep
			// 
			this.menuItemSSCTransitionStep.Enabled = ((bool)(resources.GetObject("menuItemSSCTransitionStep.Enabled"))); 
			this.menuItemSSCTransitionStep.Index = 3; 
			this.menuItemSSCTransitionStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCTransitionStep.Shortcut"))); 
			this.menuItemSSCTransitionStep.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCTransitionStep.ShowShortcut"))); 
			this.menuItemSSCTransitionStep.Text = resources.GetString("menuItemSSCTransitionStep.Text"); 
			this.menuItemSSCTransitionStep.Visible = ((bool)(resources.GetObject("menuItemSSCTransitionStep.Visible"))); 
			this.menuItemSSCTransitionStep.Click += new System.EventHandler(this.TransitionStep_Click); 
			// 
			// menuItem8
			// 
			this.menuItem8.Enabled = ((bool)(resources.GetObject("menuItem8.Enabled"))); 
			this.menuItem8.Index = 4; 
			this.menuItem8.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem8.Shortcut"))); 
			this.menuItem8.ShowShortcut = ((bool)(resources.GetObject("menuItem8.ShowShortcut"))); 
			this.menuItem8.Text = resources.GetString("menuItem8.Text"); 
			this.menuItem8.Visible = ((bool)(resources.GetObject("menuItem8.Visible"))); 
			// 
			// menuItemSSCEditConnections
			// 
			this.menuItemSSCEditConnections.Enabled = ((bool)(resources.GetObject("menuItemSSCEditConnections.Enabled"))); 
			this.menuItemSSCEditConnections.Index = 5; 
			this.menuItemSSCEditConnections.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										this.menuItemSSCAddConnection,
																										this.menuItem39,
																										this.menuItemSSCConnectTo,
																										this.menuItemSSCConnectFrom,
																										this.menuItem54,
																										this.menuItemSSCDeleteConnectionsTo,
																										this.menuItemSSCDeleteConnectionFrom}); 
			this.menuItemSSCEditConnections.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCEditConnections.Shortcut"))); 
			this.menuItemSSCEditConnections.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCEditConnections.ShowShortcut"))); 
			this.menuItemSSCEditConnections.Text = resources.GetString("menuItemSSCEditConnections.Text"); 
			this.menuItemSSCEditConnections.Visible = ((bool)(resources.GetObject("menuItemSSCEditConnections.Visible"))); 
			// 
			// menuItemSSCAddConnection
			// 
			this.menuItemSSCAddConnection.Enabled = ((bool)(resources.GetObject("menuItemSSCAddConnection.Enabled"))); 
			this.menuItemSSCAddConnection.Index = 0; 
			this.menuItemSSCAddConnection.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCAddConnection.Shortcut"))); 
			this.menuItemSSCAddConnection.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCAddConnection.ShowShortcut"))); 
			this.menuItemSSCAddConnection.Text = resources.GetString("menuItemSSCAddConnection.Text"); 
			this.menuItemSSCAddConnection.Visible = ((bool)(resources.GetObject("menuItemSSCAddConnection.Visible"))); 
			this.menuItemSSCAddConnection.Click += new System.EventHandler(this.menuItemSSCAddConnection_Click); 
			// 
			// menuItem39
			// 
			this.menuItem39.Enabled = ((bool)(resources.GetObject("menuItem39.Enabled"))); 
			this.menuItem39.Index = 1; 
			this.menuItem39.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem39.Shortcut"))); 
			this.menuItem39.ShowShortcut = ((bool)(resources.GetObject("menuItem39.ShowShortcut"))); 
			this.menuItem39.Text = resources.GetString("menuItem39.Text"); 
			this.menuItem39.Visible = ((bool)(resources.GetObject("menuItem39.Visible"))); 
			// 
			// menuItemSSCConnectTo
			// 
			this.menuItemSSCConnectTo.Enabled = ((bool)(resources.GetObject("menuItemSSCConnectTo.Enabled"))); 
			this.menuItemSSCConnectTo.Index = 2; 
			this.menuItemSSCConnectTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCConnectTo.Shortcut"))); 
			this.menuItemSSCConnectTo.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCConnectTo.ShowShortcut"))); 
			this.menuItemSSCConnectTo.Text = resources.GetString("menuItemSSCConnectTo.Text"); 
			this.menuItemSSCConnectTo.Visible = ((bool)(resources.GetObject("menuItemSSCConnectTo.Visible"))); 
			this.menuItemSSCConnectTo.Click += new System.EventHandler(this.ConnectTo_Click); 
			// 
			// menuItemSSCConnectFrom
			// 
			this.menuItemSSCConnectFrom.Enabled = ((bool)(resources.GetObject("menuItemSSCConnectFrom.Enabled"))); 
			this.menuItemSSCConnectFrom.Index = 3; 
			this.menuItemSSCConnectFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCConnectFrom.Shortcut"))); 
			this.menuItemSSCConnectFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCConnectFrom.ShowShortcut"))); 
			this.menuItemSSCConnectFrom.Text = resources.GetString("menuItemSSCConnectFrom.Text"); 
			this.menuItemSSCConnectFrom.Visible = ((bool)(resources.GetObject("menuItemSSCConnectFrom.Visible"))); 
			this.menuItemSSCConnectFrom.Click += new System.EventHandler(this.ConnectFrom_Click); 
			// 
			// menuItem54
			// 
			this.menuItem54.Enabled = ((bool)(resources.GetObject("menuItem54.Enabled"))); 
			this.menuItem54.Index = 4; 
			this.menuItem54.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem54.Shortcut"))); 
			this.menuItem54.ShowShortcut = ((bool)(resources.GetObject("menuItem54.ShowShortcut"))); 
			this.menuItem54.Text = resources.GetString("menuItem54.Text"); 
			this.menuItem54.Visible = ((bool)(resources.GetObject("menuItem54.Visible"))); 
			// 
			// menuItemSSCDeleteConnectionsTo
			// 
			this.menuItemSSCDeleteConnectionsTo.Enabled = ((bool)(resources.GetObject("menuItemSSCDeleteConnectionsTo.Enabled"))); 
			this.menuItemSSCDeleteConnectionsTo.Index = 5; 
			this.menuItemSSCDeleteConnectionsTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCDeleteConnectionsTo.Shortcut"))); 
			this.menuItemSSCDeleteConnectionsTo.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCDeleteConnectionsTo.ShowShortcut"))); 
			this.menuItemSSCDeleteConnectionsTo.Text = resources.GetString("menuItemSSCDeleteConnectionsTo.Text"); 
			this.menuItemSSCDeleteConnectionsTo.Visible = ((bool)(resources.GetObject("menuItemSSCDeleteConnectionsTo.Visible"))); 
			this.menuItemSSCDeleteConnectionsTo.Click += new System.EventHandler(this.DeleteConnectionTo_Click); 
			// 
			// menuItemSSCDeleteConnectionFrom
			// 
			this.menuItemSSCDeleteConnectionFrom.Enabled = ((bool)(resources.GetObject("menuItemSSCDeleteConnectionFrom.Enabled"))); 
			this.menuItemSSCDeleteConnectionFrom.Index = 6; 
			this.menuItemSSCDeleteConnectionFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCDeleteConnectionFrom.Shortcut"))); 
			this.menuItemSSCDeleteConnectionFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCDeleteConnectionFrom.ShowShortcut"))); 
			this.menuItemSSCDeleteConnectionFrom.Text = resources.GetString("menuItemSSCDeleteConnectionFrom.Text"); 
			this.menuItemSSCDeleteConnectionFrom.Visible = ((bool)(resources.GetObject("menuItemSSCDeleteConnectionFrom.Visible"))); 
			this.menuItemSSCDeleteConnectionFrom.Click += new System.EventHandler(this.DeleteConnectionFrom_Click); 
			// 
			// menuItem13
			// 
			this.menuItem13.Enabled = ((bool)(resources.GetObject("menuItem13.Enabled"))); 
			this.menuItem13.Index = 6; 
			this.menuItem13.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem13.Shortcut"))); 
			this.menuItem13.ShowShortcut = ((bool)(resources.GetObject("menuItem13.ShowShortcut"))); 
			this.menuItem13.Text = resources.GetString("menuItem13.Text"); 
			this.menuItem13.Visible = ((bool)(resources.GetObject("menuItem13.Visible"))); 
			// 
			// menuItemSSCCut
			// 
			this.menuItemSSCCut.Enabled = ((bool)(resources.GetObject("menuItemSSCCut.Enabled"))); 
			this.menuItemSSCCut.Index = 7; 
			this.menuItemSSCCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCCut.Shortcut"))); 
			this.menuItemSSCCut.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCCut.ShowShortcut"))); 
			this.menuItemSSCCut.Text = resources.GetString("menuItemSSCCut.Text"); 
			this.menuItemSSCCut.Visible = ((bool)(resources.GetObject("menuItemSSCCut.Visible"))); 
			this.menuItemSSCCut.Click += new System.EventHandler(this.OnEditCut); 
			// 
			// menuItemSSCCopy
			// 
			this.menuItemSSCCopy.Enabled = ((bool)(resources.GetObject("menuItemSSCCopy.Enabled"))); 
			this.menuItemSSCCopy.Index = 8; 
			this.menuItemSSCCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCCopy.Shortcut"))); 
			this.menuItemSSCCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCCopy.ShowShortcut"))); 
			this.menuItemSSCCopy.Text = resources.GetString("menuItemSSCCopy.Text"); 
			this.menuItemSSCCopy.Visible = ((bool)(resources.GetObject("menuItemSSCCopy.Visible"))); 
			this.menuItemSSCCopy.Click += new System.EventHandler(this.OnEditCopy); 
			// 
			// menuItemSSCPaste
			// 
			this.menuItemSSCPaste.Enabled = ((bool)(resources.GetObject("menuItemSSCPaste.Enabled"))); 
			this.menuItemSSCPaste.Index = 9; 
			this.menuItemSSCPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCPaste.Shortcut"))); 
			this.menuItemSSCPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCPaste.ShowShortcut"))); 
			this.menuItemSSCPaste.Text = resources.GetString("menuItemSSCPaste.Text"); 
			this.menuItemSSCPaste.Visible = ((bool)(resources.GetObject("menuItemSSCPaste.Visible"))); 
			this.menuItemSSCPaste.Click += new System.EventHandler(this.OnEditPaste); 
			// 
			// menuItemSSCDelete
			// 
			this.menuItemSSCDelete.Enabled = ((bool)(resources.GetObject("menuItemSSCDelete.Enabled"))); 
			this.menuItemSSCDelete.Index = 10; 
			this.menuItemSSCDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCDelete.Shortcut"))); 
			this.menuItemSSCDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCDelete.ShowShortcut"))); 
			this.menuItemSSCDelete.Text = resources.GetString("menuItemSSCDelete.Text"); 
			this.menuItemSSCDelete.Visible = ((bool)(resources.GetObject("menuItemSSCDelete.Visible"))); 
			this.menuItemSSCDelete.Click += new System.EventHandler(this.OnEditDelete); 
			// 
			// menuItem99
			// 
			this.menuItem99.Enabled = ((bool)(resources.GetObject("menuItem99.Enabled"))); 
			this.menuItem99.Index = 11; 
			this.menuItem99.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem99.Shortcut"))); 
			this.menuItem99.ShowShortcut = ((bool)(resources.GetObject("menuItem99.ShowShortcut"))); 
			this.menuItem99.Text = resources.GetString("menuItem99.Text"); 
			this.menuItem99.Visible = ((bool)(resources.GetObject("menuItem99.Visible"))); 
			// 
			// menuItemSSCTidyElements
			// 
			this.menuItemSSCTidyElements.Enabled = ((bool)(resources.GetObject("menuItemSSCTidyElements.Enabled"))); 
			this.menuItemSSCTidyElements.Index = 12; 
			this.menuItemSSCTidyElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSCTidyElements.Shortcut"))); 
			this.menuItemSSCTidyElements.ShowShortcut = ((bool)(resources.GetObject("menuItemSSCTidyElements.ShowShortcut"))); 
			this.menuItemSSCTidyElements.Text = resources.GetString("menuItemSSCTidyElements.Text"); 
			this.menuItemSSCTidyElements.Visible = ((bool)(resources.GetObject("menuItemSSCTidyElements.Visible"))); 
			this.menuItemSSCTidyElements.Click += new System.EventHandler(this.TidyElementPositions_Click); 
			// 
			// textBox1
			// 
			this.textBox1.AccessibleDescription = resources.GetString("textBox1.AccessibleDescription"); 
			this.textBox1.AccessibleName = resources.GetString("textBox1.AccessibleName"); 
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox1.Anchor"))); 
			this.textBox1.AutoSize = ((bool)(resources.GetObject("textBox1.AutoSize"))); 
			this.textBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox1.BackgroundImage"))); 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None; 
			this.textBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox1.Dock"))); 
			this.textBox1.Enabled = ((bool)(resources.GetObject("textBox1.Enabled"))); 
			this.textBox1.Font = ((System.Drawing.Font)(resources.GetObject("textBox1.Font"))); 
			this.textBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox1.ImeMode"))); 
			this.textBox1.Location = ((System.Drawing.Point)(resources.GetObject("textBox1.Location"))); 
			this.textBox1.MaxLength = ((int)(resources.GetObject("textBox1.MaxLength"))); 
			this.textBox1.Multiline = ((bool)(resources.GetObject("textBox1.Multiline"))); 
			this.textBox1.Name = "textBox1"; 
			this.textBox1.PasswordChar = ((char)(resources.GetObject("textBox1.PasswordChar"))); 
			this.textBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox1.RightToLeft"))); 
			this.textBox1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox1.ScrollBars"))); 
			this.textBox1.Size = ((System.Drawing.Size)(resources.GetObject("textBox1.Size"))); 
			this.textBox1.TabIndex = ((int)(resources.GetObject("textBox1.TabIndex"))); 
			this.textBox1.Text = resources.GetString("textBox1.Text"); 
			this.textBox1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox1.TextAlign"))); 
			this.textBox1.Visible = ((bool)(resources.GetObject("textBox1.Visible"))); 
			this.textBox1.WordWrap = ((bool)(resources.GetObject("textBox1.WordWrap"))); 
			this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown); 
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress); 
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged); 
			this.textBox1.DoubleClick += new System.EventHandler(this.textBox1_DoubleClick); 
			// 
			// contextMenuAction
			// 
			this.contextMenuAction.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItemEditActionName,
																							  this.menuItemEditAQualifier,
																							  this.menuItemAQTime,
																							  this.menuItem15,
																							  this.menuItemOpenActionDef,
																							  this.menuItem22,
																							  this.menuItemActionAddActionBody,
																							  this.menuItem69,
																							  this.menuItemDisplayIndicatorOnDiagram,
																							  this.menuItemEditIndicatorVariable,
																							  this.menuItem38,
																							  this.menuItemActionCut,
																							  this.menuItemActionCopy,
																							  this.menuItemActionPaste,
																							  this.menuItemActionDelete,
																							  this.menuItemEditActionBody,
																							  this.menuItemDisplayABodyOnDiagram});
			this.contextMenuAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuAction.RightToLeft")));
			this.contextMenuAction.Popup += new System.EventHandler(this.OnContextMenuActionPopup);
			// 
			// menuItemEditActionName
			// 
			this.menuItemEditActionName.Enabled = ((bool)(resources.GetObject("menuItemEditActionName.Enabled"))); 
			this.menuItemEditActionName.Index = 0; 
			this.menuItemEditActionName.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemEditActionName.Shortcut"))); 
			this.menuItemEditActionName.ShowShortcut = ((bool)(resources.GetObject("menuItemEditActionName.ShowShortcut"))); 
			this.menuItemEditActionName.Text = resources.GetString("menuItemEditActionName.Text"); 
			this.menuItemEditActionName.Visible = ((bool)(resources.GetObject("menuItemEditActionName.Visible"))); 
			this.menuItemEditActionName.Click += new System.EventHandler(this.OnEditAction); 
			// 
			// menuItemEditAQualifier
			// 
			this.menuItemEditAQualifier.Enabled = ((bool)(resources.GetObject("menuItemEditAQualifier.Enabled"))); 
			this.menuItemEditAQualifier.Index = 1; 
			this.menuItemEditAQualifier.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemEditAQualifier.Shortcut"))); 
			this.menuItemEditAQualifier.ShowShortcut = ((bool)(resources.GetObject("menuItemEditAQualifier.ShowShortcut"))); 
			this.menuItemEditAQualifier.Text = resources.GetString("menuItemEditAQualifier.Text"); 
			this.menuItemEditAQualifier.Visible = ((bool)(resources.GetObject("menuItemEditAQualifier.Visible"))); 
			this.menuItemEditAQualifier.Click += new System.EventHandler(this.menuItemEditAQualifier_Click); 
			// 
			// menuItemAQTime
			// 
			this.menuItemAQTime.Enabled = ((bool)(resources.GetObject("menuItemAQTime.Enabled"))); 
			this.menuItemAQTime.Index = 2; 
			this.menuItemAQTime.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAQTime.Shortcut"))); 
			this.menuItemAQTime.ShowShortcut = ((bool)(resources.GetObject("menuItemAQTime.ShowShortcut"))); 
			this.menuItemAQTime.Text = resources.GetString("menuItemAQTime.Text"); 
			this.menuItemAQTime.Visible = ((bool)(resources.GetObject("menuItemAQTime.Visible"))); 
			this.menuItemAQTime.Click += new System.EventHandler(this.menuItemAQTime_Click); 
			// 
			// menuItem15
			// 
			this.menuItem15.Enabled = ((bool)(resources.GetObject("menuItem15.Enabled"))); 
			this.menuItem15.Index = 3; 
			this.menuItem15.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem15.Shortcut"))); 
			this.menuItem15.ShowShortcut = ((bool)(resources.GetObject("menuItem15.ShowShortcut"))); 
			this.menuItem15.Text = resources.GetString("menuItem15.Text"); 
			this.menuItem15.Visible = ((bool)(resources.GetObject("menuItem15.Visible"))); 
			// 
			// menuItemOpenActionDef
			// 
			this.menuItemOpenActionDef.Enabled = ((bool)(resources.GetObject("menuItemOpenActionDef.Enabled"))); 
			this.menuItemOpenActionDef.Index = 4; 
			this.menuItemOpenActionDef.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOpenActionDef.Shortcut"))); 
			this.menuItemOpenActionDef.ShowShortcut = ((bool)(resources.GetObject("menuItemOpenActionDef.ShowShortcut"))); 
			this.menuItemOpenActionDef.Text = resources.GetString("menuItemOpenActionDef.Text"); 
			this.menuItemOpenActionDef.Visible = ((bool)(resources.GetObject("menuItemOpenActionDef.Visible"))); 
			this.menuItemOpenActionDef.Click += new System.EventHandler(this.menuItemOpenActionDef_Click); 
			// 
			// menuItem22
			// 
			this.menuItem22.Enabled = ((bool)(resources.GetObject("menuItem22.Enabled"))); 
			this.menuItem22.Index = 5; 
			this.menuItem22.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem22.Shortcut"))); 
			this.menuItem22.ShowShortcut = ((bool)(resources.GetObject("menuItem22.ShowShortcut"))); 
			this.menuItem22.Text = resources.GetString("menuItem22.Text"); 
			this.menuItem22.Visible = ((bool)(resources.GetObject("menuItem22.Visible"))); 
			// 
			// menuItemActionAddActionBody
			// 
			this.menuItemActionAddActionBody.Enabled = ((bool)(resources.GetObject("menuItemActionAddActionBody.Enabled"))); 
			this.menuItemActionAddActionBody.Index = 6; 
			this.menuItemActionAddActionBody.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										 this.menuItemActionBoolean,
																										 this.menuItem16,
																										 this.menuItemActionLadder,
																										 this.menuItemActionST,
																										 this.menuItem65,
																										 this.menuItemAddAction}); 
			this.menuItemActionAddActionBody.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionAddActionBody.Shortcut"))); 
			this.menuItemActionAddActionBody.ShowShortcut = ((bool)(resources.GetObject("menuItemActionAddActionBody.ShowShortcut"))); 
			this.menuItemActionAddActionBody.Text = resources.GetString("menuItemActionAddActionBody.Text"); 
			this.menuItemActionAddActionBody.Visible = ((bool)(resources.GetObject("menuItemActionAddActionBody.Visible"))); 
			// 
			// menuItemActionBoolean
			// 
			this.menuItemActionBoolean.Enabled = ((bool)(resources.GetObject("menuItemActionBoolean.Enabled"))); 
			this.menuItemActionBoolean.Index = 0; 
			this.menuItemActionBoolean.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionBoolean.Shortcut"))); 
			this.menuItemActionBoolean.ShowShortcut = ((bool)(resources.GetObject("menuItemActionBoolean.ShowShortcut"))); 
			this.menuItemActionBoolean.Text = resources.GetString("menuItemActionBoolean.Text"); 
			this.menuItemActionBoolean.Visible = ((bool)(resources.GetObject("menuItemActionBoolean.Visible"))); 
			this.menuItemActionBoolean.Click += new System.EventHandler(this.menuItemActionBoolean_Click); 
			// 
			// menuItem16
			// 
			this.menuItem16.Enabled = ((bool)(resources.GetObject("menuItem16.Enabled"))); 
			this.menuItem16.Index = 1; 
			this.menuItem16.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem16.Shortcut"))); 
			this.menuItem16.ShowShortcut = ((bool)(resources.GetObject("menuItem16.ShowShortcut"))); 
			this.menuItem16.Text = resources.GetString("menuItem16.Text"); 
			this.menuItem16.Visible = ((bool)(resources.GetObject("menuItem16.Visible"))); 
			// 
			// menuItemActionLadder
			// 
			this.menuItemActionLadder.Enabled = ((bool)(resources.GetObject("menuItemActionLadder.Enabled"))); 
			this.menuItemActionLadder.Index = 2; 
			this.menuItemActionLadder.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionLadder.Shortcut"))); 
			this.menuItemActionLadder.ShowShortcut = ((bool)(resources.GetObject("menuItemActionLadder.ShowShortcut"))); 
			this.menuItemActionLadder.Text = resources.GetString("menuItemActionLadder.Text"); 
			this.menuItemActionLadder.Visible = ((bool)(resources.GetObject("menuItemActionLadder.Visible"))); 
			this.menuItemActionLadder.Click += new System.EventHandler(this.menuItemActionLadder_Click); 
			// 
			// menuItemActionST
			// 
			this.menuItemActionST.Enabled = ((bool)(resources.GetObject("menuItemActionST.Enabled"))); 
			this.menuItemActionST.Index = 3; 
			this.menuItemActionST.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionST.Shortcut"))); 
			this.menuItemActionST.ShowShortcut = ((bool)(resources.GetObject("menuItemActionST.ShowShortcut"))); 
			this.menuItemActionST.Text = resources.GetString("menuItemActionST.Text"); 
			this.menuItemActionST.Visible = ((bool)(resources.GetObject("menuItemActionST.Visible"))); 
			this.menuItemActionST.Click += new System.EventHandler(this.menuItemActionST_Click); 
			// 
			// menuItem65
			// 
			this.menuItem65.Enabled = ((bool)(resources.GetObject("menuItem65.Enabled"))); 
			this.menuItem65.Index = 4; 
			this.menuItem65.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem65.Shortcut"))); 
			this.menuItem65.ShowShortcut = ((bool)(resources.GetObject("menuItem65.ShowShortcut"))); 
			this.menuItem65.Text = resources.GetString("menuItem65.Text"); 
			this.menuItem65.Visible = ((bool)(resources.GetObject("menuItem65.Visible"))); 
			// 
			// menuItemAddAction
			// 
			this.menuItemAddAction.Enabled = ((bool)(resources.GetObject("menuItemAddAction.Enabled"))); 
			this.menuItemAddAction.Index = 5; 
			this.menuItemAddAction.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAddAction.Shortcut"))); 
			this.menuItemAddAction.ShowShortcut = ((bool)(resources.GetObject("menuItemAddAction.ShowShortcut"))); 
			this.menuItemAddAction.Text = resources.GetString("menuItemAddAction.Text"); 
			this.menuItemAddAction.Visible = ((bool)(resources.GetObject("menuItemAddAction.Visible"))); 
			this.menuItemAddAction.Click += new System.EventHandler(this.OnAddAction); 
			// 
			// menuItem69
			// 
			this.menuItem69.Enabled = ((bool)(resources.GetObject("menuItem69.Enabled"))); 
			this.menuItem69.Index = 7; 
			this.menuItem69.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem69.Shortcut"))); 
			this.menuItem69.ShowShortcut = ((bool)(resources.GetObject("menuItem69.ShowShortcut"))); 
			this.menuItem69.Text = resources.GetString("menuItem69.Text"); 
			this.menuItem69.Visible = ((bool)(resources.GetObject("menuItem69.Visible"))); 
			// 
			// menuItemDisplayIndicatorOnDiagram
			// 
			this.menuItemDisplayIndicatorOnDiagram.Enabled = ((bool)(resources.GetObject("menuItemDisplayIndicatorOnDiagram.Enabled"))); 
			this.menuItemDisplayIndicatorOnDiagram.Index = 8; 
			this.menuItemDisplayIndicatorOnDiagram.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDisplayIndicatorOnDiagram.Shortcut"))); 
			this.menuItemDisplayIndicatorOnDiagram.ShowShortcut = ((bool)(resources.GetObject("menuItemDisplayIndicatorOnDiagram.ShowShortcut"))); 
			this.menuItemDisplayIndicatorOnDiagram.Text = resources.GetString("menuItemDisplayIndicatorOnDiagram.Text"); 
			this.menuItemDisplayIndicatorOnDiagram.Visible = ((bool)(resources.GetObject("menuItemDisplayIndicatorOnDiagram.Visible"))); 
			this.menuItemDisplayIndicatorOnDiagram.Click += new System.EventHandler(this.menuItemDisplayIndicatorOnDiagram_Click); 
			// 
			// menuItemEditIndicatorVariable
			// 
			this.menuItemEditIndicatorVariable.Enabled = ((bool)(resources.GetObject("menuItemEditIndicatorVariable.Enabled"))); 
			this.menuItemEditIndicatorVariable.Index = 9; 
			this.menuItemEditIndicatorVariable.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemEditIndicatorVariable.Shortcut"))); 
			this.menuItemEditIndicatorVariable.ShowShortcut = ((bool)(resources.GetObject("menuItemEditIndicatorVariable.ShowShortcut"))); 
			this.menuItemEditIndicatorVariable.Text = resources.GetString("menuItemEditIndicatorVariable.Text"); 
			this.menuItemEditIndicatorVariable.Visible = ((bool)(resources.GetObject("menuItemEditIndicatorVariable.Visible"))); 
			this.menuItemEditIndicatorVariable.Click += new System.EventHandler(this.OnEditActionIndicator); 
			// 
			// menuItem38
			// 
			this.menuItem38.Enabled = ((bool)(resources.GetObject("menuItem38.Enabled"))); 
			this.menuItem38.Index = 10; 
			this.menuItem38.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem38.Shortcut"))); 
			this.menuItem38.ShowShortcut = ((bool)(resources.GetObject("menuItem38.ShowShortcut"))); 
			this.menuItem38.Text = resources.GetString("menuItem38.Text"); 
			this.menuItem38.Visible = ((bool)(resources.GetObject("menuItem38.Visible"))); 
			// 
			// menuItemActionCut
			// 
			this.menuItemActionCut.Enabled = ((bool)(resources.GetObject("menuItemActionCut.Enabled"))); 
			this.menuItemActionCut.Index = 11; 
			this.menuItemActionCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionCut.Shortcut"))); 
			this.menuItemActionCut.ShowShortcut = ((bool)(resources.GetObject("menuItemActionCut.ShowShortcut"))); 
			this.menuItemActionCut.Text = resources.GetString("menuItemActionCut.Text"); 
			this.menuItemActionCut.Visible = ((bool)(resources.GetObject("menuItemActionCut.Visible"))); 
			this.menuItemActionCut.Click += new System.EventHandler(this.OnEditCut); 
			// 
			// menuItemActionCopy
			// 
			this.menuItemActionCopy.Enabled = ((bool)(resources.GetObject("menuItemActionCopy.Enabled"))); 
			this.menuItemActionCopy.Index = 12; 
			this.menuItemActionCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionCopy.Shortcut"))); 
			this.menuItemActionCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemActionCopy.ShowShortcut"))); 
		}

	}
}
