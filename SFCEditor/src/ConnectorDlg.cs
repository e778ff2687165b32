/*
 * Builds two candidate lists from the element list passed in. Elements the current element can
 * connect to go in the From list, and elements that can connect to it go in the To list.
 * Convergences and divergences are shown under a neighbouring element's name with a localized
 * 'via' suffix, and the OK handler maps these back by parsing the entry text. The selection
 * handlers keep only one list selected and refresh the jump checkbox. OK then calls the editor to
 * create the connection, sets the source's ShowAsJump flag and refreshes the editor.
 */
namespace SFCEditor
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Dialog that lists the elements the current element can connect to or from, and creates the
	/// chosen connection when accepted. Only one of the two lists holds a selection at a time.
	/// </summary>
	public class ConnectorDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button ConnectorDlg_OK;
		private System.Windows.Forms.Button ConnectorDlg_Cancel;
		private System.Windows.Forms.ListBox listBox_FromThisStep;
		private System.Windows.Forms.Label LabelFromStep;
		private System.Windows.Forms.ListBox listBox_ToThisStep;
		private System.Windows.Forms.Label LabelToStep;
		private System.Windows.Forms.CheckBox checkboxShowAsJump;

		/// <summary>
		/// Editor supplies the current element, localized strings, lookup by name and connection
		/// creation. Elements is read only by the constructor when it fills the lists.
		/// </summary>
		private SFCEditorControl Editor = null;
		private System.Collections.ArrayList Elements = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// If the editor, the element list or the editor's current element is null, both lists stay
		/// empty and OK is disabled.
		/// </summary>
		public ConnectorDlg(SFCEditorControl editor, System.Collections.ArrayList elements)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			Editor = editor;
			Elements = elements;

			if(Editor != null && Elements != null && Editor.CurrentElement != null)
			{
				string strTo = Editor.GetResourceString("ConnectorDlgTo");
				string strFrom = Editor.GetResourceString("ConnectorDlgFrom");

				// For a current element named "S1", this gives "<To> 'S1' <From>:", and the other
				// label swaps the two words.
				LabelToStep.Text   = strTo   + " '" + Editor.CurrentElement.Name + "' " + strFrom + ":";
				LabelFromStep.Text = strFrom + " '" + Editor.CurrentElement.Name + "' " + strTo + ":";

				// One element may appear in both lists if it can connect in both directions.
				foreach(SFCElement e in Elements)
				{
					// Entries in the From list become targets on OK, with the current element as
					// the source.
					if(Editor.CurrentElement.CanConnectTo(e))
					{
						string s = "";
						switch(e.GetTypeName())
						{
							// Shows the convergence's output name rather than its own. For
							// example, a convergence whose only output is S5 adds "S5 " plus the
							// via-convergence text, and OK maps S5 back through its first input.
							case "Convergence":
								bool bConvValidOutput = false;
								// Only the last output's name is kept. A convergence with no
								// outputs adds no entry.
								foreach(SFCElement o in e.Outputs)
								{
									s = o.Name;
									bConvValidOutput = true;
								}
										
								if(s.Length > 0)
								{
									s = s + " " + Editor.GetResourceString("ConnectorDlgViaConv");
								}

								if(bConvValidOutput == true)
								{
									listBox_FromThisStep.Items.Add(s);
								}
								break;
							// Same as Convergence, but with a separate suffix so that OK and the
							// checkbox logic can tell the two kinds apart.
							case "SSConvergence":

								bool bSSValidOutput = false;
								foreach(SFCElement o in e.Outputs)
								{
									s = o.Name;
									bSSValidOutput = true;
								}
										
								if(s.Length > 0)
								{
									s = s + " " + Editor.GetResourceString("ConnectorDlgViaSimConv");
								}

								if(bSSValidOutput == true)
								{
									listBox_FromThisStep.Items.Add(s);
								}
								break;
							// A transition entry reads like "T1 (expr)". OK takes the text before
							// the first space, which gives T1.
							case "Transition":
								SFCTransition t = (SFCTransition)e;
								s = t.Name + " (" + t.DisplayExpression + ")";
								listBox_FromThisStep.Items.Add(s);
								break;
							default:
								s = e.Name;
								listBox_FromThisStep.Items.Add(s);
								break;
						}
					}

					// Entries in the To list become sources on OK, with the current element as the
					// target.
					if(Editor.CurrentElement.CanConnectFrom(e))
					{
						string s = "";

						switch(e.GetTypeName())
						{
							// Shows the divergence's input name. For example, "S2 " plus the
							// via-divergence text is mapped on OK to S2's first output.
							case "Divergence":
							
								bool bDivValidInput = false;
								foreach(SFCElement i in e.Inputs)
								{
									s = i.Name;
									bDivValidInput = true;
								}
										
								if(s.Length > 0)
								{
									s = s + " " + Editor.GetResourceString("ConnectorDlgViaDiv");
								}

								if(bDivValidInput == true)
								{
									listBox_ToThisStep.Items.Add(s);
								}
								break;
							case "SSDivergence":

								bool bSSValidInput = false;
								foreach(SFCElement i in e.Inputs)
								{
									s = i.Name;
									bSSValidInput = true;
								}
										
								if(s.Length > 0)
								{
									s = s + " " + Editor.GetResourceString("ConnectorDlgViaSimDiv");
								}

								if(bSSValidInput == true)
								{
									listBox_ToThisStep.Items.Add(s);
								}
								break;
							case "Transition":
								SFCTransition t = (SFCTransition)e;
								s = t.Name + " (" + t.DisplayExpression + ")";
								listBox_ToThisStep.Items.Add(s);
								break;
							default:
 								s = e.Name;
								listBox_ToThisStep.Items.Add(s);
								break;
						}
					}
				}
					
				// The To list is preselected first, and the From list only when To is empty. This
				// keeps at most one list selected.
				if(listBox_ToThisStep.Items.Count != 0)
				{
					listBox_ToThisStep.SelectedIndex = 0;
				}					
				else
				{
					// The To list is disabled only when it has no entries. A From list with
					// entries stays enabled and takes the preselection.
					listBox_ToThisStep.Enabled = false;
					
					if(listBox_FromThisStep.Items.Count != 0)
					{
						listBox_FromThisStep.SelectedIndex = 0;
					}
					else
					{
						listBox_FromThisStep.Enabled = false;
						// With no candidate in either list, OK is disabled and focus goes to
						// Cancel.
						ConnectorDlg_OK.Enabled = false;
						ConnectorDlg_Cancel.Select();
					}
				}
			}
			else
			{
				// No list has a selection on this path, so the later checkbox setup never reaches
				// its Editor lookups.
				ConnectorDlg_OK.Enabled = false;
				ConnectorDlg_Cancel.Select();
			}

			// Runs after the lists are filled because the checkbox state depends on the selection.
			SetupDrawAsJumpCheckbox();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConnectorDlg));
			this.ConnectorDlg_OK = new System.Windows.Forms.Button();
			this.listBox_FromThisStep = new System.Windows.Forms.ListBox();
			this.ConnectorDlg_Cancel = new System.Windows.Forms.Button();
			this.LabelFromStep = new System.Windows.Forms.Label();
			this.listBox_ToThisStep = new System.Windows.Forms.ListBox();
			this.LabelToStep = new System.Windows.Forms.Label();
			this.checkboxShowAsJump = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ConnectorDlg_OK
			// 
			this.ConnectorDlg_OK.AccessibleDescription = resources.GetString("ConnectorDlg_OK.AccessibleDescription");
			this.ConnectorDlg_OK.AccessibleName = resources.GetString("ConnectorDlg_OK.AccessibleName");
			this.ConnectorDlg_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ConnectorDlg_OK.Anchor")));
			this.ConnectorDlg_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ConnectorDlg_OK.BackgroundImage")));
			this.ConnectorDlg_OK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ConnectorDlg_OK.Dock")));
			this.ConnectorDlg_OK.Enabled = ((bool)(resources.GetObject("ConnectorDlg_OK.Enabled")));
			this.ConnectorDlg_OK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ConnectorDlg_OK.FlatStyle")));
			this.ConnectorDlg_OK.Font = ((System.Drawing.Font)(resources.GetObject("ConnectorDlg_OK.Font")));
			this.ConnectorDlg_OK.Image = ((System.Drawing.Image)(resources.GetObject("ConnectorDlg_OK.Image")));
			this.ConnectorDlg_OK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ConnectorDlg_OK.ImageAlign")));
			this.ConnectorDlg_OK.ImageIndex = ((int)(resources.GetObject("ConnectorDlg_OK.ImageIndex")));
			this.ConnectorDlg_OK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ConnectorDlg_OK.ImeMode")));
			this.ConnectorDlg_OK.Location = ((System.Drawing.Point)(resources.GetObject("ConnectorDlg_OK.Location")));
			this.ConnectorDlg_OK.Name = "ConnectorDlg_OK";
			this.ConnectorDlg_OK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ConnectorDlg_OK.RightToLeft")));
			this.ConnectorDlg_OK.Size = ((System.Drawing.Size)(resources.GetObject("ConnectorDlg_OK.Size")));
			this.ConnectorDlg_OK.TabIndex = ((int)(resources.GetObject("ConnectorDlg_OK.TabIndex")));
			this.ConnectorDlg_OK.Text = resources.GetString("ConnectorDlg_OK.Text");
			this.ConnectorDlg_OK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ConnectorDlg_OK.TextAlign")));
			this.ConnectorDlg_OK.Visible = ((bool)(resources.GetObject("ConnectorDlg_OK.Visible")));
			this.ConnectorDlg_OK.Click += new System.EventHandler(this.ConnectorDlg_OK_Click);
			// 
			// listBox_FromThisStep
			// 
			this.listBox_FromThisStep.AccessibleDescription = resources.GetString("listBox_FromThisStep.AccessibleDescription");
			this.listBox_FromThisStep.AccessibleName = resources.GetString("listBox_FromThisStep.AccessibleName");
			this.listBox_FromThisStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBox_FromThisStep.Anchor")));
			this.listBox_FromThisStep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBox_FromThisStep.BackgroundImage")));
			this.listBox_FromThisStep.ColumnWidth = ((int)(resources.GetObject("listBox_FromThisStep.ColumnWidth")));
			this.listBox_FromThisStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBox_FromThisStep.Dock")));
			this.listBox_FromThisStep.Enabled = ((bool)(resources.GetObject("listBox_FromThisStep.Enabled")));
			this.listBox_FromThisStep.Font = ((System.Drawing.Font)(resources.GetObject("listBox_FromThisStep.Font")));
			this.listBox_FromThisStep.HorizontalExtent = ((int)(resources.GetObject("listBox_FromThisStep.HorizontalExtent")));
			this.listBox_FromThisStep.HorizontalScrollbar = ((bool)(resources.GetObject("listBox_FromThisStep.HorizontalScrollbar")));
			this.listBox_FromThisStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBox_FromThisStep.ImeMode")));
			this.listBox_FromThisStep.IntegralHeight = ((bool)(resources.GetObject("listBox_FromThisStep.IntegralHeight")));
			this.listBox_FromThisStep.ItemHeight = ((int)(resources.GetObject("listBox_FromThisStep.ItemHeight")));
			this.listBox_FromThisStep.Location = ((System.Drawing.Point)(resources.GetObject("listBox_FromThisStep.Location")));
			this.listBox_FromThisStep.Name = "listBox_FromThisStep";
			this.listBox_FromThisStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBox_FromThisStep.RightToLeft")));
			this.listBox_FromThisStep.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBox_FromThisStep.ScrollAlwaysVisible")));
			this.listBox_FromThisStep.Size = ((System.Drawing.Size)(resources.GetObject("listBox_FromThisStep.Size")));
			this.listBox_FromThisStep.TabIndex = ((int)(resources.GetObject("listBox_FromThisStep.TabIndex")));
			this.listBox_FromThisStep.Visible = ((bool)(resources.GetObject("listBox_FromThisStep.Visible")));
			this.listBox_FromThisStep.DoubleClick += new System.EventHandler(this.ConnectorDlg_OK_Click);
			this.listBox_FromThisStep.SelectedIndexChanged += new System.EventHandler(this.listBox_FromThisStep_SelectedIndexChanged);
			// 
			// ConnectorDlg_Cancel
			// 
			this.ConnectorDlg_Cancel.AccessibleDescription = resources.GetString("ConnectorDlg_Cancel.AccessibleDescription");
			this.ConnectorDlg_Cancel.AccessibleName = resources.GetString("ConnectorDlg_Cancel.AccessibleName");
			this.ConnectorDlg_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ConnectorDlg_Cancel.Anchor")));
			this.ConnectorDlg_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ConnectorDlg_Cancel.BackgroundImage")));
			this.ConnectorDlg_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ConnectorDlg_Cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ConnectorDlg_Cancel.Dock")));
			this.ConnectorDlg_Cancel.Enabled = ((bool)(resources.GetObject("ConnectorDlg_Cancel.Enabled")));
			this.ConnectorDlg_Cancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ConnectorDlg_Cancel.FlatStyle")));
			this.ConnectorDlg_Cancel.Font = ((System.Drawing.Font)(resources.GetObject("ConnectorDlg_Cancel.Font")));
			this.ConnectorDlg_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("ConnectorDlg_Cancel.Image")));
			this.ConnectorDlg_Cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ConnectorDlg_Cancel.ImageAlign")));
			this.ConnectorDlg_Cancel.ImageIndex = ((int)(resources.GetObject("ConnectorDlg_Cancel.ImageIndex")));
			this.ConnectorDlg_Cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ConnectorDlg_Cancel.ImeMode")));
			this.ConnectorDlg_Cancel.Location = ((System.Drawing.Point)(resources.GetObject("ConnectorDlg_Cancel.Location")));
			this.ConnectorDlg_Cancel.Name = "ConnectorDlg_Cancel";
			this.ConnectorDlg_Cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ConnectorDlg_Cancel.RightToLeft")));
			this.ConnectorDlg_Cancel.Size = ((System.Drawing.Size)(resources.GetObject("ConnectorDlg_Cancel.Size")));
			this.ConnectorDlg_Cancel.TabIndex = ((int)(resources.GetObject("ConnectorDlg_Cancel.TabIndex")));
			this.ConnectorDlg_Cancel.Text = resources.GetString("ConnectorDlg_Cancel.Text");
			this.ConnectorDlg_Cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ConnectorDlg_Cancel.TextAlign")));
			this.ConnectorDlg_Cancel.Visible = ((bool)(resources.GetObject("ConnectorDlg_Cancel.Visible")));
			// 
			// LabelFromStep
			// 
			this.LabelFromStep.AccessibleDescription = resources.GetString("LabelFromStep.AccessibleDescription");
			this.LabelFromStep.AccessibleName = resources.GetString("LabelFromStep.AccessibleName");
			this.LabelFromStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelFromStep.Anchor")));
			this.LabelFromStep.AutoSize = ((bool)(resources.GetObject("LabelFromStep.AutoSize")));
			this.LabelFromStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelFromStep.Dock")));
			this.LabelFromStep.Enabled = ((bool)(resources.GetObject("LabelFromStep.Enabled")));
			this.LabelFromStep.Font = ((System.Drawing.Font)(resources.GetObject("LabelFromStep.Font")));
			this.LabelFromStep.Image = ((System.Drawing.Image)(resources.GetObject("LabelFromStep.Image")));
			this.LabelFromStep.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFromStep.ImageAlign")));
			this.LabelFromStep.ImageIndex = ((int)(resources.GetObject("LabelFromStep.ImageIndex")));
			this.LabelFromStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelFromStep.ImeMode")));
			this.LabelFromStep.Location = ((System.Drawing.Point)(resources.GetObject("LabelFromStep.Location")));
			this.LabelFromStep.Name = "LabelFromStep";
			this.LabelFromStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelFromStep.RightToLeft")));
			this.LabelFromStep.Size = ((System.Drawing.Size)(resources.GetObject("LabelFromStep.Size")));
			this.LabelFromStep.TabIndex = ((int)(resources.GetObject("LabelFromStep.TabIndex")));
			this.LabelFromStep.Text = resources.GetString("LabelFromStep.Text");
			this.LabelFromStep.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFromStep.TextAlign")));
			this.LabelFromStep.Visible = ((bool)(resources.GetObject("LabelFromStep.Visible")));
			// 
			// listBox_ToThisStep
			// 
			this.listBox_ToThisStep.AccessibleDescription = resources.GetString("listBox_ToThisStep.AccessibleDescription");
			this.listBox_ToThisStep.AccessibleName = resources.GetString("listBox_ToThisStep.AccessibleName");
			this.listBox_ToThisStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBox_ToThisStep.Anchor")));
			this.listBox_ToThisStep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBox_ToThisStep.BackgroundImage")));
			this.listBox_ToThisStep.ColumnWidth = ((int)(resources.GetObject("listBox_ToThisStep.ColumnWidth")));
			this.listBox_ToThisStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBox_ToThisStep.Dock")));
			this.listBox_ToThisStep.Enabled = ((bool)(resources.GetObject("listBox_ToThisStep.Enabled")));
			this.listBox_ToThisStep.Font = ((System.Drawing.Font)(resources.GetObject("listBox_ToThisStep.Font")));
			this.listBox_ToThisStep.HorizontalExtent = ((int)(resources.GetObject("listBox_ToThisStep.HorizontalExtent")));
			this.listBox_ToThisStep.HorizontalScrollbar = ((bool)(resources.GetObject("listBox_ToThisStep.HorizontalScrollbar")));
			this.listBox_ToThisStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBox_ToThisStep.ImeMode")));
			this.listBox_ToThisStep.IntegralHeight = ((bool)(resources.GetObject("listBox_ToThisStep.IntegralHeight")));
			this.listBox_ToThisStep.ItemHeight = ((int)(resources.GetObject("listBox_ToThisStep.ItemHeight")));
			this.listBox_ToThisStep.Location = ((System.Drawing.Point)(resources.GetObject("listBox_ToThisStep.Location")));
			this.listBox_ToThisStep.Name = "listBox_ToThisStep";
			this.listBox_ToThisStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBox_ToThisStep.RightToLeft")));
			this.listBox_ToThisStep.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBox_ToThisStep.ScrollAlwaysVisible")));
			this.listBox_ToThisStep.Size = ((System.Drawing.Size)(resources.GetObject("listBox_ToThisStep.Size")));
			this.listBox_ToThisStep.TabIndex = ((int)(resources.GetObject("listBox_ToThisStep.TabIndex")));
			this.listBox_ToThisStep.Visible = ((bool)(resources.GetObject("listBox_ToThisStep.Visible")));
			this.listBox_ToThisStep.DoubleClick += new System.EventHandler(this.ConnectorDlg_OK_Click);
			this.listBox_ToThisStep.SelectedIndexChanged += new System.EventHandler(this.listBox_ToThisStep_SelectedIndexChanged);
			// 
			// LabelToStep
			// 
			this.LabelToStep.AccessibleDescription = resources.GetString("LabelToStep.AccessibleDescription");
			this.LabelToStep.AccessibleName = resources.GetString("LabelToStep.AccessibleName");
			this.LabelToStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelToStep.Anchor")));
			this.LabelToStep.AutoSize = ((bool)(resources.GetObject("LabelToStep.AutoSize")));
			this.LabelToStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelToStep.Dock")));
			this.LabelToStep.Enabled = ((bool)(resources.GetObject("LabelToStep.Enabled")));
			this.LabelToStep.Font = ((System.Drawing.Font)(resources.GetObject("LabelToStep.Font")));
			this.LabelToStep.Image = ((System.Drawing.Image)(resources.GetObject("LabelToStep.Image")));
			this.LabelToStep.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelToStep.ImageAlign")));
			this.LabelToStep.ImageIndex = ((int)(resources.GetObject("LabelToStep.ImageIndex")));
			this.LabelToStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelToStep.ImeMode")));
			this.LabelToStep.Location = ((System.Drawing.Point)(resources.GetObject("LabelToStep.Location")));
			this.LabelToStep.Name = "LabelToStep";
			this.LabelToStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelToStep.RightToLeft")));
			this.LabelToStep.Size = ((System.Drawing.Size)(resources.GetObject("LabelToStep.Size")));
			this.LabelToStep.TabIndex = ((int)(resources.GetObject("LabelToStep.TabIndex")));
			this.LabelToStep.Text = resources.GetString("LabelToStep.Text");
			this.LabelToStep.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelToStep.TextAlign")));
			this.LabelToStep.Visible = ((bool)(resources.GetObject("LabelToStep.Visible")));
			// 
			// checkboxShowAsJump
			// 
			this.checkboxShowAsJump.AccessibleDescription = resources.GetString("checkboxShowAsJump.AccessibleDescription");
			this.checkboxShowAsJump.AccessibleName = resources.GetString("checkboxShowAsJump.AccessibleName");
			this.checkboxShowAsJump.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkboxShowAsJump.Anchor")));
			this.checkboxShowAsJump.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkboxShowAsJump.Appearance")));
			this.checkboxShowAsJump.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkboxShowAsJump.BackgroundImage")));
			this.checkboxShowAsJump.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkboxShowAsJump.CheckAlign")));
			this.checkboxShowAsJump.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkboxShowAsJump.Dock")));
			this.checkboxShowAsJump.Enabled = ((bool)(resources.GetObject("checkboxShowAsJump.Enabled")));
			this.checkboxShowAsJump.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkboxShowAsJump.FlatStyle")));
			this.checkboxShowAsJump.Font = ((System.Drawing.Font)(resources.GetObject("checkboxShowAsJump.Font")));
			this.checkboxShowAsJump.Image = ((System.Drawing.Image)(resources.GetObject("checkboxShowAsJump.Image")));
			this.checkboxShowAsJump.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkboxShowAsJump.ImageAlign")));
			this.checkboxShowAsJump.ImageIndex = ((int)(resources.GetObject("checkboxShowAsJump.ImageIndex")));
			this.checkboxShowAsJump.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkboxShowAsJump.ImeMode")));
			this.checkboxShowAsJump.Location = ((System.Drawing.Point)(resources.GetObject("checkboxShowAsJump.Location")));
			this.checkboxShowAsJump.Name = "checkboxShowAsJump";
			this.checkboxShowAsJump.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkboxShowAsJump.RightToLeft")));
			this.checkboxShowAsJump.Size = ((System.Drawing.Size)(resources.GetObject("checkboxShowAsJump.Size")));
			this.checkboxShowAsJump.TabIndex = ((int)(resources.GetObject("checkboxShowAsJump.TabIndex")));
			this.checkboxShowAsJump.Text = resources.GetString("checkboxShowAsJump.Text");
			this.checkboxShowAsJump.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkboxShowAsJump.TextAlign")));
			this.checkboxShowAsJump.Visible = ((bool)(resources.GetObject("checkboxShowAsJump.Visible")));
			// 
			// ConnectorDlg
			// 
			this.AcceptButton = this.ConnectorDlg_OK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.ConnectorDlg_Cancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.checkboxShowAsJump);
			this.Controls.Add(this.listBox_ToThisStep);
			this.Controls.Add(this.ConnectorDlg_Cancel);
			this.Controls.Add(this.listBox_FromThisStep);
			this.Controls.Add(this.ConnectorDlg_OK);
			this.Controls.Add(this.LabelFromStep);
			this.Controls.Add(this.LabelToStep);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ConnectorDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConnectorDlg_HelpRequested);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Also wired to double-click on both lists. A From selection is handled first, so the To
		/// list is read only when From has none.
		/// </summary>
		private void ConnectorDlg_OK_Click(object sender, System.EventArgs e)
		{
			string elementName = "";

			// The cast holds because the constructor adds only strings to the lists.
			string selectedFromList = (string)listBox_FromThisStep.SelectedItem;

			//
			// check to see if the user selected a start step, so we can create the right connection
			//
			if(selectedFromList != null)
			{
				// The element name is the text before the first space. Every entry must begin with
				// the name, and any suffix must follow a space.
				int iSpace = selectedFromList.IndexOf(" ",0);

				// Plain default entries contain no space, so the whole text is the name.
				if(iSpace != -1)
				{
					elementName = selectedFromList.Substring(0,iSpace);
				}
				else
				{
					elementName = selectedFromList;
				}
			
				//
				// if the user selected 'Via <Conv/Div>' then find the element that element
				// connects to h -> c -> [d]
				//
				int iIndex1 = selectedFromList.IndexOf(Editor.GetResourceString("ConnectorDlgViaConv"),0);
				int iIndex2 = selectedFromList.IndexOf(Editor.GetResourceString("ConnectorDlgViaSimConv"),0);

				// A 'via' entry carries the convergence's output name, so the connection targets
				// that element's first input instead.
				if(iIndex1 != -1 || iIndex2 != -1)
				{
					// For an entry such as "S5 <via conv>", S5 is looked up and its first input's
					// name replaces it. If the lookup or the input is null, the connection goes to
					// S5 itself.
					SFCElement el = Editor.FindElement(elementName);

					if(el != null)
					{
						SFCElement o = el.FirstInput;

						if(o != null)
						{
							elementName = o.Name;
						}
					}
				}

				if(Editor.CurrentElement != null)
				{
					SFCElement source = Editor.CurrentElement;				
					Editor.CreateConnection(source.Name,elementName);
					// The flag goes on the current element because it is the source of this
					// connection.
					source.ShowAsJump = checkboxShowAsJump.Checked;
					// Called after both the connection and the flag are set, so the update sees
					// both.
					Editor.UpdateAfterChange();
				}
			}
			else
			{
				//
				// check to see if the user selected an end step, so we can create the right connection
				//
				string selectedToList = (string)listBox_ToThisStep.SelectedItem;

				if(selectedToList != null)
				{
					//
					// strip out just the element name from the string the user selected
					//
					int iSpace = selectedToList.IndexOf(" ",0);

					if(iSpace != -1)
					{
						elementName = selectedToList.Substring(0,iSpace);
					}
					else
					{
						elementName = selectedToList;
					}
			
					SFCElement element = null;

					//
					// if the user selected 'Via <Conv/Div>' then check to see if the current element
					// can connect to what the divergence connects too, so we can make the right
					// connection; if we have a valid connection between steps with a divergence
					// between them, lets connect those step to step, not divergence to step,
					// or step to convergence
					//
					int iIndex = selectedToList.IndexOf(Editor.GetResourceString("ConnectorDlgViaDiv"),0);
					int iIndex2 = selectedToList.IndexOf(Editor.GetResourceString("ConnectorDlgViaSimDiv"),0);

					// A 'via' entry carries the divergence's input name, so the connection starts
					// from that element's first output instead.
					if(iIndex != -1 || iIndex2 != -1)
					{
						// For "S2 <via div>", S2's first output becomes the source. If S2 or that
						// output is not found, S2 itself is used.
						element = Editor.FindElement(elementName);

						if(element != null)
						{
							SFCElement o = element.FirstOutput;

							if(o != null)
							{
								elementName = o.Name;
							}
						}
					}

					// The current element is the target here, the reverse of the From branch.
					Editor.CreateConnection(elementName, Editor.CurrentElement.Name);

					// Looked up again because the name may have been replaced above. The jump flag
					// goes on the source of the new connection.
					element = Editor.FindElement(elementName);

					if(element != null)
					{
						element.ShowAsJump = checkboxShowAsJump.Checked;
					}
							
					Editor.UpdateAfterChange();
				}
			}
			
			// This is also reached when neither list has a selection, which closes the dialog with
			// OK and no connection.
			this.DialogResult = DialogResult.OK;
		}

		private void listBox_FromThisStep_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The checkbox is recomputed before the other list is cleared, while this list's
			// selection is current.
			SetupDrawAsJumpCheckbox();

			// Clearing the other list fires its handler, which clears this list in turn. The
			// selection is saved first and restored afterwards so that only the other list ends up
			// empty.
			string savedSelection = (string)listBox_FromThisStep.SelectedItem;
			
			listBox_ToThisStep.ClearSelected();

			listBox_FromThisStep.SelectedItem = savedSelection;
			listBox_FromThisStep.Focus();
		}

		/// <summary>
		/// Mirrors the From handler with the two lists swapped.
		/// </summary>
		private void listBox_ToThisStep_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetupDrawAsJumpCheckbox();

			string savedSelection = (string)listBox_ToThisStep.SelectedItem;
			
			listBox_FromThisStep.ClearSelected();

			listBox_ToThisStep.SelectedItem = savedSelection;
			listBox_ToThisStep.Focus();
		}

		/// <summary>
		/// Enables the jump option in four cases: a From entry names a step while the current
		/// element is a transition; a From entry carries the plain convergence suffix; a To entry's
		/// name is a transition while the current element is a step; and a To entry that is not a
		/// simultaneous-divergence entry passes that same test. In every other case the option is
		/// disabled.
		/// </summary>
		private void SetupDrawAsJumpCheckbox()
		{
			bool bUseDrawAsJump = false;

			string selectedFromList = (string)listBox_FromThisStep.SelectedItem;
			
			if(selectedFromList != null)
			{
				// The whole entry text is used here. Only plain-name entries are expected to
				// match, and entries with a suffix fall to the else branch.
				SFCElement e = Editor.FindElement(selectedFromList);

				if(e != null)
				{
					if(e is SFCStep && Editor.CurrentElement is SFCTransition)
					{
						bUseDrawAsJump = true;
					}
				}
				else
				{
					// Only the plain convergence suffix is checked, so simultaneous-convergence
					// entries leave the option off.
					int iIndex1 = selectedFromList.IndexOf(Editor.GetResourceString("ConnectorDlgViaConv"),0);

					if(iIndex1 != -1)
					{
						bUseDrawAsJump = true;
					}
				}
			}
			else
			{
				string selectedToList = (string)listBox_ToThisStep.SelectedItem;

				if(selectedToList != null)
				{
					// Simultaneous-divergence entries never enable the jump option.
					int iIndex = selectedToList.IndexOf(Editor.GetResourceString("ConnectorDlgViaSimDiv"),0);

					if(iIndex == -1)
					{
						//
						// strip out just the element name from the string the user selected
						//
						iIndex = selectedToList.IndexOf(" ",0);

						string elementName;

						if(iIndex != -1)
						{
							elementName = selectedToList.Substring(0,iIndex);
						}
						else
						{
							elementName = selectedToList;
						}

						SFCElement thisElement = Editor.FindElement(elementName);

						if(thisElement != null)
						{
							// For a via-divergence entry this tests the element named in the
							// entry, which is the divergence's input.
							if(thisElement is SFCTransition && Editor.CurrentElement is SFCStep)
							{
								bUseDrawAsJump = true;
							}
						}
					}
				}
			}

			// Unchecked when disabled so a stale check is not applied by OK.
			if(bUseDrawAsJump == false)
			{
				checkboxShowAsJump.Checked = false;
			}

			checkboxShowAsJump.Enabled = bUseDrawAsJump;
		}

		// The help file name has no path, so it is resolved relative to the process.
		internal const string HelpFile = "CX-P.chm";

		/// <summary>
		/// F1 handler that opens the connection-dialog topic in the help file.
		/// </summary>
		private void ConnectorDlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			Help.ShowHelp(this, HelpFile, HelpNavigator.Topic, "SFC/SFC_Add_Connection_Dialog.htm");

			// Marks the request handled so it is not passed on to parent controls.
			hlpevent.Handled = true;
		}
	}
}
