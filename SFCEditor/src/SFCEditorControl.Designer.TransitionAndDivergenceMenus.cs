/*
 * Configures step, transition and divergence context menu items from resources and attaches their
 * click and popup handlers.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace SFCEditor
{
	/// <summary>UserControl for SFC editing</summary>
	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{
        /// <summary>
        /// Each Index value sets the item's position within its parent menu.
        /// </summary>
        private void InitializeComponentPart2() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SFCEditorControl));
            this.menuItemStepReturnStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepReturnStep.Shortcut")));
            this.menuItemStepReturnStep.ShowShortcut = ((bool)(resources.GetObject("menuItemStepReturnStep.ShowShortcut")));
            this.menuItemStepReturnStep.Text = resources.GetString("menuItemStepReturnStep.Text");
            this.menuItemStepReturnStep.Visible = ((bool)(resources.GetObject("menuItemStepReturnStep.Visible")));
            this.menuItemStepReturnStep.Click += new System.EventHandler(this.OnReturnStep);
            this.menuItem57.Enabled = ((bool)(resources.GetObject("menuItem57.Enabled")));
            this.menuItem57.Index = 2;
            this.menuItem57.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStepDisplayMS,
            this.menuItemStepDisplaySec});
            this.menuItem57.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem57.Shortcut")));
            this.menuItem57.ShowShortcut = ((bool)(resources.GetObject("menuItem57.ShowShortcut")));
            this.menuItem57.Text = resources.GetString("menuItem57.Text");
            this.menuItem57.Visible = ((bool)(resources.GetObject("menuItem57.Visible")));
            this.menuItemStepDisplayMS.Enabled = ((bool)(resources.GetObject("menuItemStepDisplayMS.Enabled")));
            this.menuItemStepDisplayMS.Index = 0;
            this.menuItemStepDisplayMS.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepDisplayMS.Shortcut")));
            this.menuItemStepDisplayMS.ShowShortcut = ((bool)(resources.GetObject("menuItemStepDisplayMS.ShowShortcut")));
            this.menuItemStepDisplayMS.Text = resources.GetString("menuItemStepDisplayMS.Text");
            this.menuItemStepDisplayMS.Visible = ((bool)(resources.GetObject("menuItemStepDisplayMS.Visible")));
            this.menuItemStepDisplayMS.Click += new System.EventHandler(this.menuDisplayMS_Click);
            this.menuItemStepDisplaySec.Enabled = ((bool)(resources.GetObject("menuItemStepDisplaySec.Enabled")));
            this.menuItemStepDisplaySec.Index = 1;
            this.menuItemStepDisplaySec.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepDisplaySec.Shortcut")));
            this.menuItemStepDisplaySec.ShowShortcut = ((bool)(resources.GetObject("menuItemStepDisplaySec.ShowShortcut")));
            this.menuItemStepDisplaySec.Text = resources.GetString("menuItemStepDisplaySec.Text");
            this.menuItemStepDisplaySec.Visible = ((bool)(resources.GetObject("menuItemStepDisplaySec.Visible")));
            this.menuItemStepDisplaySec.Click += new System.EventHandler(this.menuItemStepDisplaySec_Click);
            this.menuItem49.Enabled = ((bool)(resources.GetObject("menuItem49.Enabled")));
            this.menuItem49.Index = 3;
            this.menuItem49.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem49.Shortcut")));
            this.menuItem49.ShowShortcut = ((bool)(resources.GetObject("menuItem49.ShowShortcut")));
            this.menuItem49.Text = resources.GetString("menuItem49.Text");
            this.menuItem49.Visible = ((bool)(resources.GetObject("menuItem49.Visible")));
            this.menuItemStepAddActionBody.Enabled = ((bool)(resources.GetObject("menuItemStepAddActionBody.Enabled")));
            this.menuItemStepAddActionBody.Index = 4;
            this.menuItemStepAddActionBody.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStepActionBoolean,
            this.menuItem12,
            this.menuItemStepLadder,
            this.menuItemStepST,
            this.menuItem59,
            this.menuItemStepAddAction});
            this.menuItemStepAddActionBody.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepAddActionBody.Shortcut")));
            this.menuItemStepAddActionBody.ShowShortcut = ((bool)(resources.GetObject("menuItemStepAddActionBody.ShowShortcut")));
            this.menuItemStepAddActionBody.Text = resources.GetString("menuItemStepAddActionBody.Text");
            this.menuItemStepAddActionBody.Visible = ((bool)(resources.GetObject("menuItemStepAddActionBody.Visible")));
            this.menuItemStepActionBoolean.Enabled = ((bool)(resources.GetObject("menuItemStepActionBoolean.Enabled")));
            this.menuItemStepActionBoolean.Index = 0;
            this.menuItemStepActionBoolean.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepActionBoolean.Shortcut")));
            this.menuItemStepActionBoolean.ShowShortcut = ((bool)(resources.GetObject("menuItemStepActionBoolean.ShowShortcut")));
            this.menuItemStepActionBoolean.Text = resources.GetString("menuItemStepActionBoolean.Text");
            this.menuItemStepActionBoolean.Visible = ((bool)(resources.GetObject("menuItemStepActionBoolean.Visible")));
            this.menuItemStepActionBoolean.Click += new System.EventHandler(this.menuItemActionBoolean_Click);
            this.menuItem12.Enabled = ((bool)(resources.GetObject("menuItem12.Enabled")));
            this.menuItem12.Index = 1;
            this.menuItem12.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem12.Shortcut")));
            this.menuItem12.ShowShortcut = ((bool)(resources.GetObject("menuItem12.ShowShortcut")));
            this.menuItem12.Text = resources.GetString("menuItem12.Text");
            this.menuItem12.Visible = ((bool)(resources.GetObject("menuItem12.Visible")));
            this.menuItemStepLadder.Enabled = ((bool)(resources.GetObject("menuItemStepLadder.Enabled")));
            this.menuItemStepLadder.Index = 2;
            this.menuItemStepLadder.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepLadder.Shortcut")));
            this.menuItemStepLadder.ShowShortcut = ((bool)(resources.GetObject("menuItemStepLadder.ShowShortcut")));
            this.menuItemStepLadder.Text = resources.GetString("menuItemStepLadder.Text");
            this.menuItemStepLadder.Visible = ((bool)(resources.GetObject("menuItemStepLadder.Visible")));
            this.menuItemStepLadder.Click += new System.EventHandler(this.menuItemStepLadder_Click);
            this.menuItemStepST.Enabled = ((bool)(resources.GetObject("menuItemStepST.Enabled")));
            this.menuItemStepST.Index = 3;
            this.menuItemStepST.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepST.Shortcut")));
            this.menuItemStepST.ShowShortcut = ((bool)(resources.GetObject("menuItemStepST.ShowShortcut")));
            this.menuItemStepST.Text = resources.GetString("menuItemStepST.Text");
            this.menuItemStepST.Visible = ((bool)(resources.GetObject("menuItemStepST.Visible")));
            this.menuItemStepST.Click += new System.EventHandler(this.menuItemStepST_Click);
            this.menuItem59.Enabled = ((bool)(resources.GetObject("menuItem59.Enabled")));
            this.menuItem59.Index = 4;
            this.menuItem59.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem59.Shortcut")));
            this.menuItem59.ShowShortcut = ((bool)(resources.GetObject("menuItem59.ShowShortcut")));
            this.menuItem59.Text = resources.GetString("menuItem59.Text");
            this.menuItem59.Visible = ((bool)(resources.GetObject("menuItem59.Visible")));
            this.menuItemStepAddAction.Enabled = ((bool)(resources.GetObject("menuItemStepAddAction.Enabled")));
            this.menuItemStepAddAction.Index = 5;
            this.menuItemStepAddAction.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepAddAction.Shortcut")));
            this.menuItemStepAddAction.ShowShortcut = ((bool)(resources.GetObject("menuItemStepAddAction.ShowShortcut")));
            this.menuItemStepAddAction.Text = resources.GetString("menuItemStepAddAction.Text");
            this.menuItemStepAddAction.Visible = ((bool)(resources.GetObject("menuItemStepAddAction.Visible")));
            this.menuItemStepAddAction.Click += new System.EventHandler(this.OnStepAddAction);
            this.menuItemStepShowActions.Enabled = ((bool)(resources.GetObject("menuItemStepShowActions.Enabled")));
            this.menuItemStepShowActions.Index = 5;
            this.menuItemStepShowActions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepShowActions.Shortcut")));
            this.menuItemStepShowActions.ShowShortcut = ((bool)(resources.GetObject("menuItemStepShowActions.ShowShortcut")));
            this.menuItemStepShowActions.Text = resources.GetString("menuItemStepShowActions.Text");
            this.menuItemStepShowActions.Visible = ((bool)(resources.GetObject("menuItemStepShowActions.Visible")));
            this.menuItemStepShowActions.Click += new System.EventHandler(this.OnShowActions);
            this.menuItem6.Enabled = ((bool)(resources.GetObject("menuItem6.Enabled")));
            this.menuItem6.Index = 6;
            this.menuItem6.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem6.Shortcut")));
            this.menuItem6.ShowShortcut = ((bool)(resources.GetObject("menuItem6.ShowShortcut")));
            this.menuItem6.Text = resources.GetString("menuItem6.Text");
            this.menuItem6.Visible = ((bool)(resources.GetObject("menuItem6.Visible")));
            this.menuItemStepTransitionStep.Enabled = ((bool)(resources.GetObject("menuItemStepTransitionStep.Enabled")));
            this.menuItemStepTransitionStep.Index = 7;
            this.menuItemStepTransitionStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepTransitionStep.Shortcut")));
            this.menuItemStepTransitionStep.ShowShortcut = ((bool)(resources.GetObject("menuItemStepTransitionStep.ShowShortcut")));
            this.menuItemStepTransitionStep.Text = resources.GetString("menuItemStepTransitionStep.Text");
            this.menuItemStepTransitionStep.Visible = ((bool)(resources.GetObject("menuItemStepTransitionStep.Visible")));
            this.menuItemStepTransitionStep.Click += new System.EventHandler(this.TransitionStep_Click);
            this.menuItemStepTransition.Enabled = ((bool)(resources.GetObject("menuItemStepTransition.Enabled")));
            this.menuItemStepTransition.Index = 8;
            this.menuItemStepTransition.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepTransition.Shortcut")));
            this.menuItemStepTransition.ShowShortcut = ((bool)(resources.GetObject("menuItemStepTransition.ShowShortcut")));
            this.menuItemStepTransition.Text = resources.GetString("menuItemStepTransition.Text");
            this.menuItemStepTransition.Visible = ((bool)(resources.GetObject("menuItemStepTransition.Visible")));
            this.menuItemStepTransition.Click += new System.EventHandler(this.OnTransition);
            this.menuItemStepInsertSTAbove.Enabled = ((bool)(resources.GetObject("menuItemStepInsertSTAbove.Enabled")));
            this.menuItemStepInsertSTAbove.Index = 9;
            this.menuItemStepInsertSTAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepInsertSTAbove.Shortcut")));
            this.menuItemStepInsertSTAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemStepInsertSTAbove.ShowShortcut")));
            this.menuItemStepInsertSTAbove.Text = resources.GetString("menuItemStepInsertSTAbove.Text");
            this.menuItemStepInsertSTAbove.Visible = ((bool)(resources.GetObject("menuItemStepInsertSTAbove.Visible")));
            this.menuItemStepInsertSTAbove.Click += new System.EventHandler(this.OnInsertStepTransitionAbove);
            this.menuItemStepInsertTAbove.Enabled = ((bool)(resources.GetObject("menuItemStepInsertTAbove.Enabled")));
            this.menuItemStepInsertTAbove.Index = 10;
            this.menuItemStepInsertTAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepInsertTAbove.Shortcut")));
            this.menuItemStepInsertTAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemStepInsertTAbove.ShowShortcut")));
            this.menuItemStepInsertTAbove.Text = resources.GetString("menuItemStepInsertTAbove.Text");
            this.menuItemStepInsertTAbove.Visible = ((bool)(resources.GetObject("menuItemStepInsertTAbove.Visible")));
            this.menuItemStepInsertTAbove.Click += new System.EventHandler(this.OnInsertTransitionAbove);
            this.menuItem45.Enabled = ((bool)(resources.GetObject("menuItem45.Enabled")));
            this.menuItem45.Index = 11;
            this.menuItem45.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem45.Shortcut")));
            this.menuItem45.ShowShortcut = ((bool)(resources.GetObject("menuItem45.ShowShortcut")));
            this.menuItem45.Text = resources.GetString("menuItem45.Text");
            this.menuItem45.Visible = ((bool)(resources.GetObject("menuItem45.Visible")));
            this.menuItemStepDivergence.Enabled = ((bool)(resources.GetObject("menuItemStepDivergence.Enabled")));
            this.menuItemStepDivergence.Index = 12;
            this.menuItemStepDivergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepDivergence.Shortcut")));
            this.menuItemStepDivergence.ShowShortcut = ((bool)(resources.GetObject("menuItemStepDivergence.ShowShortcut")));
            this.menuItemStepDivergence.Text = resources.GetString("menuItemStepDivergence.Text");
            this.menuItemStepDivergence.Visible = ((bool)(resources.GetObject("menuItemStepDivergence.Visible")));
            this.menuItemStepDivergence.Click += new System.EventHandler(this.OnDivergence);
            this.menuItemStepSSConvergence.Enabled = ((bool)(resources.GetObject("menuItemStepSSConvergence.Enabled")));
            this.menuItemStepSSConvergence.Index = 13;
            this.menuItemStepSSConvergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepSSConvergence.Shortcut")));
            this.menuItemStepSSConvergence.ShowShortcut = ((bool)(resources.GetObject("menuItemStepSSConvergence.ShowShortcut")));
            this.menuItemStepSSConvergence.Text = resources.GetString("menuItemStepSSConvergence.Text");
            this.menuItemStepSSConvergence.Visible = ((bool)(resources.GetObject("menuItemStepSSConvergence.Visible")));
            this.menuItemStepSSConvergence.Click += new System.EventHandler(this.OnSSConvergence);
            this.menuItem106.Enabled = ((bool)(resources.GetObject("menuItem106.Enabled")));
            this.menuItem106.Index = 14;
            this.menuItem106.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem106.Shortcut")));
            this.menuItem106.ShowShortcut = ((bool)(resources.GetObject("menuItem106.ShowShortcut")));
            this.menuItem106.Text = resources.GetString("menuItem106.Text");
            this.menuItem106.Visible = ((bool)(resources.GetObject("menuItem106.Visible")));
            this.menuItem46.Enabled = ((bool)(resources.GetObject("menuItem46.Enabled")));
            this.menuItem46.Index = 15;
            this.menuItem46.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStepAddConnection,
            this.menuItem30,
            this.menuItemStepJumpTo,
            this.menuItemStepConnectTo,
            this.menuItemStepDeleteConnectionTo,
            this.menuItemStepDrawJumpTo,
            this.menuItem32,
            this.menuItemStepConnectFrom,
            this.menuItemStepDeleteConnectionFrom});
            this.menuItem46.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem46.Shortcut")));
            this.menuItem46.ShowShortcut = ((bool)(resources.GetObject("menuItem46.ShowShortcut")));
            this.menuItem46.Text = resources.GetString("menuItem46.Text");
            this.menuItem46.Visible = ((bool)(resources.GetObject("menuItem46.Visible")));
            this.menuItemStepAddConnection.Enabled = ((bool)(resources.GetObject("menuItemStepAddConnection.Enabled")));
            this.menuItemStepAddConnection.Index = 0;
            this.menuItemStepAddConnection.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepAddConnection.Shortcut")));
            this.menuItemStepAddConnection.ShowShortcut = ((bool)(resources.GetObject("menuItemStepAddConnection.ShowShortcut")));
            this.menuItemStepAddConnection.Text = resources.GetString("menuItemStepAddConnection.Text");
            this.menuItemStepAddConnection.Visible = ((bool)(resources.GetObject("menuItemStepAddConnection.Visible")));
            this.menuItemStepAddConnection.Click += new System.EventHandler(this.menuItemStepAddConnection_Click);
            this.menuItem30.Enabled = ((bool)(resources.GetObject("menuItem30.Enabled")));
            this.menuItem30.Index = 1;
            this.menuItem30.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem30.Shortcut")));
            this.menuItem30.ShowShortcut = ((bool)(resources.GetObject("menuItem30.ShowShortcut")));
            this.menuItem30.Text = resources.GetString("menuItem30.Text");
            this.menuItem30.Visible = ((bool)(resources.GetObject("menuItem30.Visible")));
            this.menuItemStepJumpTo.Enabled = ((bool)(resources.GetObject("menuItemStepJumpTo.Enabled")));
            this.menuItemStepJumpTo.Index = 2;
            this.menuItemStepJumpTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepJumpTo.Shortcut")));
            this.menuItemStepJumpTo.ShowShortcut = ((bool)(resources.GetObject("menuItemStepJumpTo.ShowShortcut")));
            this.menuItemStepJumpTo.Text = resources.GetString("menuItemStepJumpTo.Text");
            this.menuItemStepJumpTo.Visible = ((bool)(resources.GetObject("menuItemStepJumpTo.Visible")));
            this.menuItemStepJumpTo.Click += new System.EventHandler(this.menuItemStepJumpTo_Click);
            this.menuItemStepConnectTo.Enabled = ((bool)(resources.GetObject("menuItemStepConnectTo.Enabled")));
            this.menuItemStepConnectTo.Index = 3;
            this.menuItemStepConnectTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepConnectTo.Shortcut")));
            this.menuItemStepConnectTo.ShowShortcut = ((bool)(resources.GetObject("menuItemStepConnectTo.ShowShortcut")));
            this.menuItemStepConnectTo.Text = resources.GetString("menuItemStepConnectTo.Text");
            this.menuItemStepConnectTo.Visible = ((bool)(resources.GetObject("menuItemStepConnectTo.Visible")));
            this.menuItemStepConnectTo.Click += new System.EventHandler(this.ConnectTo_Click);
            this.menuItemStepDeleteConnectionTo.Enabled = ((bool)(resources.GetObject("menuItemStepDeleteConnectionTo.Enabled")));
            this.menuItemStepDeleteConnectionTo.Index = 4;
            this.menuItemStepDeleteConnectionTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepDeleteConnectionTo.Shortcut")));
            this.menuItemStepDeleteConnectionTo.ShowShortcut = ((bool)(resources.GetObject("menuItemStepDeleteConnectionTo.ShowShortcut")));
            this.menuItemStepDeleteConnectionTo.Text = resources.GetString("menuItemStepDeleteConnectionTo.Text");
            this.menuItemStepDeleteConnectionTo.Visible = ((bool)(resources.GetObject("menuItemStepDeleteConnectionTo.Visible")));
            this.menuItemStepDeleteConnectionTo.Click += new System.EventHandler(this.DeleteConnectionTo_Click);
            this.menuItemStepDrawJumpTo.Enabled = ((bool)(resources.GetObject("menuItemStepDrawJumpTo.Enabled")));
            this.menuItemStepDrawJumpTo.Index = 5;
            this.menuItemStepDrawJumpTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepDrawJumpTo.Shortcut")));
            this.menuItemStepDrawJumpTo.ShowShortcut = ((bool)(resources.GetObject("menuItemStepDrawJumpTo.ShowShortcut")));
            this.menuItemStepDrawJumpTo.Text = resources.GetString("menuItemStepDrawJumpTo.Text");
            this.menuItemStepDrawJumpTo.Visible = ((bool)(resources.GetObject("menuItemStepDrawJumpTo.Visible")));
            this.menuItemStepDrawJumpTo.Click += new System.EventHandler(this.menuItemStepDrawJumpTo_Click);
            this.menuItem32.Enabled = ((bool)(resources.GetObject("menuItem32.Enabled")));
            this.menuItem32.Index = 6;
            this.menuItem32.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem32.Shortcut")));
            this.menuItem32.ShowShortcut = ((bool)(resources.GetObject("menuItem32.ShowShortcut")));
            this.menuItem32.Text = resources.GetString("menuItem32.Text");
            this.menuItem32.Visible = ((bool)(resources.GetObject("menuItem32.Visible")));
            this.menuItemStepConnectFrom.Enabled = ((bool)(resources.GetObject("menuItemStepConnectFrom.Enabled")));
            this.menuItemStepConnectFrom.Index = 7;
            this.menuItemStepConnectFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepConnectFrom.Shortcut")));
            this.menuItemStepConnectFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemStepConnectFrom.ShowShortcut")));
            this.menuItemStepConnectFrom.Text = resources.GetString("menuItemStepConnectFrom.Text");
            this.menuItemStepConnectFrom.Visible = ((bool)(resources.GetObject("menuItemStepConnectFrom.Visible")));
            this.menuItemStepConnectFrom.Click += new System.EventHandler(this.ConnectFrom_Click);
            this.menuItemStepDeleteConnectionFrom.Enabled = ((bool)(resources.GetObject("menuItemStepDeleteConnectionFrom.Enabled")));
            this.menuItemStepDeleteConnectionFrom.Index = 8;
            this.menuItemStepDeleteConnectionFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepDeleteConnectionFrom.Shortcut")));
            this.menuItemStepDeleteConnectionFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemStepDeleteConnectionFrom.ShowShortcut")));
            this.menuItemStepDeleteConnectionFrom.Text = resources.GetString("menuItemStepDeleteConnectionFrom.Text");
            this.menuItemStepDeleteConnectionFrom.Visible = ((bool)(resources.GetObject("menuItemStepDeleteConnectionFrom.Visible")));
            this.menuItemStepDeleteConnectionFrom.Click += new System.EventHandler(this.DeleteConnectionFrom_Click);
            this.menuItem128.Enabled = ((bool)(resources.GetObject("menuItem128.Enabled")));
            this.menuItem128.Index = 16;
            this.menuItem128.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem128.Shortcut")));
            this.menuItem128.ShowShortcut = ((bool)(resources.GetObject("menuItem128.ShowShortcut")));
            this.menuItem128.Text = resources.GetString("menuItem128.Text");
            this.menuItem128.Visible = ((bool)(resources.GetObject("menuItem128.Visible")));
            this.menuItemStepOpenSubchartDef.Enabled = ((bool)(resources.GetObject("menuItemStepOpenSubchartDef.Enabled")));
            this.menuItemStepOpenSubchartDef.Index = 17;
            this.menuItemStepOpenSubchartDef.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepOpenSubchartDef.Shortcut")));
            this.menuItemStepOpenSubchartDef.ShowShortcut = ((bool)(resources.GetObject("menuItemStepOpenSubchartDef.ShowShortcut")));
            this.menuItemStepOpenSubchartDef.Text = resources.GetString("menuItemStepOpenSubchartDef.Text");
            this.menuItemStepOpenSubchartDef.Visible = ((bool)(resources.GetObject("menuItemStepOpenSubchartDef.Visible")));
            this.menuItemStepOpenSubchartDef.Click += new System.EventHandler(this.menuItemStepOpenSubchartDef_Click);
            this.menuItem67.Enabled = ((bool)(resources.GetObject("menuItem67.Enabled")));
            this.menuItem67.Index = 18;
            this.menuItem67.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem67.Shortcut")));
            this.menuItem67.ShowShortcut = ((bool)(resources.GetObject("menuItem67.ShowShortcut")));
            this.menuItem67.Text = resources.GetString("menuItem67.Text");
            this.menuItem67.Visible = ((bool)(resources.GetObject("menuItem67.Visible")));
            this.menuItemStepCut.Enabled = ((bool)(resources.GetObject("menuItemStepCut.Enabled")));
            this.menuItemStepCut.Index = 19;
            this.menuItemStepCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepCut.Shortcut")));
            this.menuItemStepCut.ShowShortcut = ((bool)(resources.GetObject("menuItemStepCut.ShowShortcut")));
            this.menuItemStepCut.Text = resources.GetString("menuItemStepCut.Text");
            this.menuItemStepCut.Visible = ((bool)(resources.GetObject("menuItemStepCut.Visible")));
            this.menuItemStepCut.Click += new System.EventHandler(this.OnEditCut);
            this.menuItemStepCopy.Enabled = ((bool)(resources.GetObject("menuItemStepCopy.Enabled")));
            this.menuItemStepCopy.Index = 20;
            this.menuItemStepCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepCopy.Shortcut")));
            this.menuItemStepCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemStepCopy.ShowShortcut")));
            this.menuItemStepCopy.Text = resources.GetString("menuItemStepCopy.Text");
            this.menuItemStepCopy.Visible = ((bool)(resources.GetObject("menuItemStepCopy.Visible")));
            this.menuItemStepCopy.Click += new System.EventHandler(this.OnEditCopy);
            this.menuItemStepPaste.Enabled = ((bool)(resources.GetObject("menuItemStepPaste.Enabled")));
            this.menuItemStepPaste.Index = 21;
            this.menuItemStepPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepPaste.Shortcut")));
            this.menuItemStepPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemStepPaste.ShowShortcut")));
            this.menuItemStepPaste.Text = resources.GetString("menuItemStepPaste.Text");
            this.menuItemStepPaste.Visible = ((bool)(resources.GetObject("menuItemStepPaste.Visible")));
            this.menuItemStepPaste.Click += new System.EventHandler(this.OnEditPaste);
            this.menuItemStepDelete.Enabled = ((bool)(resources.GetObject("menuItemStepDelete.Enabled")));
            this.menuItemStepDelete.Index = 22;
            this.menuItemStepDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepDelete.Shortcut")));
            this.menuItemStepDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemStepDelete.ShowShortcut")));
            this.menuItemStepDelete.Text = resources.GetString("menuItemStepDelete.Text");
            this.menuItemStepDelete.Visible = ((bool)(resources.GetObject("menuItemStepDelete.Visible")));
            this.menuItemStepDelete.Click += new System.EventHandler(this.OnEditDelete);
            this.menuItem37.Enabled = ((bool)(resources.GetObject("menuItem37.Enabled")));
            this.menuItem37.Index = 23;
            this.menuItem37.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem37.Shortcut")));
            this.menuItem37.ShowShortcut = ((bool)(resources.GetObject("menuItem37.ShowShortcut")));
            this.menuItem37.Text = resources.GetString("menuItem37.Text");
            this.menuItem37.Visible = ((bool)(resources.GetObject("menuItem37.Visible")));
            this.menuItemStepTidyElements.Enabled = ((bool)(resources.GetObject("menuItemStepTidyElements.Enabled")));
            this.menuItemStepTidyElements.Index = 24;
            this.menuItemStepTidyElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepTidyElements.Shortcut")));
            this.menuItemStepTidyElements.ShowShortcut = ((bool)(resources.GetObject("menuItemStepTidyElements.ShowShortcut")));
            this.menuItemStepTidyElements.Text = resources.GetString("menuItemStepTidyElements.Text");
            this.menuItemStepTidyElements.Visible = ((bool)(resources.GetObject("menuItemStepTidyElements.Visible")));
            this.menuItemStepTidyElements.Click += new System.EventHandler(this.TidyElementPositions_Click);
            this.menuItemStepActionEditor.Enabled = ((bool)(resources.GetObject("menuItemStepActionEditor.Enabled")));
            this.menuItemStepActionEditor.Index = 25;
            this.menuItemStepActionEditor.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepActionEditor.Shortcut")));
            this.menuItemStepActionEditor.ShowShortcut = ((bool)(resources.GetObject("menuItemStepActionEditor.ShowShortcut")));
            this.menuItemStepActionEditor.Text = resources.GetString("menuItemStepActionEditor.Text");
            this.menuItemStepActionEditor.Visible = ((bool)(resources.GetObject("menuItemStepActionEditor.Visible")));
            this.menuItemStepActionEditor.Click += new System.EventHandler(this.menuItemOpenActionDef_Click);
            this.contextMenuTransition.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemTransEdit,
            this.menuItem63,
            this.menuItemTransStepTransition,
            this.menuItemTransStep,
            this.menuItemTransInsertTSAbove,
            this.menuItemTransInsertSAbove,
            this.menuItem10,
            this.menuItemTransConvergence,
            this.menuItemTransSSDivergence,
            this.menuItem1,
            this.menuItem47,
            this.menuItem68,
            this.menuItemTransSubchartStep,
            this.menuItemTransReturnStep,
            this.menuItem50,
            this.menuItemTransOpenTransDef,
            this.menuItem21,
            this.menuItemTransCut,
            this.menuItemTransCopy,
            this.menuItemTransPaste,
            this.menuItemTransDelete,
            this.menuItem27,
            this.menuItemTransTidyElements,
            this.menuItemTransDisplayName});
            this.contextMenuTransition.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuTransition.RightToLeft")));
            this.contextMenuTransition.Popup += new System.EventHandler(this.OnContextMenuTransitionPopup);
            this.menuItemTransEdit.Enabled = ((bool)(resources.GetObject("menuItemTransEdit.Enabled")));
            this.menuItemTransEdit.Index = 0;
            this.menuItemTransEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransEdit.Shortcut")));
            this.menuItemTransEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemTransEdit.ShowShortcut")));
            this.menuItemTransEdit.Text = resources.GetString("menuItemTransEdit.Text");
            this.menuItemTransEdit.Visible = ((bool)(resources.GetObject("menuItemTransEdit.Visible")));
            this.menuItemTransEdit.Click += new System.EventHandler(this.OnEditTransitionExpression);
            this.menuItem63.Enabled = ((bool)(resources.GetObject("menuItem63.Enabled")));
            this.menuItem63.Index = 1;
            this.menuItem63.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem63.Shortcut")));
            this.menuItem63.ShowShortcut = ((bool)(resources.GetObject("menuItem63.ShowShortcut")));
            this.menuItem63.Text = resources.GetString("menuItem63.Text");
            this.menuItem63.Visible = ((bool)(resources.GetObject("menuItem63.Visible")));
            this.menuItemTransStepTransition.Enabled = ((bool)(resources.GetObject("menuItemTransStepTransition.Enabled")));
            this.menuItemTransStepTransition.Index = 2;
            this.menuItemTransStepTransition.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransStepTransition.Shortcut")));
            this.menuItemTransStepTransition.ShowShortcut = ((bool)(resources.GetObject("menuItemTransStepTransition.ShowShortcut")));
            this.menuItemTransStepTransition.Text = resources.GetString("menuItemTransStepTransition.Text");
            this.menuItemTransStepTransition.Visible = ((bool)(resources.GetObject("menuItemTransStepTransition.Visible")));
            this.menuItemTransStepTransition.Click += new System.EventHandler(this.OnStepTransition);
            this.menuItemTransStep.Enabled = ((bool)(resources.GetObject("menuItemTransStep.Enabled")));
            this.menuItemTransStep.Index = 3;
            this.menuItemTransStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransStep.Shortcut")));
            this.menuItemTransStep.ShowShortcut = ((bool)(resources.GetObject("menuItemTransStep.ShowShortcut")));
            this.menuItemTransStep.Text = resources.GetString("menuItemTransStep.Text");
            this.menuItemTransStep.Visible = ((bool)(resources.GetObject("menuItemTransStep.Visible")));
            this.menuItemTransStep.Click += new System.EventHandler(this.OnStep);
            this.menuItemTransInsertTSAbove.Enabled = ((bool)(resources.GetObject("menuItemTransInsertTSAbove.Enabled")));
            this.menuItemTransInsertTSAbove.Index = 4;
            this.menuItemTransInsertTSAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransInsertTSAbove.Shortcut")));
            this.menuItemTransInsertTSAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemTransInsertTSAbove.ShowShortcut")));
            this.menuItemTransInsertTSAbove.Text = resources.GetString("menuItemTransInsertTSAbove.Text");
            this.menuItemTransInsertTSAbove.Visible = ((bool)(resources.GetObject("menuItemTransInsertTSAbove.Visible")));
            this.menuItemTransInsertTSAbove.Click += new System.EventHandler(this.OnInsertTransitionStepAbove);
            this.menuItemTransInsertSAbove.Enabled = ((bool)(resources.GetObject("menuItemTransInsertSAbove.Enabled")));
            this.menuItemTransInsertSAbove.Index = 5;
            this.menuItemTransInsertSAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransInsertSAbove.Shortcut")));
            this.menuItemTransInsertSAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemTransInsertSAbove.ShowShortcut")));
            this.menuItemTransInsertSAbove.Text = resources.GetString("menuItemTransInsertSAbove.Text");
            this.menuItemTransInsertSAbove.Visible = ((bool)(resources.GetObject("menuItemTransInsertSAbove.Visible")));
            this.menuItemTransInsertSAbove.Click += new System.EventHandler(this.OnInsertStepAbove);
            this.menuItem10.Enabled = ((bool)(resources.GetObject("menuItem10.Enabled")));
            this.menuItem10.Index = 6;
            this.menuItem10.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem10.Shortcut")));
            this.menuItem10.ShowShortcut = ((bool)(resources.GetObject("menuItem10.ShowShortcut")));
            this.menuItem10.Text = resources.GetString("menuItem10.Text");
            this.menuItem10.Visible = ((bool)(resources.GetObject("menuItem10.Visible")));
            this.menuItemTransConvergence.Enabled = ((bool)(resources.GetObject("menuItemTransConvergence.Enabled")));
            this.menuItemTransConvergence.Index = 7;
            this.menuItemTransConvergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransConvergence.Shortcut")));
            this.menuItemTransConvergence.ShowShortcut = ((bool)(resources.GetObject("menuItemTransConvergence.ShowShortcut")));
            this.menuItemTransConvergence.Text = resources.GetString("menuItemTransConvergence.Text");
            this.menuItemTransConvergence.Visible = ((bool)(resources.GetObject("menuItemTransConvergence.Visible")));
            this.menuItemTransConvergence.Click += new System.EventHandler(this.OnConvergence);
            this.menuItemTransSSDivergence.Enabled = ((bool)(resources.GetObject("menuItemTransSSDivergence.Enabled")));
            this.menuItemTransSSDivergence.Index = 8;
            this.menuItemTransSSDivergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransSSDivergence.Shortcut")));
            this.menuItemTransSSDivergence.ShowShortcut = ((bool)(resources.GetObject("menuItemTransSSDivergence.ShowShortcut")));
            this.menuItemTransSSDivergence.Text = resources.GetString("menuItemTransSSDivergence.Text");
            this.menuItemTransSSDivergence.Visible = ((bool)(resources.GetObject("menuItemTransSSDivergence.Visible")));
            this.menuItemTransSSDivergence.Click += new System.EventHandler(this.OnSSDivergence);
            this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
            this.menuItem1.Index = 9;
            this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
            this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
            this.menuItem1.Text = resources.GetString("menuItem1.Text");
            this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
            this.menuItem47.Enabled = ((bool)(resources.GetObject("menuItem47.Enabled")));
            this.menuItem47.Index = 10;
            this.menuItem47.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemTransAddConnection,
            this.menuItem31,
            this.menuItemTransJumpFrom,
            this.menuItemTransConnectFrom,
            this.menuItemTransDeleteConnectionFrom,
            this.menuItemTransDrawJumpFrom,
            this.menuItem35,
            this.menuItemTransConnectTo,
            this.menuItemTransDeleteConnectionTo});
            this.menuItem47.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem47.Shortcut")));
            this.menuItem47.ShowShortcut = ((bool)(resources.GetObject("menuItem47.ShowShortcut")));
            this.menuItem47.Text = resources.GetString("menuItem47.Text");
            this.menuItem47.Visible = ((bool)(resources.GetObject("menuItem47.Visible")));
            this.menuItemTransAddConnection.Enabled = ((bool)(resources.GetObject("menuItemTransAddConnection.Enabled")));
            this.menuItemTransAddConnection.Index = 0;
            this.menuItemTransAddConnection.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransAddConnection.Shortcut")));
            this.menuItemTransAddConnection.ShowShortcut = ((bool)(resources.GetObject("menuItemTransAddConnection.ShowShortcut")));
            this.menuItemTransAddConnection.Text = resources.GetString("menuItemTransAddConnection.Text");
            this.menuItemTransAddConnection.Visible = ((bool)(resources.GetObject("menuItemTransAddConnection.Visible")));
            this.menuItemTransAddConnection.Click += new System.EventHandler(this.menuItemTransAddConnection_Click);
            this.menuItem31.Enabled = ((bool)(resources.GetObject("menuItem31.Enabled")));
            this.menuItem31.Index = 1;
            this.menuItem31.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem31.Shortcut")));
            this.menuItem31.ShowShortcut = ((bool)(resources.GetObject("menuItem31.ShowShortcut")));
            this.menuItem31.Text = resources.GetString("menuItem31.Text");
            this.menuItem31.Visible = ((bool)(resources.GetObject("menuItem31.Visible")));
            this.menuItemTransJumpFrom.Enabled = ((bool)(resources.GetObject("menuItemTransJumpFrom.Enabled")));
            this.menuItemTransJumpFrom.Index = 2;
            this.menuItemTransJumpFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransJumpFrom.Shortcut")));
            this.menuItemTransJumpFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemTransJumpFrom.ShowShortcut")));
            this.menuItemTransJumpFrom.Text = resources.GetString("menuItemTransJumpFrom.Text");
            this.menuItemTransJumpFrom.Visible = ((bool)(resources.GetObject("menuItemTransJumpFrom.Visible")));
            this.menuItemTransJumpFrom.Click += new System.EventHandler(this.menuItemTransJumpFrom_Click);
            this.menuItemTransConnectFrom.Enabled = ((bool)(resources.GetObject("menuItemTransConnectFrom.Enabled")));
            this.menuItemTransConnectFrom.Index = 3;
            this.menuItemTransConnectFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransConnectFrom.Shortcut")));
            this.menuItemTransConnectFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemTransConnectFrom.ShowShortcut")));
            this.menuItemTransConnectFrom.Text = resources.GetString("menuItemTransConnectFrom.Text");
            this.menuItemTransConnectFrom.Visible = ((bool)(resources.GetObject("menuItemTransConnectFrom.Visible")));
            this.menuItemTransConnectFrom.Click += new System.EventHandler(this.ConnectFrom_Click);
            this.menuItemTransDeleteConnectionFrom.Enabled = ((bool)(resources.GetObject("menuItemTransDeleteConnectionFrom.Enabled")));
            this.menuItemTransDeleteConnectionFrom.Index = 4;
            this.menuItemTransDeleteConnectionFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransDeleteConnectionFrom.Shortcut")));
            this.menuItemTransDeleteConnectionFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemTransDeleteConnectionFrom.ShowShortcut")));
            this.menuItemTransDeleteConnectionFrom.Text = resources.GetString("menuItemTransDeleteConnectionFrom.Text");
            this.menuItemTransDeleteConnectionFrom.Visible = ((bool)(resources.GetObject("menuItemTransDeleteConnectionFrom.Visible")));
            this.menuItemTransDeleteConnectionFrom.Click += new System.EventHandler(this.DeleteConnectionFrom_Click);
            this.menuItemTransDrawJumpFrom.Enabled = ((bool)(resources.GetObject("menuItemTransDrawJumpFrom.Enabled")));
            this.menuItemTransDrawJumpFrom.Index = 5;
            this.menuItemTransDrawJumpFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransDrawJumpFrom.Shortcut")));
            this.menuItemTransDrawJumpFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemTransDrawJumpFrom.ShowShortcut")));
            this.menuItemTransDrawJumpFrom.Text = resources.GetString("menuItemTransDrawJumpFrom.Text");
            this.menuItemTransDrawJumpFrom.Visible = ((bool)(resources.GetObject("menuItemTransDrawJumpFrom.Visible")));
            this.menuItemTransDrawJumpFrom.Click += new System.EventHandler(this.menuItemTransDrawJumpFrom_Click);
            this.menuItem35.Enabled = ((bool)(resources.GetObject("menuItem35.Enabled")));
            this.menuItem35.Index = 6;
            this.menuItem35.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem35.Shortcut")));
            this.menuItem35.ShowShortcut = ((bool)(resources.GetObject("menuItem35.ShowShortcut")));
            this.menuItem35.Text = resources.GetString("menuItem35.Text");
            this.menuItem35.Visible = ((bool)(resources.GetObject("menuItem35.Visible")));
            this.menuItemTransConnectTo.Enabled = ((bool)(resources.GetObject("menuItemTransConnectTo.Enabled")));
            this.menuItemTransConnectTo.Index = 7;
            this.menuItemTransConnectTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransConnectTo.Shortcut")));
            this.menuItemTransConnectTo.ShowShortcut = ((bool)(resources.GetObject("menuItemTransConnectTo.ShowShortcut")));
            this.menuItemTransConnectTo.Text = resources.GetString("menuItemTransConnectTo.Text");
            this.menuItemTransConnectTo.Visible = ((bool)(resources.GetObject("menuItemTransConnectTo.Visible")));
            this.menuItemTransConnectTo.Click += new System.EventHandler(this.ConnectTo_Click);
            this.menuItemTransDeleteConnectionTo.Enabled = ((bool)(resources.GetObject("menuItemTransDeleteConnectionTo.Enabled")));
            this.menuItemTransDeleteConnectionTo.Index = 8;
            this.menuItemTransDeleteConnectionTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransDeleteConnectionTo.Shortcut")));
            this.menuItemTransDeleteConnectionTo.ShowShortcut = ((bool)(resources.GetObject("menuItemTransDeleteConnectionTo.ShowShortcut")));
            this.menuItemTransDeleteConnectionTo.Text = resources.GetString("menuItemTransDeleteConnectionTo.Text");
            this.menuItemTransDeleteConnectionTo.Visible = ((bool)(resources.GetObject("menuItemTransDeleteConnectionTo.Visible")));
            this.menuItemTransDeleteConnectionTo.Click += new System.EventHandler(this.DeleteConnectionTo_Click);
            this.menuItem68.Enabled = ((bool)(resources.GetObject("menuItem68.Enabled")));
            this.menuItem68.Index = 11;
            this.menuItem68.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem68.Shortcut")));
            this.menuItem68.ShowShortcut = ((bool)(resources.GetObject("menuItem68.ShowShortcut")));
            this.menuItem68.Text = resources.GetString("menuItem68.Text");
            this.menuItem68.Visible = ((bool)(resources.GetObject("menuItem68.Visible")));
            this.menuItemTransSubchartStep.Enabled = ((bool)(resources.GetObject("menuItemTransSubchartStep.Enabled")));
            this.menuItemTransSubchartStep.Index = 12;
            this.menuItemTransSubchartStep.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemTransNewSubchart,
            this.menuItem26,
            this.menuItemTransExistingSubchart});
            this.menuItemTransSubchartStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransSubchartStep.Shortcut")));
            this.menuItemTransSubchartStep.ShowShortcut = ((bool)(resources.GetObject("menuItemTransSubchartStep.ShowShortcut")));
            this.menuItemTransSubchartStep.Text = resources.GetString("menuItemTransSubchartStep.Text");
            this.menuItemTransSubchartStep.Visible = ((bool)(resources.GetObject("menuItemTransSubchartStep.Visible")));
            this.menuItemTransSubchartStep.Click += new System.EventHandler(this.menuItemTransSubchartStep_Click);
            this.menuItemTransNewSubchart.Enabled = ((bool)(resources.GetObject("menuItemTransNewSubchart.Enabled")));
            this.menuItemTransNewSubchart.Index = 0;
            this.menuItemTransNewSubchart.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransNewSubchart.Shortcut")));
            this.menuItemTransNewSubchart.ShowShortcut = ((bool)(resources.GetObject("menuItemTransNewSubchart.ShowShortcut")));
            this.menuItemTransNewSubchart.Text = resources.GetString("menuItemTransNewSubchart.Text");
            this.menuItemTransNewSubchart.Visible = ((bool)(resources.GetObject("menuItemTransNewSubchart.Visible")));
            this.menuItemTransNewSubchart.Click += new System.EventHandler(this.menuItemTransNewSubchart_Click);
            this.menuItem26.Enabled = ((bool)(resources.GetObject("menuItem26.Enabled")));
            this.menuItem26.Index = 1;
            this.menuItem26.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem26.Shortcut")));
            this.menuItem26.ShowShortcut = ((bool)(resources.GetObject("menuItem26.ShowShortcut")));
            this.menuItem26.Text = resources.GetString("menuItem26.Text");
            this.menuItem26.Visible = ((bool)(resources.GetObject("menuItem26.Visible")));
            this.menuItemTransExistingSubchart.Enabled = ((bool)(resources.GetObject("menuItemTransExistingSubchart.Enabled")));
            this.menuItemTransExistingSubchart.Index = 2;
            this.menuItemTransExistingSubchart.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransExistingSubchart.Shortcut")));
            this.menuItemTransExistingSubchart.ShowShortcut = ((bool)(resources.GetObject("menuItemTransExistingSubchart.ShowShortcut")));
            this.menuItemTransExistingSubchart.Text = resources.GetString("menuItemTransExistingSubchart.Text");
            this.menuItemTransExistingSubchart.Visible = ((bool)(resources.GetObject("menuItemTransExistingSubchart.Visible")));
            this.menuItemTransExistingSubchart.Click += new System.EventHandler(this.menuItemTransExistingSubchart_Click);
            this.menuItemTransReturnStep.Enabled = ((bool)(resources.GetObject("menuItemTransReturnStep.Enabled")));
            this.menuItemTransReturnStep.Index = 13;
            this.menuItemTransReturnStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransReturnStep.Shortcut")));
            this.menuItemTransReturnStep.ShowShortcut = ((bool)(resources.GetObject("menuItemTransReturnStep.ShowShortcut")));
            this.menuItemTransReturnStep.Text = resources.GetString("menuItemTransReturnStep.Text");
            this.menuItemTransReturnStep.Visible = ((bool)(resources.GetObject("menuItemTransReturnStep.Visible")));
            this.menuItemTransReturnStep.Click += new System.EventHandler(this.menuItemTransReturnStep_Click);
            this.menuItem50.Enabled = ((bool)(resources.GetObject("menuItem50.Enabled")));
            this.menuItem50.Index = 14;
            this.menuItem50.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem50.Shortcut")));
            this.menuItem50.ShowShortcut = ((bool)(resources.GetObject("menuItem50.ShowShortcut")));
            this.menuItem50.Text = resources.GetString("menuItem50.Text");
            this.menuItem50.Visible = ((bool)(resources.GetObject("menuItem50.Visible")));
            this.menuItemTransOpenTransDef.Enabled = ((bool)(resources.GetObject("menuItemTransOpenTransDef.Enabled")));
            this.menuItemTransOpenTransDef.Index = 15;
            this.menuItemTransOpenTransDef.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransOpenTransDef.Shortcut")));
            this.menuItemTransOpenTransDef.ShowShortcut = ((bool)(resources.GetObject("menuItemTransOpenTransDef.ShowShortcut")));
            this.menuItemTransOpenTransDef.Text = resources.GetString("menuItemTransOpenTransDef.Text");
            this.menuItemTransOpenTransDef.Visible = ((bool)(resources.GetObject("menuItemTransOpenTransDef.Visible")));
            this.menuItemTransOpenTransDef.Click += new System.EventHandler(this.menuItemTransOpenTransDef_Click);
            this.menuItem21.Enabled = ((bool)(resources.GetObject("menuItem21.Enabled")));
            this.menuItem21.Index = 16;
            this.menuItem21.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem21.Shortcut")));
            this.menuItem21.ShowShortcut = ((bool)(resources.GetObject("menuItem21.ShowShortcut")));
            this.menuItem21.Text = resources.GetString("menuItem21.Text");
            this.menuItem21.Visible = ((bool)(resources.GetObject("menuItem21.Visible")));
            this.menuItemTransCut.Enabled = ((bool)(resources.GetObject("menuItemTransCut.Enabled")));
            this.menuItemTransCut.Index = 17;
            this.menuItemTransCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransCut.Shortcut")));
            this.menuItemTransCut.ShowShortcut = ((bool)(resources.GetObject("menuItemTransCut.ShowShortcut")));
            this.menuItemTransCut.Text = resources.GetString("menuItemTransCut.Text");
            this.menuItemTransCut.Visible = ((bool)(resources.GetObject("menuItemTransCut.Visible")));
            this.menuItemTransCut.Click += new System.EventHandler(this.OnEditCut);
            this.menuItemTransCopy.Enabled = ((bool)(resources.GetObject("menuItemTransCopy.Enabled")));
            this.menuItemTransCopy.Index = 18;
            this.menuItemTransCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransCopy.Shortcut")));
            this.menuItemTransCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemTransCopy.ShowShortcut")));
            this.menuItemTransCopy.Text = resources.GetString("menuItemTransCopy.Text");
            this.menuItemTransCopy.Visible = ((bool)(resources.GetObject("menuItemTransCopy.Visible")));
            this.menuItemTransCopy.Click += new System.EventHandler(this.OnEditCopy);
            this.menuItemTransPaste.Enabled = ((bool)(resources.GetObject("menuItemTransPaste.Enabled")));
            this.menuItemTransPaste.Index = 19;
            this.menuItemTransPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransPaste.Shortcut")));
            this.menuItemTransPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemTransPaste.ShowShortcut")));
            this.menuItemTransPaste.Text = resources.GetString("menuItemTransPaste.Text");
            this.menuItemTransPaste.Visible = ((bool)(resources.GetObject("menuItemTransPaste.Visible")));
            this.menuItemTransPaste.Click += new System.EventHandler(this.OnEditPaste);
            this.menuItemTransDelete.Enabled = ((bool)(resources.GetObject("menuItemTransDelete.Enabled")));
            this.menuItemTransDelete.Index = 20;
            this.menuItemTransDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransDelete.Shortcut")));
            this.menuItemTransDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemTransDelete.ShowShortcut")));
            this.menuItemTransDelete.Text = resources.GetString("menuItemTransDelete.Text");
            this.menuItemTransDelete.Visible = ((bool)(resources.GetObject("menuItemTransDelete.Visible")));
            this.menuItemTransDelete.Click += new System.EventHandler(this.OnEditDelete);
            this.menuItem27.Enabled = ((bool)(resources.GetObject("menuItem27.Enabled")));
            this.menuItem27.Index = 21;
            this.menuItem27.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem27.Shortcut")));
            this.menuItem27.ShowShortcut = ((bool)(resources.GetObject("menuItem27.ShowShortcut")));
            this.menuItem27.Text = resources.GetString("menuItem27.Text");
            this.menuItem27.Visible = ((bool)(resources.GetObject("menuItem27.Visible")));
            this.menuItemTransTidyElements.Enabled = ((bool)(resources.GetObject("menuItemTransTidyElements.Enabled")));
            this.menuItemTransTidyElements.Index = 22;
            this.menuItemTransTidyElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransTidyElements.Shortcut")));
            this.menuItemTransTidyElements.ShowShortcut = ((bool)(resources.GetObject("menuItemTransTidyElements.ShowShortcut")));
            this.menuItemTransTidyElements.Text = resources.GetString("menuItemTransTidyElements.Text");
            this.menuItemTransTidyElements.Visible = ((bool)(resources.GetObject("menuItemTransTidyElements.Visible")));
            this.menuItemTransTidyElements.Click += new System.EventHandler(this.TidyElementPositions_Click);
            this.menuItemTransDisplayName.Enabled = ((bool)(resources.GetObject("menuItemTransDisplayName.Enabled")));
            this.menuItemTransDisplayName.Index = 23;
            this.menuItemTransDisplayName.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransDisplayName.Shortcut")));
            this.menuItemTransDisplayName.ShowShortcut = ((bool)(resources.GetObject("menuItemTransDisplayName.ShowShortcut")));
            this.menuItemTransDisplayName.Text = resources.GetString("menuItemTransDisplayName.Text");
            this.menuItemTransDisplayName.Visible = ((bool)(resources.GetObject("menuItemTransDisplayName.Visible")));
            this.menuItemTransDisplayName.Click += new System.EventHandler(this.OnTransDisplayName);
            this.contextMenuDivergence.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDivInsertTBranch,
            this.menuItem64,
            this.menuItemDivInsertSAbove,
            this.menuItemDivInsertTSAbove,
            this.menuItem9,
            this.menuItem52,
            this.menuItem14,
            this.menuItemDivDefaultPrecedence,
            this.menuItem3,
            this.menuItemDivCut,
            this.menuItemDivCopy,
            this.menuItemDivPaste,
            this.menuItemDivDelete,
            this.menuItem55,
            this.menuItemDivTidyElements});
            this.contextMenuDivergence.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuDivergence.RightToLeft")));
            this.contextMenuDivergence.Popup += new System.EventHandler(this.OnContextMenuDivergencePopup);
            this.menuItemDivInsertTBranch.Enabled = ((bool)(resources.GetObject("menuItemDivInsertTBranch.Enabled")));
            this.menuItemDivInsertTBranch.Index = 0;
            this.menuItemDivInsertTBranch.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivInsertTBranch.Shortcut")));
            this.menuItemDivInsertTBranch.ShowShortcut = ((bool)(resources.GetObject("menuItemDivInsertTBranch.ShowShortcut")));
            this.menuItemDivInsertTBranch.Text = resources.GetString("menuItemDivInsertTBranch.Text");
            this.menuItemDivInsertTBranch.Visible = ((bool)(resources.GetObject("menuItemDivInsertTBranch.Visible")));
            this.menuItemDivInsertTBranch.Click += new System.EventHandler(this.OnInsertDivergentTransition);
            this.menuItem64.Enabled = ((bool)(resources.GetObject("menuItem64.Enabled")));
            this.menuItem64.Index = 1;
            this.menuItem64.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem64.Shortcut")));
            this.menuItem64.ShowShortcut = ((bool)(resources.GetObject("menuItem64.ShowShortcut")));
            this.menuItem64.Text = resources.GetString("menuItem64.Text");
            this.menuItem64.Visible = ((bool)(resources.GetObject("menuItem64.Visible")));
            this.menuItemDivInsertSAbove.Enabled = ((bool)(resources.GetObject("menuItemDivInsertSAbove.Enabled")));
            this.menuItemDivInsertSAbove.Index = 2;
            this.menuItemDivInsertSAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivInsertSAbove.Shortcut")));
            this.menuItemDivInsertSAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemDivInsertSAbove.ShowShortcut")));
            this.menuItemDivInsertSAbove.Text = resources.GetString("menuItemDivInsertSAbove.Text");
            this.menuItemDivInsertSAbove.Visible = ((bool)(resources.GetObject("menuItemDivInsertSAbove.Visible")));
            this.menuItemDivInsertSAbove.Click += new System.EventHandler(this.OnInsertStepAbove);
            this.menuItemDivInsertTSAbove.Enabled = ((bool)(resources.GetObject("menuItemDivInsertTSAbove.Enabled")));
            this.menuItemDivInsertTSAbove.Index = 3;
            this.menuItemDivInsertTSAbove.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivInsertTSAbove.Shortcut")));
            this.menuItemDivInsertTSAbove.ShowShortcut = ((bool)(resources.GetObject("menuItemDivInsertTSAbove.ShowShortcut")));
            this.menuItemDivInsertTSAbove.Text = resources.GetString("menuItemDivInsertTSAbove.Text");
            this.menuItemDivInsertTSAbove.Visible = ((bool)(resources.GetObject("menuItemDivInsertTSAbove.Visible")));
            this.menuItemDivInsertTSAbove.Click += new System.EventHandler(this.OnInsertTransitionStepAbove);
            this.menuItem9.Enabled = ((bool)(resources.GetObject("menuItem9.Enabled")));
            this.menuItem9.Index = 4;
            this.menuItem9.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem9.Shortcut")));
            this.menuItem9.ShowShortcut = ((bool)(resources.GetObject("menuItem9.ShowShortcut")));
            this.menuItem9.Text = resources.GetString("menuItem9.Text");
            this.menuItem9.Visible = ((bool)(resources.GetObject("menuItem9.Visible")));
            this.menuItem52.Enabled = ((bool)(resources.GetObject("menuItem52.Enabled")));
            this.menuItem52.Index = 5;
            this.menuItem52.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDivAddConnection,
            this.menuItem33,
            this.menuItemDivConnectTo,
            this.menuItemDivConnectFrom,
            this.menuItem44,
            this.menuItemDivDeleteConnectionTo,
            this.menuItemDivDeleteConnectionsFrom});
            this.menuItem52.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem52.Shortcut")));
            this.menuItem52.ShowShortcut = ((bool)(resources.GetObject("menuItem52.ShowShortcut")));
            this.menuItem52.Text = resources.GetString("menuItem52.Text");
            this.menuItem52.Visible = ((bool)(resources.GetObject("menuItem52.Visible")));
            this.menuItemDivAddConnection.Enabled = ((bool)(resources.GetObject("menuItemDivAddConnection.Enabled")));
            this.menuItemDivAddConnection.Index = 0;
            this.menuItemDivAddConnection.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivAddConnection.Shortcut")));
            this.menuItemDivAddConnection.ShowShortcut = ((bool)(resources.GetObject("menuItemDivAddConnection.ShowShortcut")));
            this.menuItemDivAddConnection.Text = resources.GetString("menuItemDivAddConnection.Text");
            this.menuItemDivAddConnection.Visible = ((bool)(resources.GetObject("menuItemDivAddConnection.Visible")));
            this.menuItemDivAddConnection.Click += new System.EventHandler(this.menuItemDivAddConnection_Click);
            this.menuItem33.Enabled = ((bool)(resources.GetObject("menuItem33.Enabled")));
            this.menuItem33.Index = 1;
            this.menuItem33.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem33.Shortcut")));
            this.menuItem33.ShowShortcut = ((bool)(resources.GetObject("menuItem33.ShowShortcut")));
            this.menuItem33.Text = resources.GetString("menuItem33.Text");
            this.menuItem33.Visible = ((bool)(resources.GetObject("menuItem33.Visible")));
            this.menuItemDivConnectTo.Enabled = ((bool)(resources.GetObject("menuItemDivConnectTo.Enabled")));
            this.menuItemDivConnectTo.Index = 2;
            this.menuItemDivConnectTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivConnectTo.Shortcut")));
            this.menuItemDivConnectTo.ShowShortcut = ((bool)(resources.GetObject("menuItemDivConnectTo.ShowShortcut")));
            this.menuItemDivConnectTo.Text = resources.GetString("menuItemDivConnectTo.Text");
            this.menuItemDivConnectTo.Visible = ((bool)(resources.GetObject("menuItemDivConnectTo.Visible")));
            this.menuItemDivConnectTo.Click += new System.EventHandler(this.ConnectTo_Click);
            this.menuItemDivConnectFrom.Enabled = ((bool)(resources.GetObject("menuItemDivConnectFrom.Enabled")));
            this.menuItemDivConnectFrom.Index = 3;
            this.menuItemDivConnectFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivConnectFrom.Shortcut")));
            this.menuItemDivConnectFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemDivConnectFrom.ShowShortcut")));
            this.menuItemDivConnectFrom.Text = resources.GetString("menuItemDivConnectFrom.Text");
            this.menuItemDivConnectFrom.Visible = ((bool)(resources.GetObject("menuItemDivConnectFrom.Visible")));
            this.menuItemDivConnectFrom.Click += new System.EventHandler(this.ConnectFrom_Click);
            this.menuItem44.Enabled = ((bool)(resources.GetObject("menuItem44.Enabled")));
            this.menuItem44.Index = 4;
            this.menuItem44.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem44.Shortcut")));
            this.menuItem44.ShowShortcut = ((bool)(resources.GetObject("menuItem44.ShowShortcut")));
            this.menuItem44.Text = resources.GetString("menuItem44.Text");
            this.menuItem44.Visible = ((bool)(resources.GetObject("menuItem44.Visible")));
            this.menuItemDivDeleteConnectionTo.Enabled = ((bool)(resources.GetObject("menuItemDivDeleteConnectionTo.Enabled")));
            this.menuItemDivDeleteConnectionTo.Index = 5;
            this.menuItemDivDeleteConnectionTo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivDeleteConnectionTo.Shortcut")));
            this.menuItemDivDeleteConnectionTo.ShowShortcut = ((bool)(resources.GetObject("menuItemDivDeleteConnectionTo.ShowShortcut")));
            this.menuItemDivDeleteConnectionTo.Text = resources.GetString("menuItemDivDeleteConnectionTo.Text");
            this.menuItemDivDeleteConnectionTo.Visible = ((bool)(resources.GetObject("menuItemDivDeleteConnectionTo.Visible")));
            this.menuItemDivDeleteConnectionTo.Click += new System.EventHandler(this.DeleteConnectionTo_Click);
            this.menuItemDivDeleteConnectionsFrom.Enabled = ((bool)(resources.GetObject("menuItemDivDeleteConnectionsFrom.Enabled")));
            this.menuItemDivDeleteConnectionsFrom.Index = 6;
            this.menuItemDivDeleteConnectionsFrom.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivDeleteConnectionsFrom.Shortcut")));
            this.menuItemDivDeleteConnectionsFrom.ShowShortcut = ((bool)(resources.GetObject("menuItemDivDeleteConnectionsFrom.ShowShortcut")));
            this.menuItemDivDeleteConnectionsFrom.Text = resources.GetString("menuItemDivDeleteConnectionsFrom.Text");
            this.menuItemDivDeleteConnectionsFrom.Visible = ((bool)(resources.GetObject("menuItemDivDeleteConnectionsFrom.Visible")));
            this.menuItemDivDeleteConnectionsFrom.Click += new System.EventHandler(this.DeleteConnectionFrom_Click);
            this.menuItem14.Enabled = ((bool)(resources.GetObject("menuItem14.Enabled")));
            this.menuItem14.Index = 6;
            this.menuItem14.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem14.Shortcut")));
            this.menuItem14.ShowShortcut = ((bool)(resources.GetObject("menuItem14.ShowShortcut")));
            this.menuItem14.Text = resources.GetString("menuItem14.Text");
            this.menuItem14.Visible = ((bool)(resources.GetObject("menuItem14.Visible")));
            this.menuItemDivDefaultPrecedence.Enabled = ((bool)(resources.GetObject("menuItemDivDefaultPrecedence.Enabled")));
            this.menuItemDivDefaultPrecedence.Index = 7;
            this.menuItemDivDefaultPrecedence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivDefaultPrecedence.Shortcut")));
            this.menuItemDivDefaultPrecedence.ShowShortcut = ((bool)(resources.GetObject("menuItemDivDefaultPrecedence.ShowShortcut")));
            this.menuItemDivDefaultPrecedence.Text = resources.GetString("menuItemDivDefaultPrecedence.Text");
            this.menuItemDivDefaultPrecedence.Visible = ((bool)(resources.GetObject("menuItemDivDefaultPrecedence.Visible")));
            this.menuItemDivDefaultPrecedence.Click += new System.EventHandler(this.OnDivUseDefaultPrecendence);
            this.menuItem3.Enabled = ((bool)(resources.GetObject("menuItem3.Enabled")));
            this.menuItem3.Index = 8;
            this.menuItem3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem3.Shortcut")));
            this.menuItem3.ShowShortcut = ((bool)(resources.GetObject("menuItem3.ShowShortcut")));
            this.menuItem3.Text = resources.GetString("menuItem3.Text");
            this.menuItem3.Visible = ((bool)(resources.GetObject("menuItem3.Visible")));
            this.menuItemDivCut.Enabled = ((bool)(resources.GetObject("menuItemDivCut.Enabled")));
            this.menuItemDivCut.Index = 9;
        }
    }
}
