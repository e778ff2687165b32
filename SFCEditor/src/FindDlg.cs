/*
 * Forwards the typed find and replace text and three option flags to the owning editor control on
 * each button click. Initialise must run before the dialog is shown: it loads both histories, sets
 * the checkboxes and hides the replace controls in find mode. Each button first moves its text to
 * the top of its history list. On closing, the lists and flags go back to the editor, so the next
 * dialog opens where this one ended.
 */
namespace SFCEditor
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Find / replace dialog over the editor's search. The editor does the searching, selecting
	/// and replacing; the dialog keeps the histories and options and hands them back on closing.
	/// </summary>
	public class FindDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.ComboBox comboBoxFind;
		private System.Windows.Forms.Label labelReplace;
		private System.Windows.Forms.ComboBox comboBoxReplace;
		private System.Windows.Forms.CheckBox checkBoxMatchCase;
		private System.Windows.Forms.CheckBox checkBoxMatchWholeWord;
		private System.Windows.Forms.CheckBox checkBoxSearchAll;
		private System.Windows.Forms.Button buttonFindNext;
		private System.Windows.Forms.Button buttonReplace;
		private System.Windows.Forms.Button buttonReplaceAll;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Set only by the constructor and called by every handler and by OnClosed without a null
		/// check, so the editor passed in must be non-null.
		/// </summary>
		private SFCEditorControl Editor = null;
		/// <summary>
		/// Supplies the replace-mode title and the replace-all count format as well as the designer
		/// texts.
		/// </summary>
		private System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FindDlg));

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FindDlg(SFCEditorControl editor)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Editor = editor;
		}

		/// <summary>
		/// The histories hold the most recent text first. In find mode the replace controls are
		/// hidden. The last flag is false at both call sites and nothing tells its meaning, so it
		/// has no effect.
		/// </summary>
		public void Initialise(bool replaceMode, ArrayList findHistory, ArrayList replaceHistory,
			bool matchCase, bool matchWholeWord, bool searchAll, bool flag)
		{
			// ToArray copies the caller's lists, so later edits in the dialog leave them unchanged
			// until OnClosed hands new lists back.
			comboBoxFind.Items.AddRange(findHistory.ToArray());
			comboBoxReplace.Items.AddRange(replaceHistory.ToArray());
			if (comboBoxFind.Items.Count > 0)
			{
				// Index 0 is the most recent entry, so it fills the text box at once; with an
				// empty history the text stays empty.
				comboBoxFind.SelectedIndex = 0;
			}
			if (comboBoxReplace.Items.Count > 0)
			{
				comboBoxReplace.SelectedIndex = 0;
			}
			checkBoxMatchCase.Checked = matchCase;
			checkBoxMatchWholeWord.Checked = matchWholeWord;
			checkBoxSearchAll.Checked = searchAll;

			labelReplace.Visible = replaceMode;
			comboBoxReplace.Visible = replaceMode;
			buttonReplace.Visible = replaceMode;
			buttonReplaceAll.Visible = replaceMode;
			if (replaceMode)
			{
				Text = resources.GetString("ReplaceTitle");
			}
			else
			{
				// In find mode Close takes the hidden Replace button's slot, moving from 92 up to
				// 36 so no gap is left under Find Next.
				buttonClose.Top = buttonReplace.Top;
			}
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
			this.labelFind = new System.Windows.Forms.Label();
			this.comboBoxFind = new System.Windows.Forms.ComboBox();
			this.labelReplace = new System.Windows.Forms.Label();
			this.comboBoxReplace = new System.Windows.Forms.ComboBox();
			this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
			this.checkBoxMatchWholeWord = new System.Windows.Forms.CheckBox();
			this.checkBoxSearchAll = new System.Windows.Forms.CheckBox();
			this.buttonFindNext = new System.Windows.Forms.Button();
			this.buttonReplace = new System.Windows.Forms.Button();
			this.buttonReplaceAll = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelFind
			// 
			this.labelFind.Location = new System.Drawing.Point(8, 12);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(84, 16);
			this.labelFind.TabIndex = 0;
			this.labelFind.Text = resources.GetString("labelFind.Text");
			// 
			// comboBoxFind
			// 
			this.comboBoxFind.Location = new System.Drawing.Point(96, 8);
			this.comboBoxFind.Name = "comboBoxFind";
			this.comboBoxFind.Size = new System.Drawing.Size(220, 21);
			this.comboBoxFind.TabIndex = 1;
			// 
			// labelReplace
			// 
			this.labelReplace.Location = new System.Drawing.Point(8, 40);
			this.labelReplace.Name = "labelReplace";
			this.labelReplace.Size = new System.Drawing.Size(84, 16);
			this.labelReplace.TabIndex = 2;
			this.labelReplace.Text = resources.GetString("labelReplace.Text");
			// 
			// comboBoxReplace
			// 
			this.comboBoxReplace.Location = new System.Drawing.Point(96, 36);
			this.comboBoxReplace.Name = "comboBoxReplace";
			this.comboBoxReplace.Size = new System.Drawing.Size(220, 21);
			this.comboBoxReplace.TabIndex = 3;
			// 
			// checkBoxMatchCase
			// 
			this.checkBoxMatchCase.Location = new System.Drawing.Point(8, 68);
			this.checkBoxMatchCase.Name = "checkBoxMatchCase";
			this.checkBoxMatchCase.Size = new System.Drawing.Size(200, 20);
			this.checkBoxMatchCase.TabIndex = 4;
			this.checkBoxMatchCase.Text = resources.GetString("checkBoxMatchCase.Text");
			// 
			// checkBoxMatchWholeWord
			// 
			this.checkBoxMatchWholeWord.Location = new System.Drawing.Point(8, 90);
			this.checkBoxMatchWholeWord.Name = "checkBoxMatchWholeWord";
			this.checkBoxMatchWholeWord.Size = new System.Drawing.Size(200, 20);
			this.checkBoxMatchWholeWord.TabIndex = 5;
			this.checkBoxMatchWholeWord.Text = resources.GetString("checkBoxMatchWholeWord.Text");
			// 
			// checkBoxSearchAll
			// 
			this.checkBoxSearchAll.Location = new System.Drawing.Point(8, 112);
			this.checkBoxSearchAll.Name = "checkBoxSearchAll";
			this.checkBoxSearchAll.Size = new System.Drawing.Size(200, 20);
			this.checkBoxSearchAll.TabIndex = 6;
			this.checkBoxSearchAll.Text = resources.GetString("checkBoxSearchAll.Text");
			// 
			// buttonFindNext
			// 
			this.buttonFindNext.Location = new System.Drawing.Point(328, 8);
			this.buttonFindNext.Name = "buttonFindNext";
			this.buttonFindNext.Size = new System.Drawing.Size(88, 23);
			this.buttonFindNext.TabIndex = 7;
			this.buttonFindNext.Text = resources.GetString("buttonFindNext.Text");
			this.buttonFindNext.Click += new System.EventHandler(this.buttonFindNext_Click);
			// 
			// buttonReplace
			// 
			this.buttonReplace.Location = new System.Drawing.Point(328, 36);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(88, 23);
			this.buttonReplace.TabIndex = 8;
			this.buttonReplace.Text = resources.GetString("buttonReplace.Text");
			this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
			// 
			// buttonReplaceAll
			// 
			this.buttonReplaceAll.Location = new System.Drawing.Point(328, 64);
			this.buttonReplaceAll.Name = "buttonReplaceAll";
			this.buttonReplaceAll.Size = new System.Drawing.Size(88, 23);
			this.buttonReplaceAll.TabIndex = 9;
			this.buttonReplaceAll.Text = resources.GetString("buttonReplaceAll.Text");
			this.buttonReplaceAll.Click += new System.EventHandler(this.buttonReplaceAll_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(328, 92);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(88, 23);
			this.buttonClose.TabIndex = 10;
			this.buttonClose.Text = resources.GetString("buttonClose.Text");
			// 
			// FindDlg
			// 
			this.AcceptButton = this.buttonFindNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(424, 140);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonReplaceAll);
			this.Controls.Add(this.buttonReplace);
			this.Controls.Add(this.buttonFindNext);
			this.Controls.Add(this.checkBoxSearchAll);
			this.Controls.Add(this.checkBoxMatchWholeWord);
			this.Controls.Add(this.checkBoxMatchCase);
			this.Controls.Add(this.comboBoxReplace);
			this.Controls.Add(this.labelReplace);
			this.Controls.Add(this.comboBoxFind);
			this.Controls.Add(this.labelFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Moves the combo box's text to the top of its list.
		/// </summary>
		private void AddToHistory(ComboBox comboBox)
		{
			string text = comboBox.Text;
			// Empty text leaves the history as it was, so no blank entries are stored.
			if (text.Length > 0)
			{
				// Removing before inserting keeps entries unique: with items [b, a] and text "a"
				// the list becomes [a, b].
				comboBox.Items.Remove(text);
				comboBox.Items.Insert(0, text);
				comboBox.Text = text;
			}
		}

		private void buttonFindNext_Click(object sender, System.EventArgs e)
		{
			// The text enters the history before the search, so it is remembered even if nothing
			// is found.
			AddToHistory(comboBoxFind);
			Editor.FindNext(comboBoxFind.Text, checkBoxMatchCase.Checked, checkBoxMatchWholeWord.Checked,
				checkBoxSearchAll.Checked);
		}

		private void buttonReplace_Click(object sender, System.EventArgs e)
		{
			AddToHistory(comboBoxFind);
			AddToHistory(comboBoxReplace);
			string find = comboBoxFind.Text;
			string replace = comboBoxReplace.Text;
			// When the editor rejects the pair, the click ends here, but both histories have
			// already been updated.
			if (!Editor.CheckFindReplaceParms(find, replace))
			{
				return;
			}
			// Replace acts only on the match the last search selected; without one, this click
			// finds the first match.
			if (!Editor.Replace(find, replace, checkBoxMatchCase.Checked, checkBoxMatchWholeWord.Checked,
				checkBoxSearchAll.Checked))
			{
				Editor.FindNext(find, checkBoxMatchCase.Checked, checkBoxMatchWholeWord.Checked, checkBoxSearchAll.Checked);
			}
		}

		private void buttonReplaceAll_Click(object sender, System.EventArgs e)
		{
			AddToHistory(comboBoxFind);
			AddToHistory(comboBoxReplace);
			string find = comboBoxFind.Text;
			string replace = comboBoxReplace.Text;
			if (!Editor.CheckFindReplaceParms(find, replace))
			{
				return;
			}
			int count = Editor.ReplaceAll(find, replace, checkBoxMatchCase.Checked, checkBoxMatchWholeWord.Checked,
				checkBoxSearchAll.Checked);
			Editor.Show(String.Format(resources.GetString("ReplaceAllCount"), count));
		}

		/// <summary>
		/// Hands the histories and options back to the editor for the next time.
		/// </summary>
		protected override void OnClosed(System.EventArgs e)
		{
			// new ArrayList copies the items, most recent first, which is the order Initialise
			// expects next time.
			Editor.UpdateFindSettings(new ArrayList(comboBoxFind.Items), new ArrayList(comboBoxReplace.Items),
				checkBoxMatchCase.Checked, checkBoxMatchWholeWord.Checked, checkBoxSearchAll.Checked);
			base.OnClosed(e);
		}
	}
}
