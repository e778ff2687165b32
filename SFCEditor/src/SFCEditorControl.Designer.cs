using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace SFCEditor
{
#region SFCEditorControl

  /// <summary>
  /// ActiveX Control which provides editing functionality for SFCs.
  /// </summary>
	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{
		/// <summary>
		/// Item text, shortcuts and flags load from resources; each Index matches its AddRange
		/// position.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SFCEditorControl));
            this.contextMenuMain = new System.Windows.Forms.ContextMenu();
            this.menuItemStep = new System.Windows.Forms.MenuItem();
            this.menuItemSubchartStep = new System.Windows.Forms.MenuItem();
            this.menuItemNewSubchart = new System.Windows.Forms.MenuItem();
            this.menuItem24 = new System.Windows.Forms.MenuItem();
            this.menuItemExistingSubchart = new System.Windows.Forms.MenuItem();
            this.menuItemEntryStep = new System.Windows.Forms.MenuItem();
            this.menuItemReturnStep = new System.Windows.Forms.MenuItem();
            this.menuItemTransition = new System.Windows.Forms.MenuItem();
            this.menuItemDivergence = new System.Windows.Forms.MenuItem();
            this.menuItemConvergence = new System.Windows.Forms.MenuItem();
            this.menuItemSSDivergence = new System.Windows.Forms.MenuItem();
            this.menuItemSSConvergence = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.menuItemStepandTrans = new System.Windows.Forms.MenuItem();
            this.menuItemTransandStep = new System.Windows.Forms.MenuItem();
            this.menuItem86 = new System.Windows.Forms.MenuItem();
            this.menuItemDrawConnector = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemShowAllActions = new System.Windows.Forms.MenuItem();
            this.menuItemHideAllActions = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.menuItemCut = new System.Windows.Forms.MenuItem();
            this.menuItemCopy = new System.Windows.Forms.MenuItem();
            this.menuItemPaste = new System.Windows.Forms.MenuItem();
            this.menuItemDelete = new System.Windows.Forms.MenuItem();
            this.menuItemSelectAll = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItemTidyElementPositions = new System.Windows.Forms.MenuItem();
            this.menuItem43 = new System.Windows.Forms.MenuItem();
            this.menuItem56 = new System.Windows.Forms.MenuItem();
            this.menuItemImportXML = new System.Windows.Forms.MenuItem();
            this.menuItemImportST = new System.Windows.Forms.MenuItem();
            this.menuItem58 = new System.Windows.Forms.MenuItem();
            this.menuItemExportXML = new System.Windows.Forms.MenuItem();
            this.menuItemExportST = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemDisplayST = new System.Windows.Forms.MenuItem();
            this.menuItemDisplayXML = new System.Windows.Forms.MenuItem();
            this.menuItem42 = new System.Windows.Forms.MenuItem();
            this.menuItemUndo = new System.Windows.Forms.MenuItem();
            this.menuItemRedo = new System.Windows.Forms.MenuItem();
            this.menuItemValidateSFC = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItemAutoEditNewElements = new System.Windows.Forms.MenuItem();
            this.menuItem28 = new System.Windows.Forms.MenuItem();
            this.menuItemShowNewTransNames = new System.Windows.Forms.MenuItem();
            this.menuItemAutoShowTransNames = new System.Windows.Forms.MenuItem();
            this.menuItemValidateEditedTransitions = new System.Windows.Forms.MenuItem();
            this.menuItemABDblClickEditActions = new System.Windows.Forms.MenuItem();
            this.menuItemSnapToGrid = new System.Windows.Forms.MenuItem();
            this.menuItemActionEditor = new System.Windows.Forms.MenuItem();
            this.contextMenuStep = new System.Windows.Forms.ContextMenu();
            this.menuItemStepEditName = new System.Windows.Forms.MenuItem();
            this.menuItem70 = new System.Windows.Forms.MenuItem();
            this.menuItemStepNormalStep = new System.Windows.Forms.MenuItem();
            this.menuItemStepInitialStep = new System.Windows.Forms.MenuItem();
            this.menuItemStepEntryStep = new System.Windows.Forms.MenuItem();
            this.menuItemStepReturnStep = new System.Windows.Forms.MenuItem();
            this.menuItem57 = new System.Windows.Forms.MenuItem();
            this.menuItemStepDisplayMS = new System.Windows.Forms.MenuItem();
            this.menuItemStepDisplaySec = new System.Windows.Forms.MenuItem();
            this.menuItem49 = new System.Windows.Forms.MenuItem();
            this.menuItemStepAddActionBody = new System.Windows.Forms.MenuItem();
            this.menuItemStepActionBoolean = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItemStepLadder = new System.Windows.Forms.MenuItem();
            this.menuItemStepST = new System.Windows.Forms.MenuItem();
            this.menuItem59 = new System.Windows.Forms.MenuItem();
            this.menuItemStepAddAction = new System.Windows.Forms.MenuItem();
            this.menuItemStepShowActions = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItemStepTransitionStep = new System.Windows.Forms.MenuItem();
            this.menuItemStepTransition = new System.Windows.Forms.MenuItem();
            this.menuItemStepInsertSTAbove = new System.Windows.Forms.MenuItem();
            this.menuItemStepInsertTAbove = new System.Windows.Forms.MenuItem();
            this.menuItem45 = new System.Windows.Forms.MenuItem();
            this.menuItemStepDivergence = new System.Windows.Forms.MenuItem();
            this.menuItemStepSSConvergence = new System.Windows.Forms.MenuItem();
            this.menuItem106 = new System.Windows.Forms.MenuItem();
            this.menuItem46 = new System.Windows.Forms.MenuItem();
            this.menuItemStepAddConnection = new System.Windows.Forms.MenuItem();
            this.menuItem30 = new System.Windows.Forms.MenuItem();
            this.menuItemStepJumpTo = new System.Windows.Forms.MenuItem();
            this.menuItemStepConnectTo = new System.Windows.Forms.MenuItem();
            this.menuItemStepDeleteConnectionTo = new System.Windows.Forms.MenuItem();
            this.menuItemStepDrawJumpTo = new System.Windows.Forms.MenuItem();
            this.menuItem32 = new System.Windows.Forms.MenuItem();
            this.menuItemStepConnectFrom = new System.Windows.Forms.MenuItem();
            this.menuItemStepDeleteConnectionFrom = new System.Windows.Forms.MenuItem();
            this.menuItem128 = new System.Windows.Forms.MenuItem();
            this.menuItemStepOpenSubchartDef = new System.Windows.Forms.MenuItem();
            this.menuItem67 = new System.Windows.Forms.MenuItem();
            this.menuItemStepCut = new System.Windows.Forms.MenuItem();
            this.menuItemStepCopy = new System.Windows.Forms.MenuItem();
            this.menuItemStepPaste = new System.Windows.Forms.MenuItem();
            this.menuItemStepDelete = new System.Windows.Forms.MenuItem();
            this.menuItem37 = new System.Windows.Forms.MenuItem();
            this.menuItemStepTidyElements = new System.Windows.Forms.MenuItem();
            this.menuItemStepActionEditor = new System.Windows.Forms.MenuItem();
            this.contextMenuTransition = new System.Windows.Forms.ContextMenu();
            this.menuItemTransEdit = new System.Windows.Forms.MenuItem();
            this.menuItem63 = new System.Windows.Forms.MenuItem();
            this.menuItemTransStepTransition = new System.Windows.Forms.MenuItem();
            this.menuItemTransStep = new System.Windows.Forms.MenuItem();
            this.menuItemTransInsertTSAbove = new System.Windows.Forms.MenuItem();
            this.menuItemTransInsertSAbove = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItemTransConvergence = new System.Windows.Forms.MenuItem();
            this.menuItemTransSSDivergence = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem47 = new System.Windows.Forms.MenuItem();
            this.menuItemTransAddConnection = new System.Windows.Forms.MenuItem();
            this.menuItem31 = new System.Windows.Forms.MenuItem();
            this.menuItemTransJumpFrom = new System.Windows.Forms.MenuItem();
            this.menuItemTransConnectFrom = new System.Windows.Forms.MenuItem();
            this.menuItemTransDeleteConnectionFrom = new System.Windows.Forms.MenuItem();
            this.menuItemTransDrawJumpFrom = new System.Windows.Forms.MenuItem();
            this.menuItem35 = new System.Windows.Forms.MenuItem();
            this.menuItemTransConnectTo = new System.Windows.Forms.MenuItem();
            this.menuItemTransDeleteConnectionTo = new System.Windows.Forms.MenuItem();
            this.menuItem68 = new System.Windows.Forms.MenuItem();
            this.menuItemTransSubchartStep = new System.Windows.Forms.MenuItem();
            this.menuItemTransNewSubchart = new System.Windows.Forms.MenuItem();
            this.menuItem26 = new System.Windows.Forms.MenuItem();
            this.menuItemTransExistingSubchart = new System.Windows.Forms.MenuItem();
            this.menuItemTransReturnStep = new System.Windows.Forms.MenuItem();
            this.menuItem50 = new System.Windows.Forms.MenuItem();
            this.menuItemTransOpenTransDef = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.menuItemTransCut = new System.Windows.Forms.MenuItem();
            this.menuItemTransCopy = new System.Windows.Forms.MenuItem();
            this.menuItemTransPaste = new System.Windows.Forms.MenuItem();
            this.menuItemTransDelete = new System.Windows.Forms.MenuItem();
            this.menuItem27 = new System.Windows.Forms.MenuItem();
            this.menuItemTransTidyElements = new System.Windows.Forms.MenuItem();
            this.menuItemTransDisplayName = new System.Windows.Forms.MenuItem();
            this.contextMenuDivergence = new System.Windows.Forms.ContextMenu();
            this.menuItemDivInsertTBranch = new System.Windows.Forms.MenuItem();
            this.menuItem64 = new System.Windows.Forms.MenuItem();
            this.menuItemDivInsertSAbove = new System.Windows.Forms.MenuItem();
            this.menuItemDivInsertTSAbove = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem52 = new System.Windows.Forms.MenuItem();
            this.menuItemDivAddConnection = new System.Windows.Forms.MenuItem();
            this.menuItem33 = new System.Windows.Forms.MenuItem();
            this.menuItemDivConnectTo = new System.Windows.Forms.MenuItem();
            this.menuItemDivConnectFrom = new System.Windows.Forms.MenuItem();
            this.menuItem44 = new System.Windows.Forms.MenuItem();
            this.menuItemDivDeleteConnectionTo = new System.Windows.Forms.MenuItem();
            this.menuItemDivDeleteConnectionsFrom = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItemDivDefaultPrecedence = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemDivCut = new System.Windows.Forms.MenuItem();
            this.menuItemDivCopy = new System.Windows.Forms.MenuItem();
            this.menuItemDivPaste = new System.Windows.Forms.MenuItem();
            this.menuItemDivDelete = new System.Windows.Forms.MenuItem();
            this.menuItem55 = new System.Windows.Forms.MenuItem();
            this.menuItemDivTidyElements = new System.Windows.Forms.MenuItem();
            this.contextMenuConvergence = new System.Windows.Forms.ContextMenu();
            this.menuItem82 = new System.Windows.Forms.MenuItem();
            this.menuItem62 = new System.Windows.Forms.MenuItem();
            this.menuItemConvStep = new System.Windows.Forms.MenuItem();
            this.menuItemConvSubchartStep = new System.Windows.Forms.MenuItem();
            this.menuItemConvNewSubchart = new System.Windows.Forms.MenuItem();
            this.menuItem29 = new System.Windows.Forms.MenuItem();
            this.menuItemConvExistingSubchart = new System.Windows.Forms.MenuItem();
            this.menuItemConvReturnStep = new System.Windows.Forms.MenuItem();
            this.menuItemConvStepTransition = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.menuItemConvEditConnections = new System.Windows.Forms.MenuItem();
            this.menuItemConvAddConnection = new System.Windows.Forms.MenuItem();
            this.menuItem34 = new System.Windows.Forms.MenuItem();
            this.menuItemConvConnectTo = new System.Windows.Forms.MenuItem();
            this.menuItemConvConnectFrom = new System.Windows.Forms.MenuItem();
            this.menuItem48 = new System.Windows.Forms.MenuItem();
            this.menuItemConvDeleteConnectionsTo = new System.Windows.Forms.MenuItem();
            this.menuItemConvDeleteConnectionFrom = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItemConvCut = new System.Windows.Forms.MenuItem();
            this.menuItemConvCopy = new System.Windows.Forms.MenuItem();
            this.menuItemConvPaste = new System.Windows.Forms.MenuItem();
            this.menuItemConvDelete = new System.Windows.Forms.MenuItem();
            this.menuItem81 = new System.Windows.Forms.MenuItem();
            this.menuItemConvTidyElements = new System.Windows.Forms.MenuItem();
            this.contextMenuSimultaneousSequenceDivergence = new System.Windows.Forms.ContextMenu();
            this.menuItemSSDInsertSDStepBranch = new System.Windows.Forms.MenuItem();
            this.menuItem60 = new System.Windows.Forms.MenuItem();
            this.menuItemSSDInsertTAbove = new System.Windows.Forms.MenuItem();
            this.menuItemSSDInsertSTAbove = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem53 = new System.Windows.Forms.MenuItem();
            this.menuItemSSDAddConnection = new System.Windows.Forms.MenuItem();
            this.menuItem36 = new System.Windows.Forms.MenuItem();
            this.menuItemSSDConnectTo = new System.Windows.Forms.MenuItem();
            this.menuItemSSDConnectFrom = new System.Windows.Forms.MenuItem();
            this.menuItem51 = new System.Windows.Forms.MenuItem();
            this.menuItemSSDDeleteConnectionTo = new System.Windows.Forms.MenuItem();
            this.menuItemSSDDeleteConnectionsFrom = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItemSSDCut = new System.Windows.Forms.MenuItem();
            this.menuItemSSDCopy = new System.Windows.Forms.MenuItem();
            this.menuItemSSDPaste = new System.Windows.Forms.MenuItem();
            this.menuItemSSDDelete = new System.Windows.Forms.MenuItem();
            this.menuItem91 = new System.Windows.Forms.MenuItem();
            this.menuItemSSDTidyElements = new System.Windows.Forms.MenuItem();
            this.contextMenuSimultaneousSequenceConvergence = new System.Windows.Forms.ContextMenu();
            this.menuItemSSCInsertSCStepAbove = new System.Windows.Forms.MenuItem();
            this.menuItem61 = new System.Windows.Forms.MenuItem();
            this.menuItemSSCTransition = new System.Windows.Forms.MenuItem();
            this.menuItemSSCTransitionStep = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItemSSCEditConnections = new System.Windows.Forms.MenuItem();
            this.menuItemSSCAddConnection = new System.Windows.Forms.MenuItem();
            this.menuItem39 = new System.Windows.Forms.MenuItem();
            this.menuItemSSCConnectTo = new System.Windows.Forms.MenuItem();
            this.menuItemSSCConnectFrom = new System.Windows.Forms.MenuItem();
            this.menuItem54 = new System.Windows.Forms.MenuItem();
            this.menuItemSSCDeleteConnectionsTo = new System.Windows.Forms.MenuItem();
            this.menuItemSSCDeleteConnectionFrom = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItemSSCCut = new System.Windows.Forms.MenuItem();
            this.menuItemSSCCopy = new System.Windows.Forms.MenuItem();
            this.menuItemSSCPaste = new System.Windows.Forms.MenuItem();
            this.menuItemSSCDelete = new System.Windows.Forms.MenuItem();
            this.menuItem99 = new System.Windows.Forms.MenuItem();
            this.menuItemSSCTidyElements = new System.Windows.Forms.MenuItem();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.contextMenuAction = new System.Windows.Forms.ContextMenu();
            this.menuItemEditActionName = new System.Windows.Forms.MenuItem();
            this.menuItemEditAQualifier = new System.Windows.Forms.MenuItem();
            this.menuItemAQTime = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItemOpenActionDef = new System.Windows.Forms.MenuItem();
            this.menuItem22 = new System.Windows.Forms.MenuItem();
            this.menuItemActionAddActionBody = new System.Windows.Forms.MenuItem();
            this.menuItemActionBoolean = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItemActionLadder = new System.Windows.Forms.MenuItem();
            this.menuItemActionST = new System.Windows.Forms.MenuItem();
            this.menuItem65 = new System.Windows.Forms.MenuItem();
            this.menuItemAddAction = new System.Windows.Forms.MenuItem();
            this.menuItem69 = new System.Windows.Forms.MenuItem();
            this.menuItemDisplayIndicatorOnDiagram = new System.Windows.Forms.MenuItem();
            this.menuItemEditIndicatorVariable = new System.Windows.Forms.MenuItem();
            this.menuItem38 = new System.Windows.Forms.MenuItem();
            this.menuItemActionCut = new System.Windows.Forms.MenuItem();
            this.menuItemActionCopy = new System.Windows.Forms.MenuItem();
            this.menuItemActionPaste = new System.Windows.Forms.MenuItem();
            this.menuItemActionDelete = new System.Windows.Forms.MenuItem();
            this.menuItemEditActionBody = new System.Windows.Forms.MenuItem();
            this.menuItemDisplayABodyOnDiagram = new System.Windows.Forms.MenuItem();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.contextMenuMultiple = new System.Windows.Forms.ContextMenu();
            this.menuItemMultiCut = new System.Windows.Forms.MenuItem();
            this.menuItemMultiCopy = new System.Windows.Forms.MenuItem();
            this.menuItemMultiPaste = new System.Windows.Forms.MenuItem();
            this.menuItemMultiDelete = new System.Windows.Forms.MenuItem();
            this.menuItem40 = new System.Windows.Forms.MenuItem();
            this.menuItemMultiTidyElements = new System.Windows.Forms.MenuItem();
            this.menuItemTidySelectedElements = new System.Windows.Forms.MenuItem();
            this.menuItemMultiExportToXML = new System.Windows.Forms.MenuItem();
            this.menuItemMultiImportFromXml = new System.Windows.Forms.MenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.contextMenuOnlineNoSelection = new System.Windows.Forms.ContextMenu();
            this.menuItemOnlineNoSelOnlineEdit = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineNoSelOEBegin = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineNoSelOESend = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineNoSelOECancel = new System.Windows.Forms.MenuItem();
            this.menuItem71 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineNoSelShowAllAB = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineNoSelHideAllAB = new System.Windows.Forms.MenuItem();
            this.menuItem73 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineNoSelTidyAll = new System.Windows.Forms.MenuItem();
            this.contextMenuOnlineStep = new System.Windows.Forms.ContextMenu();
            this.menuItemOnlineStepOnlineEdit = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepOEBegin = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepOESend = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepOECancel = new System.Windows.Forms.MenuItem();
            this.menuItem72 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepForce = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepForceOn = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepForceOff = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepForceCancel = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepSetTimerVal = new System.Windows.Forms.MenuItem();
            this.menuItem76 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepOpenSubchartDef = new System.Windows.Forms.MenuItem();
            this.menuItem78 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepShowAB = new System.Windows.Forms.MenuItem();
            this.menuItem80 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineStepTidyDescend = new System.Windows.Forms.MenuItem();
            this.contextMenuOnlineTransition = new System.Windows.Forms.ContextMenu();
            this.menuItemOnlineTransOnlineEdit = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransOEBegin = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransOESend = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransOECancel = new System.Windows.Forms.MenuItem();
            this.menuItem74 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransForce = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransForceOn = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransForceOff = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransForceCancel = new System.Windows.Forms.MenuItem();
            this.menuItem77 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransOpenTransDef = new System.Windows.Forms.MenuItem();
            this.menuItem83 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineTransTidyDescend = new System.Windows.Forms.MenuItem();
            this.contextMenuOnlineAction = new System.Windows.Forms.ContextMenu();
            this.menuItemOnlineActionOnlineEdit = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineActionOEBegin = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineActionOESend = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineActionOECancel = new System.Windows.Forms.MenuItem();
            this.menuItem75 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineActionOpenActionDef = new System.Windows.Forms.MenuItem();
            this.menuItem84 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineActionDispInd = new System.Windows.Forms.MenuItem();
            this.contextMenuOnlineCommonSelection = new System.Windows.Forms.ContextMenu();
            this.menuItemOnlineComOnlineEdit = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineComOEBegin = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineComOESend = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineComOECancel = new System.Windows.Forms.MenuItem();
            this.menuItem66 = new System.Windows.Forms.MenuItem();
            this.menuItemOnlineComTidyDescend = new System.Windows.Forms.MenuItem();
            this.SpinButton = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.SpinButton)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuMain
            // 
            this.contextMenuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStep,
            this.menuItemSubchartStep,
            this.menuItemEntryStep,
            this.menuItemReturnStep,
            this.menuItemTransition,
            this.menuItemDivergence,
            this.menuItemConvergence,
            this.menuItemSSDivergence,
            this.menuItemSSConvergence,
            this.menuItem23,
            this.menuItemStepandTrans,
            this.menuItemTransandStep,
            this.menuItem86,
            this.menuItemDrawConnector,
            this.menuItem5,
            this.menuItemShowAllActions,
            this.menuItemHideAllActions,
            this.menuItem19,
            this.menuItemCut,
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItemDelete,
            this.menuItemSelectAll,
            this.menuItem11,
            this.menuItemTidyElementPositions,
            this.menuItem43,
            this.menuItem56,
            this.menuItem4,
            this.menuItem42});
            this.contextMenuMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuMain.RightToLeft")));
            this.contextMenuMain.Popup += new System.EventHandler(this.contextMenuMain_Popup);
            // 
            // menuItemStep
            // 
            this.menuItemStep.Enabled = ((bool)(resources.GetObject("menuItemStep.Enabled")));
            this.menuItemStep.Index = 0;
            this.menuItemStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStep.Shortcut")));
            this.menuItemStep.ShowShortcut = ((bool)(resources.GetObject("menuItemStep.ShowShortcut")));
            this.menuItemStep.Text = resources.GetString("menuItemStep.Text");
            this.menuItemStep.Visible = ((bool)(resources.GetObject("menuItemStep.Visible")));
            this.menuItemStep.Click += new System.EventHandler(this.OnStep);
            // 
            // menuItemSubchartStep
            // 
            this.menuItemSubchartStep.Enabled = ((bool)(resources.GetObject("menuItemSubchartStep.Enabled")));
            this.menuItemSubchartStep.Index = 1;
            this.menuItemSubchartStep.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemNewSubchart,
            this.menuItem24,
            this.menuItemExistingSubchart});
            this.menuItemSubchartStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSubchartStep.Shortcut")));
            this.menuItemSubchartStep.ShowShortcut = ((bool)(resources.GetObject("menuItemSubchartStep.ShowShortcut")));
            this.menuItemSubchartStep.Text = resources.GetString("menuItemSubchartStep.Text");
            this.menuItemSubchartStep.Visible = ((bool)(resources.GetObject("menuItemSubchartStep.Visible")));
            this.menuItemSubchartStep.Click += new System.EventHandler(this.menuItemSubchartStep_Click);
            // 
            // menuItemNewSubchart
            // 
            this.menuItemNewSubchart.Enabled = ((bool)(resources.GetObject("menuItemNewSubchart.Enabled")));
            this.menuItemNewSubchart.Index = 0;
            this.menuItemNewSubchart.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemNewSubchart.Shortcut")));
            this.menuItemNewSubchart.ShowShortcut = ((bool)(resources.GetObject("menuItemNewSubchart.ShowShortcut")));
            this.menuItemNewSubchart.Text = resources.GetString("menuItemNewSubchart.Text");
            this.menuItemNewSubchart.Visible = ((bool)(resources.GetObject("menuItemNewSubchart.Visible")));
            this.menuItemNewSubchart.Click += new System.EventHandler(this.menuItemNewSubchart_Click);
            // 
            // menuItem24
            // 
            this.menuItem24.Enabled = ((bool)(resources.GetObject("menuItem24.Enabled")));
            this.menuItem24.Index = 1;
            this.menuItem24.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem24.Shortcut")));
            this.menuItem24.ShowShortcut = ((bool)(resources.GetObject("menuItem24.ShowShortcut")));
            this.menuItem24.Text = resources.GetString("menuItem24.Text");
            this.menuItem24.Visible = ((bool)(resources.GetObject("menuItem24.Visible")));
            // 
            // menuItemExistingSubchart
            // 
            this.menuItemExistingSubchart.Enabled = ((bool)(resources.GetObject("menuItemExistingSubchart.Enabled")));
            this.menuItemExistingSubchart.Index = 2;
            this.menuItemExistingSubchart.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExistingSubchart.Shortcut")));
            this.menuItemExistingSubchart.ShowShortcut = ((bool)(resources.GetObject("menuItemExistingSubchart.ShowShortcut")));
            this.menuItemExistingSubchart.Text = resources.GetString("menuItemExistingSubchart.Text");
            this.menuItemExistingSubchart.Visible = ((bool)(resources.GetObject("menuItemExistingSubchart.Visible")));
            this.menuItemExistingSubchart.Click += new System.EventHandler(this.menuItemExistingSubchart_Click);
            // 
            // menuItemEntryStep
            // 
            this.menuItemEntryStep.Enabled = ((bool)(resources.GetObject("menuItemEntryStep.Enabled")));
            this.menuItemEntryStep.Index = 2;
            this.menuItemEntryStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemEntryStep.Shortcut")));
            this.menuItemEntryStep.ShowShortcut = ((bool)(resources.GetObject("menuItemEntryStep.ShowShortcut")));
            this.menuItemEntryStep.Text = resources.GetString("menuItemEntryStep.Text");
            this.menuItemEntryStep.Visible = ((bool)(resources.GetObject("menuItemEntryStep.Visible")));
            this.menuItemEntryStep.Click += new System.EventHandler(this.menuItemEntryStep_Click);
            // 
            // menuItemReturnStep
            // 
            this.menuItemReturnStep.Enabled = ((bool)(resources.GetObject("menuItemReturnStep.Enabled")));
            this.menuItemReturnStep.Index = 3;
            this.menuItemReturnStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemReturnStep.Shortcut")));
            this.menuItemReturnStep.ShowShortcut = ((bool)(resources.GetObject("menuItemReturnStep.ShowShortcut")));
            this.menuItemReturnStep.Text = resources.GetString("menuItemReturnStep.Text");
            this.menuItemReturnStep.Visible = ((bool)(resources.GetObject("menuItemReturnStep.Visible")));
            this.menuItemReturnStep.Click += new System.EventHandler(this.menuItemReturnStep_Click);
            // 
            // menuItemTransition
            // 
            this.menuItemTransition.Enabled = ((bool)(resources.GetObject("menuItemTransition.Enabled")));
            this.menuItemTransition.Index = 4;
            this.menuItemTransition.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransition.Shortcut")));
            this.menuItemTransition.ShowShortcut = ((bool)(resources.GetObject("menuItemTransition.ShowShortcut")));
            this.menuItemTransition.Text = resources.GetString("menuItemTransition.Text");
            this.menuItemTransition.Visible = ((bool)(resources.GetObject("menuItemTransition.Visible")));
            this.menuItemTransition.Click += new System.EventHandler(this.OnTransition);
            // 
            // menuItemDivergence
            // 
            this.menuItemDivergence.Enabled = ((bool)(resources.GetObject("menuItemDivergence.Enabled")));
            this.menuItemDivergence.Index = 5;
            this.menuItemDivergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDivergence.Shortcut")));
            this.menuItemDivergence.ShowShortcut = ((bool)(resources.GetObject("menuItemDivergence.ShowShortcut")));
            this.menuItemDivergence.Text = resources.GetString("menuItemDivergence.Text");
            this.menuItemDivergence.Visible = ((bool)(resources.GetObject("menuItemDivergence.Visible")));
            this.menuItemDivergence.Click += new System.EventHandler(this.OnDivergence);
            // 
            // menuItemConvergence
            // 
            this.menuItemConvergence.Enabled = ((bool)(resources.GetObject("menuItemConvergence.Enabled")));
            this.menuItemConvergence.Index = 6;
            this.menuItemConvergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemConvergence.Shortcut")));
            this.menuItemConvergence.ShowShortcut = ((bool)(resources.GetObject("menuItemConvergence.ShowShortcut")));
            this.menuItemConvergence.Text = resources.GetString("menuItemConvergence.Text");
            this.menuItemConvergence.Visible = ((bool)(resources.GetObject("menuItemConvergence.Visible")));
            this.menuItemConvergence.Click += new System.EventHandler(this.OnConvergence);
            // 
            // menuItemSSDivergence
            // 
            this.menuItemSSDivergence.Enabled = ((bool)(resources.GetObject("menuItemSSDivergence.Enabled")));
            this.menuItemSSDivergence.Index = 7;
            this.menuItemSSDivergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSDivergence.Shortcut")));
            this.menuItemSSDivergence.ShowShortcut = ((bool)(resources.GetObject("menuItemSSDivergence.ShowShortcut")));
            this.menuItemSSDivergence.Text = resources.GetString("menuItemSSDivergence.Text");
            this.menuItemSSDivergence.Visible = ((bool)(resources.GetObject("menuItemSSDivergence.Visible")));
            this.menuItemSSDivergence.Click += new System.EventHandler(this.OnSSDivergence);
            // 
            // menuItemSSConvergence
            // 
            this.menuItemSSConvergence.Enabled = ((bool)(resources.GetObject("menuItemSSConvergence.Enabled")));
            this.menuItemSSConvergence.Index = 8;
            this.menuItemSSConvergence.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSSConvergence.Shortcut")));
            this.menuItemSSConvergence.ShowShortcut = ((bool)(resources.GetObject("menuItemSSConvergence.ShowShortcut")));
            this.menuItemSSConvergence.Text = resources.GetString("menuItemSSConvergence.Text");
            this.menuItemSSConvergence.Visible = ((bool)(resources.GetObject("menuItemSSConvergence.Visible")));
            this.menuItemSSConvergence.Click += new System.EventHandler(this.OnSSConvergence);
            // 
            // menuItem23
            // 
            this.menuItem23.Enabled = ((bool)(resources.GetObject("menuItem23.Enabled")));
            this.menuItem23.Index = 9;
            this.menuItem23.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem23.Shortcut")));
            this.menuItem23.ShowShortcut = ((bool)(resources.GetObject("menuItem23.ShowShortcut")));
            this.menuItem23.Text = resources.GetString("menuItem23.Text");
            this.menuItem23.Visible = ((bool)(resources.GetObject("menuItem23.Visible")));
            // 
            // menuItemStepandTrans
            // 
            this.menuItemStepandTrans.Enabled = ((bool)(resources.GetObject("menuItemStepandTrans.Enabled")));
            this.menuItemStepandTrans.Index = 10;
            this.menuItemStepandTrans.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepandTrans.Shortcut")));
            this.menuItemStepandTrans.ShowShortcut = ((bool)(resources.GetObject("menuItemStepandTrans.ShowShortcut")));
            this.menuItemStepandTrans.Text = resources.GetString("menuItemStepandTrans.Text");
            this.menuItemStepandTrans.Visible = ((bool)(resources.GetObject("menuItemStepandTrans.Visible")));
            this.menuItemStepandTrans.Click += new System.EventHandler(this.menuItemStepandTrans_Click);
            // 
            // menuItemTransandStep
            // 
            this.menuItemTransandStep.Enabled = ((bool)(resources.GetObject("menuItemTransandStep.Enabled")));
            this.menuItemTransandStep.Index = 11;
            this.menuItemTransandStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTransandStep.Shortcut")));
            this.menuItemTransandStep.ShowShortcut = ((bool)(resources.GetObject("menuItemTransandStep.ShowShortcut")));
            this.menuItemTransandStep.Text = resources.GetString("menuItemTransandStep.Text");
            this.menuItemTransandStep.Visible = ((bool)(resources.GetObject("menuItemTransandStep.Visible")));
            this.menuItemTransandStep.Click += new System.EventHandler(this.menuItemTransandStep_Click);
            // 
            // menuItem86
            // 
            this.menuItem86.Enabled = ((bool)(resources.GetObject("menuItem86.Enabled")));
            this.menuItem86.Index = 12;
            this.menuItem86.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem86.Shortcut")));
            this.menuItem86.ShowShortcut = ((bool)(resources.GetObject("menuItem86.ShowShortcut")));
            this.menuItem86.Text = resources.GetString("menuItem86.Text");
            this.menuItem86.Visible = ((bool)(resources.GetObject("menuItem86.Visible")));
            // 
            // menuItemDrawConnector
            // 
            this.menuItemDrawConnector.Enabled = ((bool)(resources.GetObject("menuItemDrawConnector.Enabled")));
            this.menuItemDrawConnector.Index = 13;
            this.menuItemDrawConnector.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDrawConnector.Shortcut")));
            this.menuItemDrawConnector.ShowShortcut = ((bool)(resources.GetObject("menuItemDrawConnector.ShowShortcut")));
            this.menuItemDrawConnector.Text = resources.GetString("menuItemDrawConnector.Text");
            this.menuItemDrawConnector.Visible = ((bool)(resources.GetObject("menuItemDrawConnector.Visible")));
            this.menuItemDrawConnector.Click += new System.EventHandler(this.DrawConnector_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Enabled = ((bool)(resources.GetObject("menuItem5.Enabled")));
            this.menuItem5.Index = 14;
            this.menuItem5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem5.Shortcut")));
            this.menuItem5.ShowShortcut = ((bool)(resources.GetObject("menuItem5.ShowShortcut")));
            this.menuItem5.Text = resources.GetString("menuItem5.Text");
            this.menuItem5.Visible = ((bool)(resources.GetObject("menuItem5.Visible")));
            // 
            // menuItemShowAllActions
            // 
            this.menuItemShowAllActions.Enabled = ((bool)(resources.GetObject("menuItemShowAllActions.Enabled")));
            this.menuItemShowAllActions.Index = 15;
            this.menuItemShowAllActions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemShowAllActions.Shortcut")));
            this.menuItemShowAllActions.ShowShortcut = ((bool)(resources.GetObject("menuItemShowAllActions.ShowShortcut")));
            this.menuItemShowAllActions.Text = resources.GetString("menuItemShowAllActions.Text");
            this.menuItemShowAllActions.Visible = ((bool)(resources.GetObject("menuItemShowAllActions.Visible")));
            this.menuItemShowAllActions.Click += new System.EventHandler(this.OnShowAllActions);
            // 
            // menuItemHideAllActions
            // 
            this.menuItemHideAllActions.Enabled = ((bool)(resources.GetObject("menuItemHideAllActions.Enabled")));
            this.menuItemHideAllActions.Index = 16;
            this.menuItemHideAllActions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemHideAllActions.Shortcut")));
            this.menuItemHideAllActions.ShowShortcut = ((bool)(resources.GetObject("menuItemHideAllActions.ShowShortcut")));
            this.menuItemHideAllActions.Text = resources.GetString("menuItemHideAllActions.Text");
            this.menuItemHideAllActions.Visible = ((bool)(resources.GetObject("menuItemHideAllActions.Visible")));
            this.menuItemHideAllActions.Click += new System.EventHandler(this.OnHideAllActions);
            // 
            // menuItem19
            // 
            this.menuItem19.Enabled = ((bool)(resources.GetObject("menuItem19.Enabled")));
            this.menuItem19.Index = 17;
            this.menuItem19.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem19.Shortcut")));
            this.menuItem19.ShowShortcut = ((bool)(resources.GetObject("menuItem19.ShowShortcut")));
            this.menuItem19.Text = resources.GetString("menuItem19.Text");
            this.menuItem19.Visible = ((bool)(resources.GetObject("menuItem19.Visible")));
            // 
            // menuItemCut
            // 
            this.menuItemCut.Enabled = ((bool)(resources.GetObject("menuItemCut.Enabled")));
            this.menuItemCut.Index = 18;
            this.menuItemCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemCut.Shortcut")));
            this.menuItemCut.ShowShortcut = ((bool)(resources.GetObject("menuItemCut.ShowShortcut")));
            this.menuItemCut.Text = resources.GetString("menuItemCut.Text");
            this.menuItemCut.Visible = ((bool)(resources.GetObject("menuItemCut.Visible")));
            this.menuItemCut.Click += new System.EventHandler(this.OnEditCut);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Enabled = ((bool)(resources.GetObject("menuItemCopy.Enabled")));
            this.menuItemCopy.Index = 19;
            this.menuItemCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemCopy.Shortcut")));
            this.menuItemCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemCopy.ShowShortcut")));
            this.menuItemCopy.Text = resources.GetString("menuItemCopy.Text");
            this.menuItemCopy.Visible = ((bool)(resources.GetObject("menuItemCopy.Visible")));
            this.menuItemCopy.Click += new System.EventHandler(this.OnEditCopy);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Enabled = ((bool)(resources.GetObject("menuItemPaste.Enabled")));
            this.menuItemPaste.Index = 20;
            this.menuItemPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemPaste.Shortcut")));
            this.menuItemPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemPaste.ShowShortcut")));
            this.menuItemPaste.Text = resources.GetString("menuItemPaste.Text");
            this.menuItemPaste.Visible = ((bool)(resources.GetObject("menuItemPaste.Visible")));
            this.menuItemPaste.Click += new System.EventHandler(this.OnEditPaste);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Enabled = ((bool)(resources.GetObject("menuItemDelete.Enabled")));
            this.menuItemDelete.Index = 21;
            this.menuItemDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDelete.Shortcut")));
            this.menuItemDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemDelete.ShowShortcut")));
            this.menuItemDelete.Text = resources.GetString("menuItemDelete.Text");
            this.menuItemDelete.Visible = ((bool)(resources.GetObject("menuItemDelete.Visible")));
            this.menuItemDelete.Click += new System.EventHandler(this.OnEditDelete);
            // 
            // menuItemSelectAll
            // 
            this.menuItemSelectAll.Enabled = ((bool)(resources.GetObject("menuItemSelectAll.Enabled")));
            this.menuItemSelectAll.Index = 22;
            this.menuItemSelectAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSelectAll.Shortcut")));
            this.menuItemSelectAll.ShowShortcut = ((bool)(resources.GetObject("menuItemSelectAll.ShowShortcut")));
            this.menuItemSelectAll.Text = resources.GetString("menuItemSelectAll.Text");
            this.menuItemSelectAll.Visible = ((bool)(resources.GetObject("menuItemSelectAll.Visible")));
            this.menuItemSelectAll.Click += new System.EventHandler(this.SelectAll_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Enabled = ((bool)(resources.GetObject("menuItem11.Enabled")));
            this.menuItem11.Index = 23;
            this.menuItem11.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem11.Shortcut")));
            this.menuItem11.ShowShortcut = ((bool)(resources.GetObject("menuItem11.ShowShortcut")));
            this.menuItem11.Text = resources.GetString("menuItem11.Text");
            this.menuItem11.Visible = ((bool)(resources.GetObject("menuItem11.Visible")));
            // 
            // menuItemTidyElementPositions
            // 
            this.menuItemTidyElementPositions.Enabled = ((bool)(resources.GetObject("menuItemTidyElementPositions.Enabled")));
            this.menuItemTidyElementPositions.Index = 24;
            this.menuItemTidyElementPositions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTidyElementPositions.Shortcut")));
            this.menuItemTidyElementPositions.ShowShortcut = ((bool)(resources.GetObject("menuItemTidyElementPositions.ShowShortcut")));
            this.menuItemTidyElementPositions.Text = resources.GetString("menuItemTidyElementPositions.Text");
            this.menuItemTidyElementPositions.Visible = ((bool)(resources.GetObject("menuItemTidyElementPositions.Visible")));
            this.menuItemTidyElementPositions.Click += new System.EventHandler(this.TidyElementPositions_Click);
            // 
            // menuItem43
            // 
            this.menuItem43.Enabled = ((bool)(resources.GetObject("menuItem43.Enabled")));
            this.menuItem43.Index = 25;
            this.menuItem43.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem43.Shortcut")));
            this.menuItem43.ShowShortcut = ((bool)(resources.GetObject("menuItem43.ShowShortcut")));
            this.menuItem43.Text = resources.GetString("menuItem43.Text");
            this.menuItem43.Visible = ((bool)(resources.GetObject("menuItem43.Visible")));
            // 
            // menuItem56
            // 
            this.menuItem56.Enabled = ((bool)(resources.GetObject("menuItem56.Enabled")));
            this.menuItem56.Index = 26;
            this.menuItem56.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemImportXML,
            this.menuItemImportST,
            this.menuItem58,
            this.menuItemExportXML,
            this.menuItemExportST});
            this.menuItem56.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem56.Shortcut")));
            this.menuItem56.ShowShortcut = ((bool)(resources.GetObject("menuItem56.ShowShortcut")));
            this.menuItem56.Text = resources.GetString("menuItem56.Text");
            this.menuItem56.Visible = ((bool)(resources.GetObject("menuItem56.Visible")));
            // 
            // menuItemImportXML
            // 
            this.menuItemImportXML.Enabled = ((bool)(resources.GetObject("menuItemImportXML.Enabled")));
            this.menuItemImportXML.Index = 0;
            this.menuItemImportXML.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemImportXML.Shortcut")));
            this.menuItemImportXML.ShowShortcut = ((bool)(resources.GetObject("menuItemImportXML.ShowShortcut")));
            this.menuItemImportXML.Text = resources.GetString("menuItemImportXML.Text");
            this.menuItemImportXML.Visible = ((bool)(resources.GetObject("menuItemImportXML.Visible")));
            this.menuItemImportXML.Click += new System.EventHandler(this.OnImportFromXML);
            // 
            // menuItemImportST
            // 
            this.menuItemImportST.Enabled = ((bool)(resources.GetObject("menuItemImportST.Enabled")));
            this.menuItemImportST.Index = 1;
            this.menuItemImportST.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemImportST.Shortcut")));
            this.menuItemImportST.ShowShortcut = ((bool)(resources.GetObject("menuItemImportST.ShowShortcut")));
            this.menuItemImportST.Text = resources.GetString("menuItemImportST.Text");
            this.menuItemImportST.Visible = ((bool)(resources.GetObject("menuItemImportST.Visible")));
            this.menuItemImportST.Click += new System.EventHandler(this.menuItemImportST_Click);
            // 
            // menuItem58
            // 
            this.menuItem58.Enabled = ((bool)(resources.GetObject("menuItem58.Enabled")));
            this.menuItem58.Index = 2;
            this.menuItem58.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem58.Shortcut")));
            this.menuItem58.ShowShortcut = ((bool)(resources.GetObject("menuItem58.ShowShortcut")));
            this.menuItem58.Text = resources.GetString("menuItem58.Text");
            this.menuItem58.Visible = ((bool)(resources.GetObject("menuItem58.Visible")));
            // 
            // menuItemExportXML
            // 
            this.menuItemExportXML.Enabled = ((bool)(resources.GetObject("menuItemExportXML.Enabled")));
            this.menuItemExportXML.Index = 3;
            this.menuItemExportXML.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExportXML.Shortcut")));
            this.menuItemExportXML.ShowShortcut = ((bool)(resources.GetObject("menuItemExportXML.ShowShortcut")));
            this.menuItemExportXML.Text = resources.GetString("menuItemExportXML.Text");
            this.menuItemExportXML.Visible = ((bool)(resources.GetObject("menuItemExportXML.Visible")));
            this.menuItemExportXML.Click += new System.EventHandler(this.OnExportToXML);
            // 
            // menuItemExportST
            // 
            this.menuItemExportST.Enabled = ((bool)(resources.GetObject("menuItemExportST.Enabled")));
            this.menuItemExportST.Index = 4;
            this.menuItemExportST.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExportST.Shortcut")));
            this.menuItemExportST.ShowShortcut = ((bool)(resources.GetObject("menuItemExportST.ShowShortcut")));
            this.menuItemExportST.Text = resources.GetString("menuItemExportST.Text");
            this.menuItemExportST.Visible = ((bool)(resources.GetObject("menuItemExportST.Visible")));
            this.menuItemExportST.Click += new System.EventHandler(this.menuItemExportST_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
            this.menuItem4.Index = 27;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDisplayST,
            this.menuItemDisplayXML});
            this.menuItem4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
            this.menuItem4.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
            this.menuItem4.Text = resources.GetString("menuItem4.Text");
            this.menuItem4.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
            // 
            // menuItemDisplayST
            // 
            this.menuItemDisplayST.Enabled = ((bool)(resources.GetObject("menuItemDisplayST.Enabled")));
            this.menuItemDisplayST.Index = 0;
            this.menuItemDisplayST.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDisplayST.Shortcut")));
            this.menuItemDisplayST.ShowShortcut = ((bool)(resources.GetObject("menuItemDisplayST.ShowShortcut")));
            this.menuItemDisplayST.Text = resources.GetString("menuItemDisplayST.Text");
            this.menuItemDisplayST.Visible = ((bool)(resources.GetObject("menuItemDisplayST.Visible")));
            this.menuItemDisplayST.Click += new System.EventHandler(this.OnDisplayAsST);
            // 
            // menuItemDisplayXML
            // 
            this.menuItemDisplayXML.Enabled = ((bool)(resources.GetObject("menuItemDisplayXML.Enabled")));
            this.menuItemDisplayXML.Index = 1;
            this.menuItemDisplayXML.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDisplayXML.Shortcut")));
            this.menuItemDisplayXML.ShowShortcut = ((bool)(resources.GetObject("menuItemDisplayXML.ShowShortcut")));
            this.menuItemDisplayXML.Text = resources.GetString("menuItemDisplayXML.Text");
            this.menuItemDisplayXML.Visible = ((bool)(resources.GetObject("menuItemDisplayXML.Visible")));
            this.menuItemDisplayXML.Click += new System.EventHandler(this.OnDisplayXML);
            // 
            // menuItem42
            // 
            this.menuItem42.Enabled = ((bool)(resources.GetObject("menuItem42.Enabled")));
            this.menuItem42.Index = 28;
            this.menuItem42.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemUndo,
            this.menuItemRedo,
            this.menuItemValidateSFC,
            this.menuItem18,
            this.menuItemSnapToGrid,
            this.menuItemActionEditor});
            this.menuItem42.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem42.Shortcut")));
            this.menuItem42.ShowShortcut = ((bool)(resources.GetObject("menuItem42.ShowShortcut")));
            this.menuItem42.Text = resources.GetString("menuItem42.Text");
            this.menuItem42.Visible = ((bool)(resources.GetObject("menuItem42.Visible")));
            // 
            // menuItemUndo
            // 
            this.menuItemUndo.Enabled = ((bool)(resources.GetObject("menuItemUndo.Enabled")));
            this.menuItemUndo.Index = 0;
            this.menuItemUndo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemUndo.Shortcut")));
            this.menuItemUndo.ShowShortcut = ((bool)(resources.GetObject("menuItemUndo.ShowShortcut")));
            this.menuItemUndo.Text = resources.GetString("menuItemUndo.Text");
            this.menuItemUndo.Visible = ((bool)(resources.GetObject("menuItemUndo.Visible")));
            this.menuItemUndo.Click += new System.EventHandler(this.OnUndo);
            // 
            // menuItemRedo
            // 
            this.menuItemRedo.Enabled = ((bool)(resources.GetObject("menuItemRedo.Enabled")));
            this.menuItemRedo.Index = 1;
            this.menuItemRedo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRedo.Shortcut")));
            this.menuItemRedo.ShowShortcut = ((bool)(resources.GetObject("menuItemRedo.ShowShortcut")));
            this.menuItemRedo.Text = resources.GetString("menuItemRedo.Text");
            this.menuItemRedo.Visible = ((bool)(resources.GetObject("menuItemRedo.Visible")));
            this.menuItemRedo.Click += new System.EventHandler(this.OnRedo);
            // 
            // menuItemValidateSFC
            // 
            this.menuItemValidateSFC.Enabled = ((bool)(resources.GetObject("menuItemValidateSFC.Enabled")));
            this.menuItemValidateSFC.Index = 2;
            this.menuItemValidateSFC.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemValidateSFC.Shortcut")));
            this.menuItemValidateSFC.ShowShortcut = ((bool)(resources.GetObject("menuItemValidateSFC.ShowShortcut")));
            this.menuItemValidateSFC.Text = resources.GetString("menuItemValidateSFC.Text");
            this.menuItemValidateSFC.Visible = ((bool)(resources.GetObject("menuItemValidateSFC.Visible")));
            this.menuItemValidateSFC.Click += new System.EventHandler(this.ValidateSFC_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Enabled = ((bool)(resources.GetObject("menuItem18.Enabled")));
            this.menuItem18.Index = 3;
            this.menuItem18.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAutoEditNewElements,
            this.menuItem28,
            this.menuItemShowNewTransNames,
            this.menuItemAutoShowTransNames,
            this.menuItemValidateEditedTransitions,
            this.menuItemABDblClickEditActions});
            this.menuItem18.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem18.Shortcut")));
            this.menuItem18.ShowShortcut = ((bool)(resources.GetObject("menuItem18.ShowShortcut")));
            this.menuItem18.Text = resources.GetString("menuItem18.Text");
            this.menuItem18.Visible = ((bool)(resources.GetObject("menuItem18.Visible")));
            // 
            // menuItemAutoEditNewElements
            // 
            this.menuItemAutoEditNewElements.Enabled = ((bool)(resources.GetObject("menuItemAutoEditNewElements.Enabled")));
            this.menuItemAutoEditNewElements.Index = 0;
            this.menuItemAutoEditNewElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAutoEditNewElements.Shortcut")));
            this.menuItemAutoEditNewElements.ShowShortcut = ((bool)(resources.GetObject("menuItemAutoEditNewElements.ShowShortcut")));
            this.menuItemAutoEditNewElements.Text = resources.GetString("menuItemAutoEditNewElements.Text");
            this.menuItemAutoEditNewElements.Visible = ((bool)(resources.GetObject("menuItemAutoEditNewElements.Visible")));
            this.menuItemAutoEditNewElements.Click += new System.EventHandler(this.OnAutoEditNewElements);
            // 
            // menuItem28
            // 
            this.menuItem28.Enabled = ((bool)(resources.GetObject("menuItem28.Enabled")));
            this.menuItem28.Index = 1;
            this.menuItem28.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem28.Shortcut")));
            this.menuItem28.ShowShortcut = ((bool)(resources.GetObject("menuItem28.ShowShortcut")));
            this.menuItem28.Text = resources.GetString("menuItem28.Text");
            this.menuItem28.Visible = ((bool)(resources.GetObject("menuItem28.Visible")));
            // 
            // menuItemShowNewTransNames
            // 
            this.menuItemShowNewTransNames.Enabled = ((bool)(resources.GetObject("menuItemShowNewTransNames.Enabled")));
            this.menuItemShowNewTransNames.Index = 2;
            this.menuItemShowNewTransNames.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemShowNewTransNames.Shortcut")));
            this.menuItemShowNewTransNames.ShowShortcut = ((bool)(resources.GetObject("menuItemShowNewTransNames.ShowShortcut")));
            this.menuItemShowNewTransNames.Text = resources.GetString("menuItemShowNewTransNames.Text");
            this.menuItemShowNewTransNames.Visible = ((bool)(resources.GetObject("menuItemShowNewTransNames.Visible")));
            this.menuItemShowNewTransNames.Click += new System.EventHandler(this.menuItemShowNewTransNames_Click);
            // 
            // menuItemAutoShowTransNames
            // 
            this.menuItemAutoShowTransNames.Enabled = ((bool)(resources.GetObject("menuItemAutoShowTransNames.Enabled")));
            this.menuItemAutoShowTransNames.Index = 3;
            this.menuItemAutoShowTransNames.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAutoShowTransNames.Shortcut")));
            this.menuItemAutoShowTransNames.ShowShortcut = ((bool)(resources.GetObject("menuItemAutoShowTransNames.ShowShortcut")));
            this.menuItemAutoShowTransNames.Text = resources.GetString("menuItemAutoShowTransNames.Text");
            this.menuItemAutoShowTransNames.Visible = ((bool)(resources.GetObject("menuItemAutoShowTransNames.Visible")));
            this.menuItemAutoShowTransNames.Click += new System.EventHandler(this.menuItemAutoShowTransNames_Click);
            // 
            // menuItemValidateEditedTransitions
            // 
            this.menuItemValidateEditedTransitions.Enabled = ((bool)(resources.GetObject("menuItemValidateEditedTransitions.Enabled")));
            this.menuItemValidateEditedTransitions.Index = 4;
            this.menuItemValidateEditedTransitions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemValidateEditedTransitions.Shortcut")));
            this.menuItemValidateEditedTransitions.ShowShortcut = ((bool)(resources.GetObject("menuItemValidateEditedTransitions.ShowShortcut")));
            this.menuItemValidateEditedTransitions.Text = resources.GetString("menuItemValidateEditedTransitions.Text");
            this.menuItemValidateEditedTransitions.Visible = ((bool)(resources.GetObject("menuItemValidateEditedTransitions.Visible")));
            this.menuItemValidateEditedTransitions.Click += new System.EventHandler(this.menuItemValidateEditedTransitions_Click);
            // 
            // menuItemABDblClickEditActions
            // 
            this.menuItemABDblClickEditActions.Enabled = ((bool)(resources.GetObject("menuItemABDblClickEditActions.Enabled")));
            this.menuItemABDblClickEditActions.Index = 5;
            this.menuItemABDblClickEditActions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemABDblClickEditActions.Shortcut")));
            this.menuItemABDblClickEditActions.ShowShortcut = ((bool)(resources.GetObject("menuItemABDblClickEditActions.ShowShortcut")));
            this.menuItemABDblClickEditActions.Text = resources.GetString("menuItemABDblClickEditActions.Text");
            this.menuItemABDblClickEditActions.Visible = ((bool)(resources.GetObject("menuItemABDblClickEditActions.Visible")));
            this.menuItemABDblClickEditActions.Click += new System.EventHandler(this.menuItemABDblClickEditActions_Click);
            // 
            // menuItemSnapToGrid
            // 
            this.menuItemSnapToGrid.Enabled = ((bool)(resources.GetObject("menuItemSnapToGrid.Enabled")));
            this.menuItemSnapToGrid.Index = 4;
            this.menuItemSnapToGrid.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSnapToGrid.Shortcut")));
            this.menuItemSnapToGrid.ShowShortcut = ((bool)(resources.GetObject("menuItemSnapToGrid.ShowShortcut")));
            this.menuItemSnapToGrid.Text = resources.GetString("menuItemSnapToGrid.Text");
            this.menuItemSnapToGrid.Visible = ((bool)(resources.GetObject("menuItemSnapToGrid.Visible")));
            this.menuItemSnapToGrid.Click += new System.EventHandler(this.menuItemSnapToGrid_Click);
            // 
            // menuItemActionEditor
            // 
            this.menuItemActionEditor.Enabled = ((bool)(resources.GetObject("menuItemActionEditor.Enabled")));
            this.menuItemActionEditor.Index = 5;
            this.menuItemActionEditor.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionEditor.Shortcut")));
            this.menuItemActionEditor.ShowShortcut = ((bool)(resources.GetObject("menuItemActionEditor.ShowShortcut")));
            this.menuItemActionEditor.Text = resources.GetString("menuItemActionEditor.Text");
            this.menuItemActionEditor.Visible = ((bool)(resources.GetObject("menuItemActionEditor.Visible")));
            this.menuItemActionEditor.Click += new System.EventHandler(this.menuItemOpenActionDef_Click);
            // 
            // contextMenuStep
            // 
            this.contextMenuStep.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStepEditName,
            this.menuItem70,
            this.menuItem57,
            this.menuItem49,
            this.menuItemStepAddActionBody,
            this.menuItemStepShowActions,
            this.menuItem6,
            this.menuItemStepTransitionStep,
            this.menuItemStepTransition,
            this.menuItemStepInsertSTAbove,
            this.menuItemStepInsertTAbove,
            this.menuItem45,
            this.menuItemStepDivergence,
            this.menuItemStepSSConvergence,
            this.menuItem106,
            this.menuItem46,
            this.menuItem128,
            this.menuItemStepOpenSubchartDef,
            this.menuItem67,
            this.menuItemStepCut,
            this.menuItemStepCopy,
            this.menuItemStepPaste,
            this.menuItemStepDelete,
            this.menuItem37,
            this.menuItemStepTidyElements,
            this.menuItemStepActionEditor});
            this.contextMenuStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuStep.RightToLeft")));
            this.contextMenuStep.Popup += new System.EventHandler(this.OnContextMenuStepPopup);
            // 
            // menuItemStepEditName
            // 
            this.menuItemStepEditName.Enabled = ((bool)(resources.GetObject("menuItemStepEditName.Enabled")));
            this.menuItemStepEditName.Index = 0;
            this.menuItemStepEditName.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepEditName.Shortcut")));
            this.menuItemStepEditName.ShowShortcut = ((bool)(resources.GetObject("menuItemStepEditName.ShowShortcut")));
            this.menuItemStepEditName.Text = resources.GetString("menuItemStepEditName.Text");
            this.menuItemStepEditName.Visible = ((bool)(resources.GetObject("menuItemStepEditName.Visible")));
            this.menuItemStepEditName.Click += new System.EventHandler(this.OnEditStepName);
            // 
            // menuItem70
            // 
            this.menuItem70.Enabled = ((bool)(resources.GetObject("menuItem70.Enabled")));
            this.menuItem70.Index = 1;
            this.menuItem70.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStepNormalStep,
            this.menuItemStepInitialStep,
            this.menuItemStepEntryStep,
            this.menuItemStepReturnStep});
            this.menuItem70.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem70.Shortcut")));
            this.menuItem70.ShowShortcut = ((bool)(resources.GetObject("menuItem70.ShowShortcut")));
            this.menuItem70.Text = resources.GetString("menuItem70.Text");
            this.menuItem70.Visible = ((bool)(resources.GetObject("menuItem70.Visible")));
            // 
            // menuItemStepNormalStep
            // 
            this.menuItemStepNormalStep.Enabled = ((bool)(resources.GetObject("menuItemStepNormalStep.Enabled")));
            this.menuItemStepNormalStep.Index = 0;
            this.menuItemStepNormalStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepNormalStep.Shortcut")));
            this.menuItemStepNormalStep.ShowShortcut = ((bool)(resources.GetObject("menuItemStepNormalStep.ShowShortcut")));
            this.menuItemStepNormalStep.Text = resources.GetString("menuItemStepNormalStep.Text");
            this.menuItemStepNormalStep.Visible = ((bool)(resources.GetObject("menuItemStepNormalStep.Visible")));
            this.menuItemStepNormalStep.Click += new System.EventHandler(this.OnNormalStep);
            // 
            // menuItemStepInitialStep
            // 
            this.menuItemStepInitialStep.Enabled = ((bool)(resources.GetObject("menuItemStepInitialStep.Enabled")));
            this.menuItemStepInitialStep.Index = 1;
            this.menuItemStepInitialStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepInitialStep.Shortcut")));
            this.menuItemStepInitialStep.ShowShortcut = ((bool)(resources.GetObject("menuItemStepInitialStep.ShowShortcut")));
            this.menuItemStepInitialStep.Text = resources.GetString("menuItemStepInitialStep.Text");
            this.menuItemStepInitialStep.Visible = ((bool)(resources.GetObject("menuItemStepInitialStep.Visible")));
            this.menuItemStepInitialStep.Click += new System.EventHandler(this.OnInitialStep);
            // 
            // menuItemStepEntryStep
            // 
            this.menuItemStepEntryStep.Enabled = ((bool)(resources.GetObject("menuItemStepEntryStep.Enabled")));
            this.menuItemStepEntryStep.Index = 2;
            this.menuItemStepEntryStep.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStepEntryStep.Shortcut")));
            this.menuItemStepEntryStep.ShowShortcut = ((bool)(resources.GetObject("menuItemStepEntryStep.ShowShortcut")));
            this.menuItemStepEntryStep.Text = resources.GetString("menuItemStepEntryStep.Text");
            this.menuItemStepEntryStep.Visible = ((bool)(resources.GetObject("menuItemStepEntryStep.Visible")));
            this.menuItemStepEntryStep.Click += new System.EventHandler(this.OnEntryStep);
            // 
            // menuItemStepReturnStep
            // 
            this.menuItemStepReturnStep.Enabled = ((bool)(resources.GetObject("menuItemStepReturnStep.Enabled")));
            this.menuItemStepReturnStep.Index = 3;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
		}
	}
#endregion
}
