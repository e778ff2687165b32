/*
 * Continues the control's designer setup, reading menu, combo box, button and spin-box settings
 * from resources and wiring their event handlers.
 */
namespace SFCEditor
{
	using System;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Text;
	using System.Data;
	
    public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
    {
        /// <summary>
        /// It ends with EndInit on SpinButton and ResumeLayout, so the matching BeginInit and
        /// SuspendLayout calls must run before it.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SFCEditorControl));
            this.menuItemActionCopy.Text = resources.GetString("menuItemActionCopy.Text");
            this.menuItemActionCopy.Visible = ((bool)(resources.GetObject("menuItemActionCopy.Visible")));
            this.menuItemActionCopy.Click += new System.EventHandler(this.OnEditCopy);
            this.menuItemActionPaste.Enabled = ((bool)(resources.GetObject("menuItemActionPaste.Enabled")));
            this.menuItemActionPaste.Index = 13;
            this.menuItemActionPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionPaste.Shortcut")));
            this.menuItemActionPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemActionPaste.ShowShortcut")));
            this.menuItemActionPaste.Text = resources.GetString("menuItemActionPaste.Text");
            this.menuItemActionPaste.Visible = ((bool)(resources.GetObject("menuItemActionPaste.Visible")));
            this.menuItemActionPaste.Click += new System.EventHandler(this.OnEditPaste);
            this.menuItemActionDelete.Enabled = ((bool)(resources.GetObject("menuItemActionDelete.Enabled")));
            this.menuItemActionDelete.Index = 14;
            this.menuItemActionDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemActionDelete.Shortcut")));
            this.menuItemActionDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemActionDelete.ShowShortcut")));
            this.menuItemActionDelete.Text = resources.GetString("menuItemActionDelete.Text");
            this.menuItemActionDelete.Visible = ((bool)(resources.GetObject("menuItemActionDelete.Visible")));
            this.menuItemActionDelete.Click += new System.EventHandler(this.OnEditDelete);
            this.menuItemEditActionBody.Enabled = ((bool)(resources.GetObject("menuItemEditActionBody.Enabled")));
            this.menuItemEditActionBody.Index = 15;
            this.menuItemEditActionBody.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemEditActionBody.Shortcut")));
            this.menuItemEditActionBody.ShowShortcut = ((bool)(resources.GetObject("menuItemEditActionBody.ShowShortcut")));
            this.menuItemEditActionBody.Text = resources.GetString("menuItemEditActionBody.Text");
            this.menuItemEditActionBody.Visible = ((bool)(resources.GetObject("menuItemEditActionBody.Visible")));
            this.menuItemEditActionBody.Click += new System.EventHandler(this.menuItemOpenActionDef_Click);
            this.menuItemDisplayABodyOnDiagram.Enabled = ((bool)(resources.GetObject("menuItemDisplayABodyOnDiagram.Enabled")));
            this.menuItemDisplayABodyOnDiagram.Index = 16;
            this.menuItemDisplayABodyOnDiagram.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDisplayABodyOnDiagram.Shortcut")));
            this.menuItemDisplayABodyOnDiagram.ShowShortcut = ((bool)(resources.GetObject("menuItemDisplayABodyOnDiagram.ShowShortcut")));
            this.menuItemDisplayABodyOnDiagram.Text = resources.GetString("menuItemDisplayABodyOnDiagram.Text");
            this.menuItemDisplayABodyOnDiagram.Visible = ((bool)(resources.GetObject("menuItemDisplayABodyOnDiagram.Visible")));
            this.comboBox1.AccessibleDescription = resources.GetString("comboBox1.AccessibleDescription");
            this.comboBox1.AccessibleName = resources.GetString("comboBox1.AccessibleName");
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBox1.Anchor")));
            this.comboBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBox1.BackgroundImage")));
            this.comboBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBox1.Dock")));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = ((bool)(resources.GetObject("comboBox1.Enabled")));
            this.comboBox1.Font = ((System.Drawing.Font)(resources.GetObject("comboBox1.Font")));
            this.comboBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBox1.ImeMode")));
            this.comboBox1.IntegralHeight = ((bool)(resources.GetObject("comboBox1.IntegralHeight")));
            this.comboBox1.ItemHeight = ((int)(resources.GetObject("comboBox1.ItemHeight")));
            this.comboBox1.Location = ((System.Drawing.Point)(resources.GetObject("comboBox1.Location")));
            this.comboBox1.MaxDropDownItems = ((int)(resources.GetObject("comboBox1.MaxDropDownItems")));
            this.comboBox1.MaxLength = ((int)(resources.GetObject("comboBox1.MaxLength")));
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBox1.RightToLeft")));
            this.comboBox1.Size = ((System.Drawing.Size)(resources.GetObject("comboBox1.Size")));
            this.comboBox1.Sorted = true;
            this.comboBox1.TabIndex = ((int)(resources.GetObject("comboBox1.TabIndex")));
            this.comboBox1.Text = resources.GetString("comboBox1.Text");
            this.comboBox1.Visible = ((bool)(resources.GetObject("comboBox1.Visible")));
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            this.comboBox1.DoubleClick += new System.EventHandler(this.comboBox1_DoubleClick);
            this.comboBox1.TextChanged += new System.EventHandler(this.comboBox1_TextChanged);
            this.comboBox1.ValueMemberChanged += new System.EventHandler(this.comboBox1_ValueMemberChanged);
            this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            this.contextMenuMultiple.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.menuItemMultiCut,
																								 this.menuItemMultiCopy,
																								 this.menuItemMultiPaste,
																								 this.menuItemMultiDelete,
																								 this.menuItem40,
																								 this.menuItemMultiTidyElements,
																								 this.menuItemTidySelectedElements,
																								 this.menuItemMultiExportToXML,
																								 this.menuItemMultiImportFromXml});
            this.contextMenuMultiple.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuMultiple.RightToLeft")));
            this.contextMenuMultiple.Popup += new System.EventHandler(this.contextMenuMultiple_Popup);
            this.menuItemMultiCut.Enabled = ((bool)(resources.GetObject("menuItemMultiCut.Enabled")));
            this.menuItemMultiCut.Index = 0;
            this.menuItemMultiCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMultiCut.Shortcut")));
            this.menuItemMultiCut.ShowShortcut = ((bool)(resources.GetObject("menuItemMultiCut.ShowShortcut")));
            this.menuItemMultiCut.Text = resources.GetString("menuItemMultiCut.Text");
            this.menuItemMultiCut.Visible = ((bool)(resources.GetObject("menuItemMultiCut.Visible")));
            this.menuItemMultiCut.Click += new System.EventHandler(this.OnEditCut);
            this.menuItemMultiCopy.Enabled = ((bool)(resources.GetObject("menuItemMultiCopy.Enabled")));
            this.menuItemMultiCopy.Index = 1;
            this.menuItemMultiCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMultiCopy.Shortcut")));
            this.menuItemMultiCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemMultiCopy.ShowShortcut")));
            this.menuItemMultiCopy.Text = resources.GetString("menuItemMultiCopy.Text");
            this.menuItemMultiCopy.Visible = ((bool)(resources.GetObject("menuItemMultiCopy.Visible")));
            this.menuItemMultiCopy.Click += new System.EventHandler(this.OnEditCopy);
            this.menuItemMultiPaste.Enabled = ((bool)(resources.GetObject("menuItemMultiPaste.Enabled")));
            this.menuItemMultiPaste.Index = 2;
            this.menuItemMultiPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMultiPaste.Shortcut")));
            this.menuItemMultiPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemMultiPaste.ShowShortcut")));
            this.menuItemMultiPaste.Text = resources.GetString("menuItemMultiPaste.Text");
            this.menuItemMultiPaste.Visible = ((bool)(resources.GetObject("menuItemMultiPaste.Visible")));
            this.menuItemMultiPaste.Click += new System.EventHandler(this.OnEditPaste);
            this.menuItemMultiDelete.Enabled = ((bool)(resources.GetObject("menuItemMultiDelete.Enabled")));
            this.menuItemMultiDelete.Index = 3;
            this.menuItemMultiDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMultiDelete.Shortcut")));
            this.menuItemMultiDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemMultiDelete.ShowShortcut")));
            this.menuItemMultiDelete.Text = resources.GetString("menuItemMultiDelete.Text");
            this.menuItemMultiDelete.Visible = ((bool)(resources.GetObject("menuItemMultiDelete.Visible")));
            this.menuItemMultiDelete.Click += new System.EventHandler(this.OnEditDelete);
            this.menuItem40.Enabled = ((bool)(resources.GetObject("menuItem40.Enabled")));
            this.menuItem40.Index = 4;
            this.menuItem40.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem40.Shortcut")));
            this.menuItem40.ShowShortcut = ((bool)(resources.GetObject("menuItem40.ShowShortcut")));
            this.menuItem40.Text = resources.GetString("menuItem40.Text");
            this.menuItem40.Visible = ((bool)(resources.GetObject("menuItem40.Visible")));
            this.menuItemMultiTidyElements.Enabled = ((bool)(resources.GetObject("menuItemMultiTidyElements.Enabled")));
            this.menuItemMultiTidyElements.Index = 5;
            this.menuItemMultiTidyElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMultiTidyElements.Shortcut")));
            this.menuItemMultiTidyElements.ShowShortcut = ((bool)(resources.GetObject("menuItemMultiTidyElements.ShowShortcut")));
            this.menuItemMultiTidyElements.Text = resources.GetString("menuItemMultiTidyElements.Text");
            this.menuItemMultiTidyElements.Visible = ((bool)(resources.GetObject("menuItemMultiTidyElements.Visible")));
            this.menuItemMultiTidyElements.Click += new System.EventHandler(this.TidyElementPositions_Click);
            this.menuItemTidySelectedElements.Enabled = ((bool)(resources.GetObject("menuItemTidySelectedElements.Enabled")));
            this.menuItemTidySelectedElements.Index = 6;
            this.menuItemTidySelectedElements.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemTidySelectedElements.Shortcut")));
            this.menuItemTidySelectedElements.ShowShortcut = ((bool)(resources.GetObject("menuItemTidySelectedElements.ShowShortcut")));
            this.menuItemTidySelectedElements.Text = resources.GetString("menuItemTidySelectedElements.Text");
            this.menuItemTidySelectedElements.Visible = ((bool)(resources.GetObject("menuItemTidySelectedElements.Visible")));
            this.menuItemTidySelectedElements.Click += new System.EventHandler(this.TidySelectedElements_Click);
            this.menuItemMultiExportToXML.Enabled = ((bool)(resources.GetObject("menuItemMultiExportToXML.Enabled")));
            this.menuItemMultiExportToXML.Index = 7;
            this.menuItemMultiExportToXML.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMultiExportToXML.Shortcut")));
            this.menuItemMultiExportToXML.ShowShortcut = ((bool)(resources.GetObject("menuItemMultiExportToXML.ShowShortcut")));
            this.menuItemMultiExportToXML.Text = resources.GetString("menuItemMultiExportToXML.Text");
            this.menuItemMultiExportToXML.Visible = ((bool)(resources.GetObject("menuItemMultiExportToXML.Visible")));
            this.menuItemMultiExportToXML.Click += new System.EventHandler(this.OnExportToXML);
            this.menuItemMultiImportFromXml.Enabled = ((bool)(resources.GetObject("menuItemMultiImportFromXml.Enabled")));
            this.menuItemMultiImportFromXml.Index = 8;
            this.menuItemMultiImportFromXml.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemMultiImportFromXml.Shortcut")));
            this.menuItemMultiImportFromXml.ShowShortcut = ((bool)(resources.GetObject("menuItemMultiImportFromXml.ShowShortcut")));
            this.menuItemMultiImportFromXml.Text = resources.GetString("menuItemMultiImportFromXml.Text");
            this.menuItemMultiImportFromXml.Visible = ((bool)(resources.GetObject("menuItemMultiImportFromXml.Visible")));
            this.menuItemMultiImportFromXml.Click += new System.EventHandler(this.OnImportFromXML);
            this.button1.AccessibleDescription = resources.GetString("button1.AccessibleDescription");
            this.button1.AccessibleName = resources.GetString("button1.AccessibleName");
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("button1.Anchor")));
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("button1.Dock")));
            this.button1.Enabled = ((bool)(resources.GetObject("button1.Enabled")));
            this.button1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("button1.FlatStyle")));
            this.button1.Font = ((System.Drawing.Font)(resources.GetObject("button1.Font")));
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button1.ImageAlign")));
            this.button1.ImageIndex = ((int)(resources.GetObject("button1.ImageIndex")));
            this.button1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("button1.ImeMode")));
            this.button1.Location = ((System.Drawing.Point)(resources.GetObject("button1.Location")));
            this.button1.Name = "button1";
            this.button1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("button1.RightToLeft")));
            this.button1.Size = ((System.Drawing.Size)(resources.GetObject("button1.Size")));
            this.button1.TabIndex = ((int)(resources.GetObject("button1.TabIndex")));
            this.button1.Text = resources.GetString("button1.Text");
            this.button1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("button1.TextAlign")));
            this.button1.Visible = ((bool)(resources.GetObject("button1.Visible")));
            this.button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button1_MouseDown);
            this.contextMenuOnlineNoSelection.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										  this.menuItemOnlineNoSelOnlineEdit,
																										  this.menuItem71,
																										  this.menuItemOnlineNoSelShowAllAB,
																										  this.menuItemOnlineNoSelHideAllAB,
																										  this.menuItem73,
																										  this.menuItemOnlineNoSelTidyAll});
            this.contextMenuOnlineNoSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuOnlineNoSelection.RightToLeft")));
            this.menuItemOnlineNoSelOnlineEdit.Enabled = ((bool)(resources.GetObject("menuItemOnlineNoSelOnlineEdit.Enabled")));
            this.menuItemOnlineNoSelOnlineEdit.Index = 0;
            this.menuItemOnlineNoSelOnlineEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										  this.menuItemOnlineNoSelOEBegin,
																										  this.menuItemOnlineNoSelOESend,
																										  this.menuItemOnlineNoSelOECancel});
            this.menuItemOnlineNoSelOnlineEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineNoSelOnlineEdit.Shortcut")));
            this.menuItemOnlineNoSelOnlineEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineNoSelOnlineEdit.ShowShortcut")));
            this.menuItemOnlineNoSelOnlineEdit.Text = resources.GetString("menuItemOnlineNoSelOnlineEdit.Text");
            this.menuItemOnlineNoSelOnlineEdit.Visible = ((bool)(resources.GetObject("menuItemOnlineNoSelOnlineEdit.Visible")));
            this.menuItemOnlineNoSelOEBegin.Enabled = ((bool)(resources.GetObject("menuItemOnlineNoSelOEBegin.Enabled")));
            this.menuItemOnlineNoSelOEBegin.Index = 0;
            this.menuItemOnlineNoSelOEBegin.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineNoSelOEBegin.Shortcut")));
            this.menuItemOnlineNoSelOEBegin.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineNoSelOEBegin.ShowShortcut")));
            this.menuItemOnlineNoSelOEBegin.Text = resources.GetString("menuItemOnlineNoSelOEBegin.Text");
            this.menuItemOnlineNoSelOEBegin.Visible = ((bool)(resources.GetObject("menuItemOnlineNoSelOEBegin.Visible")));
            this.menuItemOnlineNoSelOEBegin.Click += new System.EventHandler(this.menuItemOnlineEditBegin_Click);
            this.menuItemOnlineNoSelOESend.Enabled = ((bool)(resources.GetObject("menuItemOnlineNoSelOESend.Enabled")));
            this.menuItemOnlineNoSelOESend.Index = 1;
            this.menuItemOnlineNoSelOESend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineNoSelOESend.Shortcut")));
            this.menuItemOnlineNoSelOESend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineNoSelOESend.ShowShortcut")));
            this.menuItemOnlineNoSelOESend.Text = resources.GetString("menuItemOnlineNoSelOESend.Text");
            this.menuItemOnlineNoSelOESend.Visible = ((bool)(resources.GetObject("menuItemOnlineNoSelOESend.Visible")));
            this.menuItemOnlineNoSelOESend.Click += new System.EventHandler(this.menuItemOnlineEditSend_Click);
            this.menuItemOnlineNoSelOECancel.Enabled = ((bool)(resources.GetObject("menuItemOnlineNoSelOECancel.Enabled")));
            this.menuItemOnlineNoSelOECancel.Index = 2;
            this.menuItemOnlineNoSelOECancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineNoSelOECancel.Shortcut")));
            this.menuItemOnlineNoSelOECancel.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineNoSelOECancel.ShowShortcut")));
            this.menuItemOnlineNoSelOECancel.Text = resources.GetString("menuItemOnlineNoSelOECancel.Text");
            this.menuItemOnlineNoSelOECancel.Visible = ((bool)(resources.GetObject("menuItemOnlineNoSelOECancel.Visible")));
            this.menuItemOnlineNoSelOECancel.Click += new System.EventHandler(this.menuItemOnlineEditCancel_Click);
            this.menuItem71.Enabled = ((bool)(resources.GetObject("menuItem71.Enabled")));
            this.menuItem71.Index = 1;
            this.menuItem71.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem71.Shortcut")));
            this.menuItem71.ShowShortcut = ((bool)(resources.GetObject("menuItem71.ShowShortcut")));
            this.menuItem71.Text = resources.GetString("menuItem71.Text");
            this.menuItem71.Visible = ((bool)(resources.GetObject("menuItem71.Visible")));
            this.menuItemOnlineNoSelShowAllAB.Enabled = ((bool)(resources.GetObject("menuItemOnlineNoSelShowAllAB.Enabled")));
            this.menuItemOnlineNoSelShowAllAB.Index = 2;
            this.menuItemOnlineNoSelShowAllAB.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineNoSelShowAllAB.Shortcut")));
            this.menuItemOnlineNoSelShowAllAB.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineNoSelShowAllAB.ShowShortcut")));
            this.menuItemOnlineNoSelShowAllAB.Text = resources.GetString("menuItemOnlineNoSelShowAllAB.Text");
            this.menuItemOnlineNoSelShowAllAB.Visible = ((bool)(resources.GetObject("menuItemOnlineNoSelShowAllAB.Visible")));
            this.menuItemOnlineNoSelShowAllAB.Click += new System.EventHandler(this.menuItemOnlineNoSelShowAllAB_Click);
            this.menuItemOnlineNoSelHideAllAB.Enabled = ((bool)(resources.GetObject("menuItemOnlineNoSelHideAllAB.Enabled")));
            this.menuItemOnlineNoSelHideAllAB.Index = 3;
            this.menuItemOnlineNoSelHideAllAB.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineNoSelHideAllAB.Shortcut")));
            this.menuItemOnlineNoSelHideAllAB.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineNoSelHideAllAB.ShowShortcut")));
            this.menuItemOnlineNoSelHideAllAB.Text = resources.GetString("menuItemOnlineNoSelHideAllAB.Text");
            this.menuItemOnlineNoSelHideAllAB.Visible = ((bool)(resources.GetObject("menuItemOnlineNoSelHideAllAB.Visible")));
            this.menuItemOnlineNoSelHideAllAB.Click += new System.EventHandler(this.menuItemOnlineNoSelHideAllAB_Click);
            this.menuItem73.Enabled = ((bool)(resources.GetObject("menuItem73.Enabled")));
            this.menuItem73.Index = 4;
            this.menuItem73.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem73.Shortcut")));
            this.menuItem73.ShowShortcut = ((bool)(resources.GetObject("menuItem73.ShowShortcut")));
            this.menuItem73.Text = resources.GetString("menuItem73.Text");
            this.menuItem73.Visible = ((bool)(resources.GetObject("menuItem73.Visible")));
            this.menuItemOnlineNoSelTidyAll.Enabled = ((bool)(resources.GetObject("menuItemOnlineNoSelTidyAll.Enabled")));
            this.menuItemOnlineNoSelTidyAll.Index = 5;
            this.menuItemOnlineNoSelTidyAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineNoSelTidyAll.Shortcut")));
            this.menuItemOnlineNoSelTidyAll.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineNoSelTidyAll.ShowShortcut")));
            this.menuItemOnlineNoSelTidyAll.Text = resources.GetString("menuItemOnlineNoSelTidyAll.Text");
            this.menuItemOnlineNoSelTidyAll.Visible = ((bool)(resources.GetObject("menuItemOnlineNoSelTidyAll.Visible")));
            this.menuItemOnlineNoSelTidyAll.Click += new System.EventHandler(this.menuItemOnlineNoSelTidyAll_Click);
            this.contextMenuOnlineStep.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.menuItemOnlineStepOnlineEdit,
																								   this.menuItem72,
																								   this.menuItemOnlineStepForce,
																								   this.menuItemOnlineStepSetTimerVal,
																								   this.menuItem76,
																								   this.menuItemOnlineStepOpenSubchartDef,
																								   this.menuItem78,
																								   this.menuItemOnlineStepShowAB,
																								   this.menuItem80,
																								   this.menuItemOnlineStepTidyDescend});
            this.contextMenuOnlineStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuOnlineStep.RightToLeft")));
            this.contextMenuOnlineStep.Popup += new System.EventHandler(this.contextMenuOnlineStep_Popup);
            this.menuItemOnlineStepOnlineEdit.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepOnlineEdit.Enabled")));
            this.menuItemOnlineStepOnlineEdit.Index = 0;
            this.menuItemOnlineStepOnlineEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										  this.menuItemOnlineStepOEBegin,
																										  this.menuItemOnlineStepOESend,
																										  this.menuItemOnlineStepOECancel});
            this.menuItemOnlineStepOnlineEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepOnlineEdit.Shortcut")));
            this.menuItemOnlineStepOnlineEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepOnlineEdit.ShowShortcut")));
            this.menuItemOnlineStepOnlineEdit.Text = resources.GetString("menuItemOnlineStepOnlineEdit.Text");
            this.menuItemOnlineStepOnlineEdit.Visible = ((bool)(resources.GetObject("menuItemOnlineStepOnlineEdit.Visible")));
            this.menuItemOnlineStepOEBegin.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepOEBegin.Enabled")));
            this.menuItemOnlineStepOEBegin.Index = 0;
            this.menuItemOnlineStepOEBegin.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepOEBegin.Shortcut")));
            this.menuItemOnlineStepOEBegin.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepOEBegin.ShowShortcut")));
            this.menuItemOnlineStepOEBegin.Text = resources.GetString("menuItemOnlineStepOEBegin.Text");
            this.menuItemOnlineStepOEBegin.Visible = ((bool)(resources.GetObject("menuItemOnlineStepOEBegin.Visible")));
            this.menuItemOnlineStepOEBegin.Click += new System.EventHandler(this.menuItemOnlineEditBegin_Click);
            this.menuItemOnlineStepOESend.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepOESend.Enabled")));
            this.menuItemOnlineStepOESend.Index = 1;
            this.menuItemOnlineStepOESend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepOESend.Shortcut")));
            this.menuItemOnlineStepOESend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepOESend.ShowShortcut")));
            this.menuItemOnlineStepOESend.Text = resources.GetString("menuItemOnlineStepOESend.Text");
            this.menuItemOnlineStepOESend.Visible = ((bool)(resources.GetObject("menuItemOnlineStepOESend.Visible")));
            this.menuItemOnlineStepOESend.Click += new System.EventHandler(this.menuItemOnlineEditSend_Click);
            this.menuItemOnlineStepOECancel.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepOECancel.Enabled")));
            this.menuItemOnlineStepOECancel.Index = 2;
            this.menuItemOnlineStepOECancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepOECancel.Shortcut")));
            this.menuItemOnlineStepOECancel.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepOECancel.ShowShortcut")));
            this.menuItemOnlineStepOECancel.Text = resources.GetString("menuItemOnlineStepOECancel.Text");
            this.menuItemOnlineStepOECancel.Visible = ((bool)(resources.GetObject("menuItemOnlineStepOECancel.Visible")));
            this.menuItemOnlineStepOECancel.Click += new System.EventHandler(this.menuItemOnlineEditCancel_Click);
            this.menuItem72.Enabled = ((bool)(resources.GetObject("menuItem72.Enabled")));
            this.menuItem72.Index = 1;
            this.menuItem72.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem72.Shortcut")));
            this.menuItem72.ShowShortcut = ((bool)(resources.GetObject("menuItem72.ShowShortcut")));
            this.menuItem72.Text = resources.GetString("menuItem72.Text");
            this.menuItem72.Visible = ((bool)(resources.GetObject("menuItem72.Visible")));
            this.menuItemOnlineStepForce.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepForce.Enabled")));
            this.menuItemOnlineStepForce.Index = 2;
            this.menuItemOnlineStepForce.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.menuItemOnlineStepForceOn,
																									 this.menuItemOnlineStepForceOff,
																									 this.menuItemOnlineStepForceCancel});
            this.menuItemOnlineStepForce.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepForce.Shortcut")));
            this.menuItemOnlineStepForce.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepForce.ShowShortcut")));
            this.menuItemOnlineStepForce.Text = resources.GetString("menuItemOnlineStepForce.Text");
            this.menuItemOnlineStepForce.Visible = ((bool)(resources.GetObject("menuItemOnlineStepForce.Visible")));
            this.menuItemOnlineStepForceOn.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepForceOn.Enabled")));
            this.menuItemOnlineStepForceOn.Index = 0;
            this.menuItemOnlineStepForceOn.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepForceOn.Shortcut")));
            this.menuItemOnlineStepForceOn.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepForceOn.ShowShortcut")));
            this.menuItemOnlineStepForceOn.Text = resources.GetString("menuItemOnlineStepForceOn.Text");
            this.menuItemOnlineStepForceOn.Visible = ((bool)(resources.GetObject("menuItemOnlineStepForceOn.Visible")));
            this.menuItemOnlineStepForceOn.Click += new System.EventHandler(this.menuItemOnlineStepForceOn_Click);
            this.menuItemOnlineStepForceOff.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepForceOff.Enabled")));
            this.menuItemOnlineStepForceOff.Index = 1;
            this.menuItemOnlineStepForceOff.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepForceOff.Shortcut")));
            this.menuItemOnlineStepForceOff.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepForceOff.ShowShortcut")));
            this.menuItemOnlineStepForceOff.Text = resources.GetString("menuItemOnlineStepForceOff.Text");
            this.menuItemOnlineStepForceOff.Visible = ((bool)(resources.GetObject("menuItemOnlineStepForceOff.Visible")));
            this.menuItemOnlineStepForceOff.Click += new System.EventHandler(this.menuItemOnlineStepForceOff_Click);
            this.menuItemOnlineStepForceCancel.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepForceCancel.Enabled")));
            this.menuItemOnlineStepForceCancel.Index = 2;
            this.menuItemOnlineStepForceCancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepForceCancel.Shortcut")));
            this.menuItemOnlineStepForceCancel.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepForceCancel.ShowShortcut")));
            this.menuItemOnlineStepForceCancel.Text = resources.GetString("menuItemOnlineStepForceCancel.Text");
            this.menuItemOnlineStepForceCancel.Visible = ((bool)(resources.GetObject("menuItemOnlineStepForceCancel.Visible")));
            this.menuItemOnlineStepForceCancel.Click += new System.EventHandler(this.menuItemOnlineStepForceCancel_Click);
            this.menuItemOnlineStepSetTimerVal.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepSetTimerVal.Enabled")));
            this.menuItemOnlineStepSetTimerVal.Index = 3;
            this.menuItemOnlineStepSetTimerVal.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepSetTimerVal.Shortcut")));
            this.menuItemOnlineStepSetTimerVal.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepSetTimerVal.ShowShortcut")));
            this.menuItemOnlineStepSetTimerVal.Text = resources.GetString("menuItemOnlineStepSetTimerVal.Text");
            this.menuItemOnlineStepSetTimerVal.Visible = ((bool)(resources.GetObject("menuItemOnlineStepSetTimerVal.Visible")));
            this.menuItemOnlineStepSetTimerVal.Click += new System.EventHandler(this.menuItemOnlineStepSetTimerVal_Click);
            this.menuItem76.Enabled = ((bool)(resources.GetObject("menuItem76.Enabled")));
            this.menuItem76.Index = 4;
            this.menuItem76.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem76.Shortcut")));
            this.menuItem76.ShowShortcut = ((bool)(resources.GetObject("menuItem76.ShowShortcut")));
            this.menuItem76.Text = resources.GetString("menuItem76.Text");
            this.menuItem76.Visible = ((bool)(resources.GetObject("menuItem76.Visible")));
            this.menuItemOnlineStepOpenSubchartDef.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepOpenSubchartDef.Enabled")));
            this.menuItemOnlineStepOpenSubchartDef.Index = 5;
            this.menuItemOnlineStepOpenSubchartDef.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepOpenSubchartDef.Shortcut")));
            this.menuItemOnlineStepOpenSubchartDef.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepOpenSubchartDef.ShowShortcut")));
            this.menuItemOnlineStepOpenSubchartDef.Text = resources.GetString("menuItemOnlineStepOpenSubchartDef.Text");
            this.menuItemOnlineStepOpenSubchartDef.Visible = ((bool)(resources.GetObject("menuItemOnlineStepOpenSubchartDef.Visible")));
            this.menuItemOnlineStepOpenSubchartDef.Click += new System.EventHandler(this.menuItemOnlineStepOpenSubchartDef_Click);
            this.menuItem78.Enabled = ((bool)(resources.GetObject("menuItem78.Enabled")));
            this.menuItem78.Index = 6;
            this.menuItem78.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem78.Shortcut")));
            this.menuItem78.ShowShortcut = ((bool)(resources.GetObject("menuItem78.ShowShortcut")));
            this.menuItem78.Text = resources.GetString("menuItem78.Text");
            this.menuItem78.Visible = ((bool)(resources.GetObject("menuItem78.Visible")));
            this.menuItemOnlineStepShowAB.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepShowAB.Enabled")));
            this.menuItemOnlineStepShowAB.Index = 7;
            this.menuItemOnlineStepShowAB.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepShowAB.Shortcut")));
            this.menuItemOnlineStepShowAB.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepShowAB.ShowShortcut")));
            this.menuItemOnlineStepShowAB.Text = resources.GetString("menuItemOnlineStepShowAB.Text");
            this.menuItemOnlineStepShowAB.Visible = ((bool)(resources.GetObject("menuItemOnlineStepShowAB.Visible")));
            this.menuItemOnlineStepShowAB.Click += new System.EventHandler(this.menuItemOnlineStepShowAB_Click);
            this.menuItem80.Enabled = ((bool)(resources.GetObject("menuItem80.Enabled")));
            this.menuItem80.Index = 8;
            this.menuItem80.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem80.Shortcut")));
            this.menuItem80.ShowShortcut = ((bool)(resources.GetObject("menuItem80.ShowShortcut")));
            this.menuItem80.Text = resources.GetString("menuItem80.Text");
            this.menuItem80.Visible = ((bool)(resources.GetObject("menuItem80.Visible")));
            this.menuItemOnlineStepTidyDescend.Enabled = ((bool)(resources.GetObject("menuItemOnlineStepTidyDescend.Enabled")));
            this.menuItemOnlineStepTidyDescend.Index = 9;
            this.menuItemOnlineStepTidyDescend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineStepTidyDescend.Shortcut")));
            this.menuItemOnlineStepTidyDescend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineStepTidyDescend.ShowShortcut")));
            this.menuItemOnlineStepTidyDescend.Text = resources.GetString("menuItemOnlineStepTidyDescend.Text");
            this.menuItemOnlineStepTidyDescend.Visible = ((bool)(resources.GetObject("menuItemOnlineStepTidyDescend.Visible")));
            this.menuItemOnlineStepTidyDescend.Click += new System.EventHandler(this.menuItemOnlineTidyDescend_Click);
            this.contextMenuOnlineTransition.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										 this.menuItemOnlineTransOnlineEdit,
																										 this.menuItem74,
																										 this.menuItemOnlineTransForce,
																										 this.menuItem77,
																										 this.menuItemOnlineTransOpenTransDef,
																										 this.menuItem83,
																										 this.menuItemOnlineTransTidyDescend});
            this.contextMenuOnlineTransition.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuOnlineTransition.RightToLeft")));
            this.contextMenuOnlineTransition.Popup += new System.EventHandler(this.contextMenuOnlineTransition_Popup);
            this.menuItemOnlineTransOnlineEdit.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransOnlineEdit.Enabled")));
            this.menuItemOnlineTransOnlineEdit.Index = 0;
            this.menuItemOnlineTransOnlineEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										   this.menuItemOnlineTransOEBegin,
																										   this.menuItemOnlineTransOESend,
																										   this.menuItemOnlineTransOECancel});
            this.menuItemOnlineTransOnlineEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransOnlineEdit.Shortcut")));
            this.menuItemOnlineTransOnlineEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransOnlineEdit.ShowShortcut")));
            this.menuItemOnlineTransOnlineEdit.Text = resources.GetString("menuItemOnlineTransOnlineEdit.Text");
            this.menuItemOnlineTransOnlineEdit.Visible = ((bool)(resources.GetObject("menuItemOnlineTransOnlineEdit.Visible")));
            this.menuItemOnlineTransOEBegin.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransOEBegin.Enabled")));
            this.menuItemOnlineTransOEBegin.Index = 0;
            this.menuItemOnlineTransOEBegin.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransOEBegin.Shortcut")));
            this.menuItemOnlineTransOEBegin.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransOEBegin.ShowShortcut")));
            this.menuItemOnlineTransOEBegin.Text = resources.GetString("menuItemOnlineTransOEBegin.Text");
            this.menuItemOnlineTransOEBegin.Visible = ((bool)(resources.GetObject("menuItemOnlineTransOEBegin.Visible")));
            this.menuItemOnlineTransOEBegin.Click += new System.EventHandler(this.menuItemOnlineEditBegin_Click);
            this.menuItemOnlineTransOESend.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransOESend.Enabled")));
            this.menuItemOnlineTransOESend.Index = 1;
            this.menuItemOnlineTransOESend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransOESend.Shortcut")));
            this.menuItemOnlineTransOESend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransOESend.ShowShortcut")));
            this.menuItemOnlineTransOESend.Text = resources.GetString("menuItemOnlineTransOESend.Text");
            this.menuItemOnlineTransOESend.Visible = ((bool)(resources.GetObject("menuItemOnlineTransOESend.Visible")));
            this.menuItemOnlineTransOESend.Click += new System.EventHandler(this.menuItemOnlineEditSend_Click);
            this.menuItemOnlineTransOECancel.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransOECancel.Enabled")));
            this.menuItemOnlineTransOECancel.Index = 2;
            this.menuItemOnlineTransOECancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransOECancel.Shortcut")));
            this.menuItemOnlineTransOECancel.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransOECancel.ShowShortcut")));
            this.menuItemOnlineTransOECancel.Text = resources.GetString("menuItemOnlineTransOECancel.Text");
            this.menuItemOnlineTransOECancel.Visible = ((bool)(resources.GetObject("menuItemOnlineTransOECancel.Visible")));
            this.menuItemOnlineTransOECancel.Click += new System.EventHandler(this.menuItemOnlineEditCancel_Click);
            this.menuItem74.Enabled = ((bool)(resources.GetObject("menuItem74.Enabled")));
            this.menuItem74.Index = 1;
            this.menuItem74.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem74.Shortcut")));
            this.menuItem74.ShowShortcut = ((bool)(resources.GetObject("menuItem74.ShowShortcut")));
            this.menuItem74.Text = resources.GetString("menuItem74.Text");
            this.menuItem74.Visible = ((bool)(resources.GetObject("menuItem74.Visible")));
            this.menuItemOnlineTransForce.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransForce.Enabled")));
            this.menuItemOnlineTransForce.Index = 2;
            this.menuItemOnlineTransForce.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									  this.menuItemOnlineTransForceOn,
																									  this.menuItemOnlineTransForceOff,
																									  this.menuItemOnlineTransForceCancel});
            this.menuItemOnlineTransForce.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransForce.Shortcut")));
            this.menuItemOnlineTransForce.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransForce.ShowShortcut")));
            this.menuItemOnlineTransForce.Text = resources.GetString("menuItemOnlineTransForce.Text");
            this.menuItemOnlineTransForce.Visible = ((bool)(resources.GetObject("menuItemOnlineTransForce.Visible")));
            this.menuItemOnlineTransForceOn.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransForceOn.Enabled")));
            this.menuItemOnlineTransForceOn.Index = 0;
            this.menuItemOnlineTransForceOn.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransForceOn.Shortcut")));
            this.menuItemOnlineTransForceOn.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransForceOn.ShowShortcut")));
            this.menuItemOnlineTransForceOn.Text = resources.GetString("menuItemOnlineTransForceOn.Text");
            this.menuItemOnlineTransForceOn.Visible = ((bool)(resources.GetObject("menuItemOnlineTransForceOn.Visible")));
            this.menuItemOnlineTransForceOn.Click += new System.EventHandler(this.menuItemOnlineTransForceOn_Click);
            this.menuItemOnlineTransForceOff.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransForceOff.Enabled")));
            this.menuItemOnlineTransForceOff.Index = 1;
            this.menuItemOnlineTransForceOff.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransForceOff.Shortcut")));
            this.menuItemOnlineTransForceOff.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransForceOff.ShowShortcut")));
            this.menuItemOnlineTransForceOff.Text = resources.GetString("menuItemOnlineTransForceOff.Text");
            this.menuItemOnlineTransForceOff.Visible = ((bool)(resources.GetObject("menuItemOnlineTransForceOff.Visible")));
            this.menuItemOnlineTransForceOff.Click += new System.EventHandler(this.menuItemOnlineTransForceOff_Click);
            this.menuItemOnlineTransForceCancel.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransForceCancel.Enabled")));
            this.menuItemOnlineTransForceCancel.Index = 2;
            this.menuItemOnlineTransForceCancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransForceCancel.Shortcut")));
            this.menuItemOnlineTransForceCancel.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransForceCancel.ShowShortcut")));
            this.menuItemOnlineTransForceCancel.Text = resources.GetString("menuItemOnlineTransForceCancel.Text");
            this.menuItemOnlineTransForceCancel.Visible = ((bool)(resources.GetObject("menuItemOnlineTransForceCancel.Visible")));
            this.menuItemOnlineTransForceCancel.Click += new System.EventHandler(this.menuItemOnlineTransForceCancel_Click);
            this.menuItem77.Enabled = ((bool)(resources.GetObject("menuItem77.Enabled")));
            this.menuItem77.Index = 3;
            this.menuItem77.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem77.Shortcut")));
            this.menuItem77.ShowShortcut = ((bool)(resources.GetObject("menuItem77.ShowShortcut")));
            this.menuItem77.Text = resources.GetString("menuItem77.Text");
            this.menuItem77.Visible = ((bool)(resources.GetObject("menuItem77.Visible")));
            this.menuItemOnlineTransOpenTransDef.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransOpenTransDef.Enabled")));
            this.menuItemOnlineTransOpenTransDef.Index = 4;
            this.menuItemOnlineTransOpenTransDef.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransOpenTransDef.Shortcut")));
            this.menuItemOnlineTransOpenTransDef.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransOpenTransDef.ShowShortcut")));
            this.menuItemOnlineTransOpenTransDef.Text = resources.GetString("menuItemOnlineTransOpenTransDef.Text");
            this.menuItemOnlineTransOpenTransDef.Visible = ((bool)(resources.GetObject("menuItemOnlineTransOpenTransDef.Visible")));
            this.menuItemOnlineTransOpenTransDef.Click += new System.EventHandler(this.menuItemOnlineTransOpenTransDef_Click);
            this.menuItem83.Enabled = ((bool)(resources.GetObject("menuItem83.Enabled")));
            this.menuItem83.Index = 5;
            this.menuItem83.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem83.Shortcut")));
            this.menuItem83.ShowShortcut = ((bool)(resources.GetObject("menuItem83.ShowShortcut")));
            this.menuItem83.Text = resources.GetString("menuItem83.Text");
            this.menuItem83.Visible = ((bool)(resources.GetObject("menuItem83.Visible")));
            this.menuItemOnlineTransTidyDescend.Enabled = ((bool)(resources.GetObject("menuItemOnlineTransTidyDescend.Enabled")));
            this.menuItemOnlineTransTidyDescend.Index = 6;
            this.menuItemOnlineTransTidyDescend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineTransTidyDescend.Shortcut")));
            this.menuItemOnlineTransTidyDescend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineTransTidyDescend.ShowShortcut")));
            this.menuItemOnlineTransTidyDescend.Text = resources.GetString("menuItemOnlineTransTidyDescend.Text");
            this.menuItemOnlineTransTidyDescend.Visible = ((bool)(resources.GetObject("menuItemOnlineTransTidyDescend.Visible")));
            this.menuItemOnlineTransTidyDescend.Click += new System.EventHandler(this.menuItemOnlineTidyDescend_Click);
            this.contextMenuOnlineAction.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.menuItemOnlineActionOnlineEdit,
																									 this.menuItem75,
																									 this.menuItemOnlineActionOpenActionDef,
																									 this.menuItem84,
																									 this.menuItemOnlineActionDispInd});
            this.contextMenuOnlineAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuOnlineAction.RightToLeft")));
            this.contextMenuOnlineAction.Popup += new System.EventHandler(this.contextMenuOnlineAction_Popup);
            this.menuItemOnlineActionOnlineEdit.Enabled = ((bool)(resources.GetObject("menuItemOnlineActionOnlineEdit.Enabled")));
            this.menuItemOnlineActionOnlineEdit.Index = 0;
            this.menuItemOnlineActionOnlineEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										   this.menuItemOnlineActionOEBegin,
																										   this.menuItemOnlineActionOESend,
																										   this.menuItemOnlineActionOECancel});
            this.menuItemOnlineActionOnlineEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineActionOnlineEdit.Shortcut")));
            this.menuItemOnlineActionOnlineEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineActionOnlineEdit.ShowShortcut")));
            this.menuItemOnlineActionOnlineEdit.Text = resources.GetString("menuItemOnlineActionOnlineEdit.Text");
            this.menuItemOnlineActionOnlineEdit.Visible = ((bool)(resources.GetObject("menuItemOnlineActionOnlineEdit.Visible")));
            this.menuItemOnlineActionOEBegin.Enabled = ((bool)(resources.GetObject("menuItemOnlineActionOEBegin.Enabled")));
            this.menuItemOnlineActionOEBegin.Index = 0;
            this.menuItemOnlineActionOEBegin.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineActionOEBegin.Shortcut")));
            this.menuItemOnlineActionOEBegin.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineActionOEBegin.ShowShortcut")));
            this.menuItemOnlineActionOEBegin.Text = resources.GetString("menuItemOnlineActionOEBegin.Text");
            this.menuItemOnlineActionOEBegin.Visible = ((bool)(resources.GetObject("menuItemOnlineActionOEBegin.Visible")));
            this.menuItemOnlineActionOEBegin.Click += new System.EventHandler(this.menuItemOnlineEditBegin_Click);
            this.menuItemOnlineActionOESend.Enabled = ((bool)(resources.GetObject("menuItemOnlineActionOESend.Enabled")));
            this.menuItemOnlineActionOESend.Index = 1;
            this.menuItemOnlineActionOESend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineActionOESend.Shortcut")));
            this.menuItemOnlineActionOESend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineActionOESend.ShowShortcut")));
            this.menuItemOnlineActionOESend.Text = resources.GetString("menuItemOnlineActionOESend.Text");
            this.menuItemOnlineActionOESend.Visible = ((bool)(resources.GetObject("menuItemOnlineActionOESend.Visible")));
            this.menuItemOnlineActionOESend.Click += new System.EventHandler(this.menuItemOnlineEditSend_Click);
            this.menuItemOnlineActionOECancel.Enabled = ((bool)(resources.GetObject("menuItemOnlineActionOECancel.Enabled")));
            this.menuItemOnlineActionOECancel.Index = 2;
            this.menuItemOnlineActionOECancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineActionOECancel.Shortcut")));
            this.menuItemOnlineActionOECancel.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineActionOECancel.ShowShortcut")));
            this.menuItemOnlineActionOECancel.Text = resources.GetString("menuItemOnlineActionOECancel.Text");
            this.menuItemOnlineActionOECancel.Visible = ((bool)(resources.GetObject("menuItemOnlineActionOECancel.Visible")));
            this.menuItemOnlineActionOECancel.Click += new System.EventHandler(this.menuItemOnlineEditCancel_Click);
            this.menuItem75.Enabled = ((bool)(resources.GetObject("menuItem75.Enabled")));
            this.menuItem75.Index = 1;
            this.menuItem75.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem75.Shortcut")));
            this.menuItem75.ShowShortcut = ((bool)(resources.GetObject("menuItem75.ShowShortcut")));
            this.menuItem75.Text = resources.GetString("menuItem75.Text");
            this.menuItem75.Visible = ((bool)(resources.GetObject("menuItem75.Visible")));
            this.menuItemOnlineActionOpenActionDef.Enabled = ((bool)(resources.GetObject("menuItemOnlineActionOpenActionDef.Enabled")));
            this.menuItemOnlineActionOpenActionDef.Index = 2;
            this.menuItemOnlineActionOpenActionDef.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineActionOpenActionDef.Shortcut")));
            this.menuItemOnlineActionOpenActionDef.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineActionOpenActionDef.ShowShortcut")));
            this.menuItemOnlineActionOpenActionDef.Text = resources.GetString("menuItemOnlineActionOpenActionDef.Text");
            this.menuItemOnlineActionOpenActionDef.Visible = ((bool)(resources.GetObject("menuItemOnlineActionOpenActionDef.Visible")));
            this.menuItemOnlineActionOpenActionDef.Click += new System.EventHandler(this.menuItemOnlineActionOpenActionDef_Click);
            this.menuItem84.Enabled = ((bool)(resources.GetObject("menuItem84.Enabled")));
            this.menuItem84.Index = 3;
            this.menuItem84.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem84.Shortcut")));
            this.menuItem84.ShowShortcut = ((bool)(resources.GetObject("menuItem84.ShowShortcut")));
            this.menuItem84.Text = resources.GetString("menuItem84.Text");
            this.menuItem84.Visible = ((bool)(resources.GetObject("menuItem84.Visible")));
            this.menuItemOnlineActionDispInd.Enabled = ((bool)(resources.GetObject("menuItemOnlineActionDispInd.Enabled")));
            this.menuItemOnlineActionDispInd.Index = 4;
            this.menuItemOnlineActionDispInd.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineActionDispInd.Shortcut")));
            this.menuItemOnlineActionDispInd.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineActionDispInd.ShowShortcut")));
            this.menuItemOnlineActionDispInd.Text = resources.GetString("menuItemOnlineActionDispInd.Text");
            this.menuItemOnlineActionDispInd.Visible = ((bool)(resources.GetObject("menuItemOnlineActionDispInd.Visible")));
            this.menuItemOnlineActionDispInd.Click += new System.EventHandler(this.menuItemOnlineActionDispInd_Click);
            this.contextMenuOnlineCommonSelection.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																											  this.menuItemOnlineComOnlineEdit,
																											  this.menuItem66,
																											  this.menuItemOnlineComTidyDescend});
            this.contextMenuOnlineCommonSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuOnlineCommonSelection.RightToLeft")));
            this.menuItemOnlineComOnlineEdit.Enabled = ((bool)(resources.GetObject("menuItemOnlineComOnlineEdit.Enabled")));
            this.menuItemOnlineComOnlineEdit.Index = 0;
            this.menuItemOnlineComOnlineEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										   this.menuItemOnlineComOEBegin,
																										   this.menuItemOnlineComOESend,
																										   this.menuItemOnlineComOECancel});
            this.menuItemOnlineComOnlineEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineComOnlineEdit.Shortcut")));
            this.menuItemOnlineComOnlineEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineComOnlineEdit.ShowShortcut")));
            this.menuItemOnlineComOnlineEdit.Text = resources.GetString("menuItemOnlineComOnlineEdit.Text");
            this.menuItemOnlineComOnlineEdit.Visible = ((bool)(resources.GetObject("menuItemOnlineComOnlineEdit.Visible")));
            this.menuItemOnlineComOEBegin.Enabled = ((bool)(resources.GetObject("menuItemOnlineComOEBegin.Enabled")));
            this.menuItemOnlineComOEBegin.Index = 0;
            this.menuItemOnlineComOEBegin.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineComOEBegin.Shortcut")));
            this.menuItemOnlineComOEBegin.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineComOEBegin.ShowShortcut")));
            this.menuItemOnlineComOEBegin.Text = resources.GetString("menuItemOnlineComOEBegin.Text");
            this.menuItemOnlineComOEBegin.Visible = ((bool)(resources.GetObject("menuItemOnlineComOEBegin.Visible")));
            this.menuItemOnlineComOEBegin.Click += new System.EventHandler(this.menuItemOnlineEditBegin_Click);
            this.menuItemOnlineComOESend.Enabled = ((bool)(resources.GetObject("menuItemOnlineComOESend.Enabled")));
            this.menuItemOnlineComOESend.Index = 1;
            this.menuItemOnlineComOESend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineComOESend.Shortcut")));
            this.menuItemOnlineComOESend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineComOESend.ShowShortcut")));
            this.menuItemOnlineComOESend.Text = resources.GetString("menuItemOnlineComOESend.Text");
            this.menuItemOnlineComOESend.Visible = ((bool)(resources.GetObject("menuItemOnlineComOESend.Visible")));
            this.menuItemOnlineComOESend.Click += new System.EventHandler(this.menuItemOnlineEditSend_Click);
            this.menuItemOnlineComOECancel.Enabled = ((bool)(resources.GetObject("menuItemOnlineComOECancel.Enabled")));
            this.menuItemOnlineComOECancel.Index = 2;
            this.menuItemOnlineComOECancel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineComOECancel.Shortcut")));
            this.menuItemOnlineComOECancel.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineComOECancel.ShowShortcut")));
            this.menuItemOnlineComOECancel.Text = resources.GetString("menuItemOnlineComOECancel.Text");
            this.menuItemOnlineComOECancel.Visible = ((bool)(resources.GetObject("menuItemOnlineComOECancel.Visible")));
            this.menuItemOnlineComOECancel.Click += new System.EventHandler(this.menuItemOnlineEditCancel_Click);
            this.menuItem66.Enabled = ((bool)(resources.GetObject("menuItem66.Enabled")));
            this.menuItem66.Index = 1;
            this.menuItem66.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem66.Shortcut")));
            this.menuItem66.ShowShortcut = ((bool)(resources.GetObject("menuItem66.ShowShortcut")));
            this.menuItem66.Text = resources.GetString("menuItem66.Text");
            this.menuItem66.Visible = ((bool)(resources.GetObject("menuItem66.Visible")));
            this.menuItemOnlineComTidyDescend.Enabled = ((bool)(resources.GetObject("menuItemOnlineComTidyDescend.Enabled")));
            this.menuItemOnlineComTidyDescend.Index = 2;
            this.menuItemOnlineComTidyDescend.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOnlineComTidyDescend.Shortcut")));
            this.menuItemOnlineComTidyDescend.ShowShortcut = ((bool)(resources.GetObject("menuItemOnlineComTidyDescend.ShowShortcut")));
            this.menuItemOnlineComTidyDescend.Text = resources.GetString("menuItemOnlineComTidyDescend.Text");
            this.menuItemOnlineComTidyDescend.Visible = ((bool)(resources.GetObject("menuItemOnlineComTidyDescend.Visible")));
            this.menuItemOnlineComTidyDescend.Click += new System.EventHandler(this.menuItemOnlineTidyDescend_Click);
            this.SpinButton.AccessibleDescription = resources.GetString("SpinButton.AccessibleDescription");
            this.SpinButton.AccessibleName = resources.GetString("SpinButton.AccessibleName");
            this.SpinButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpinButton.Anchor")));
            this.SpinButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpinButton.Dock")));
            this.SpinButton.Enabled = ((bool)(resources.GetObject("SpinButton.Enabled")));
            this.SpinButton.Font = ((System.Drawing.Font)(resources.GetObject("SpinButton.Font")));
            this.SpinButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpinButton.ImeMode")));
            this.SpinButton.Location = ((System.Drawing.Point)(resources.GetObject("SpinButton.Location")));
            this.SpinButton.Maximum = new System.Decimal(new int[] {
                                                                       99,
                                                                       0,
                                                                       0,
                                                                       0});
            this.SpinButton.Minimum = new System.Decimal(new int[] {
                                                                       1,
                                                                       0,
                                                                       0,
                                                                       0});
            this.SpinButton.Name = "SpinButton";
            this.SpinButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpinButton.RightToLeft")));
            this.SpinButton.Size = ((System.Drawing.Size)(resources.GetObject("SpinButton.Size")));
            this.SpinButton.TabIndex = ((int)(resources.GetObject("SpinButton.TabIndex")));
            this.SpinButton.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("SpinButton.TextAlign")));
            this.SpinButton.ThousandsSeparator = ((bool)(resources.GetObject("SpinButton.ThousandsSeparator")));
            this.SpinButton.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("SpinButton.UpDownAlign")));
            this.SpinButton.Value = new System.Decimal(new int[] {
                                                                     1,
                                                                     0,
                                                                     0,
                                                                     0});
            this.SpinButton.Visible = ((bool)(resources.GetObject("SpinButton.Visible")));
            this.SpinButton.ValueChanged += new System.EventHandler(this.SpinButton_ValueChanged);
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AllowDrop = true;
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.SpinButton);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.textBox1);
            this.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SFCEditorControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.SFCEditorControl_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SFCEditorControl_KeyUp);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SFCEditorControl_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.SpinButton)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
