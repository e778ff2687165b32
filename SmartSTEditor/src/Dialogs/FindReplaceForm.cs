/*
 * Copies the shared STFindReplaceOptions into the controls when constructed, writes them back
 * before each action, and runs Find, Replace or ReplaceAll on the editor's currently selected
 * view. Every button handler calls StoreOptions first, so the search uses what is on screen at the
 * click and not what was there when the dialog opened. Find and Replace results go through
 * ShowResult, which speaks up only for no match or a wrap past the start. Replace All reports its
 * own count. The constructor must run InitializeComponent before it touches any control.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SmartSTEditor.STLanguage;

namespace SmartSTEditor.Dialogs
{
    /// <summary>
    /// Find and replace over the editor's FindReplace. The options object is the control's own,
    /// so whatever is entered here stays for FindNext and for the next time the dialog opens. In
    /// find-only mode the replace part is hidden.
    /// </summary>
    public class FindReplaceForm : Form
    {
        private SyntaxEditor syntaxEditor;
        /// <summary>
        /// Shared with the caller; this form writes to it only in StoreOptions.
        /// </summary>
        private STFindReplaceOptions options;

        public FindReplaceForm(bool onlyFind, SyntaxEditor syntaxEditor, STFindReplaceOptions options)
        {
            InitializeComponent();

            this.syntaxEditor = syntaxEditor;
            this.options = options;
            textFind.Text = options.FindText;
            textReplace.Text = options.ReplaceText;
            checkMatchCase.Checked = options.MatchCase;
            checkMatchWholeWord.Checked = options.MatchWholeWord;
            checkSearchInSelection.Checked = options.SearchInSelection;
            // Setting textFind.Text above raises TextChanged only if the text actually changes, so
            // an empty FindText would leave the buttons enabled; calling the handler directly
            // brings them into line either way.
            textFind_TextChanged(this, EventArgs.Empty);

            if (onlyFind)
            {
                Text = "Find";
                labelReplace.Visible = textReplace.Visible = buttonReplace.Visible = buttonReplaceAll.Visible = false;
                // Close takes the hidden Replace button's slot, right under Find Next, so no gap
                // is left in the column of buttons.
                buttonClose.Location = buttonReplace.Location;
            }
        }

        private void StoreOptions()
        {
            options.FindText = textFind.Text;
            options.ReplaceText = textReplace.Text;
            options.MatchCase = checkMatchCase.Checked;
            options.MatchWholeWord = checkMatchWholeWord.Checked;
            options.SearchInSelection = checkSearchInSelection.Checked;
        }

        private void ShowResult(FindReplaceResultSet result)
        {
            // No matches gives the not-found message, and a match found after wrapping past the
            // start gives the starting-point message; any other result shows nothing.
            if (result.Count == 0)
                MessageBox.Show(this, string.Format("\"{0}\" was not found.", options.FindText), ResourceTools.ApplicationTitle);
            else if (result.PastSearchStartOffset)
                MessageBox.Show(this, "The search has reached its starting point.", ResourceTools.ApplicationTitle);
        }

        private void textFind_TextChanged(object sender, EventArgs e)
        {
            buttonFindNext.Enabled = buttonReplace.Enabled = buttonReplaceAll.Enabled = textFind.TextLength > 0;
        }

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            StoreOptions();
            ShowResult(syntaxEditor.SelectedView.FindReplace.Find(options));
        }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            // Replaces the selected match, if it is one, and goes on to the next.
            StoreOptions();
            ShowResult(syntaxEditor.SelectedView.FindReplace.Replace(options));
        }

        private void buttonReplaceAll_Click(object sender, EventArgs e)
        {
            StoreOptions();
            FindReplaceResultSet result = syntaxEditor.SelectedView.FindReplace.ReplaceAll(options);
            // Reports the count even when it is zero, which is why ShowResult is not used here.
            MessageBox.Show(this, string.Format("{0} occurrence(s) replaced.", result.Count), ResourceTools.ApplicationTitle);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Find Next is the AcceptButton, so Enter searches; Close carries DialogResult.Cancel and
        /// is the CancelButton, so Escape closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFind = new System.Windows.Forms.Label();
            this.textFind = new System.Windows.Forms.TextBox();
            this.labelReplace = new System.Windows.Forms.Label();
            this.textReplace = new System.Windows.Forms.TextBox();
            this.checkMatchCase = new System.Windows.Forms.CheckBox();
            this.checkMatchWholeWord = new System.Windows.Forms.CheckBox();
            this.checkSearchInSelection = new System.Windows.Forms.CheckBox();
            this.buttonFindNext = new System.Windows.Forms.Button();
            this.buttonReplace = new System.Windows.Forms.Button();
            this.buttonReplaceAll = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelFind
            // 
            this.labelFind.AutoSize = true;
            this.labelFind.Location = new System.Drawing.Point(12, 15);
            this.labelFind.Name = "labelFind";
            this.labelFind.TabIndex = 0;
            this.labelFind.Text = "Fi&nd what:";
            // 
            // textFind
            // 
            this.textFind.Location = new System.Drawing.Point(100, 12);
            this.textFind.Name = "textFind";
            this.textFind.Size = new System.Drawing.Size(190, 20);
            this.textFind.TabIndex = 1;
            this.textFind.TextChanged += new System.EventHandler(this.textFind_TextChanged);
            // 
            // labelReplace
            // 
            this.labelReplace.AutoSize = true;
            this.labelReplace.Location = new System.Drawing.Point(12, 44);
            this.labelReplace.Name = "labelReplace";
            this.labelReplace.TabIndex = 2;
            this.labelReplace.Text = "Re&place with:";
            // 
            // textReplace
            // 
            this.textReplace.Location = new System.Drawing.Point(100, 41);
            this.textReplace.Name = "textReplace";
            this.textReplace.Size = new System.Drawing.Size(190, 20);
            this.textReplace.TabIndex = 3;
            // 
            // checkMatchCase
            // 
            this.checkMatchCase.AutoSize = true;
            this.checkMatchCase.Location = new System.Drawing.Point(12, 74);
            this.checkMatchCase.Name = "checkMatchCase";
            this.checkMatchCase.TabIndex = 4;
            this.checkMatchCase.Text = "Match &case";
            // 
            // checkMatchWholeWord
            // 
            this.checkMatchWholeWord.AutoSize = true;
            this.checkMatchWholeWord.Location = new System.Drawing.Point(12, 97);
            this.checkMatchWholeWord.Name = "checkMatchWholeWord";
            this.checkMatchWholeWord.TabIndex = 5;
            this.checkMatchWholeWord.Text = "Match &whole word";
            // 
            // checkSearchInSelection
            // 
            this.checkSearchInSelection.AutoSize = true;
            this.checkSearchInSelection.Location = new System.Drawing.Point(150, 74);
            this.checkSearchInSelection.Name = "checkSearchInSelection";
            this.checkSearchInSelection.TabIndex = 6;
            this.checkSearchInSelection.Text = "Search in &selection";
            // 
            // buttonFindNext
            // 
            this.buttonFindNext.Location = new System.Drawing.Point(302, 10);
            this.buttonFindNext.Name = "buttonFindNext";
            this.buttonFindNext.Size = new System.Drawing.Size(90, 23);
            this.buttonFindNext.TabIndex = 7;
            this.buttonFindNext.Text = "&Find Next";
            this.buttonFindNext.Click += new System.EventHandler(this.buttonFindNext_Click);
            // 
            // buttonReplace
            // 
            this.buttonReplace.Location = new System.Drawing.Point(302, 39);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new System.Drawing.Size(90, 23);
            this.buttonReplace.TabIndex = 8;
            this.buttonReplace.Text = "&Replace";
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // buttonReplaceAll
            // 
            this.buttonReplaceAll.Location = new System.Drawing.Point(302, 68);
            this.buttonReplaceAll.Name = "buttonReplaceAll";
            this.buttonReplaceAll.Size = new System.Drawing.Size(90, 23);
            this.buttonReplaceAll.TabIndex = 9;
            this.buttonReplaceAll.Text = "Replace &All";
            this.buttonReplaceAll.Click += new System.EventHandler(this.buttonReplaceAll_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(302, 97);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Close";
            // 
            // FindReplaceForm
            // 
            this.AcceptButton = this.buttonFindNext;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(404, 132);
            this.Controls.Add(this.labelFind);
            this.Controls.Add(this.textFind);
            this.Controls.Add(this.labelReplace);
            this.Controls.Add(this.textReplace);
            this.Controls.Add(this.checkMatchCase);
            this.Controls.Add(this.checkMatchWholeWord);
            this.Controls.Add(this.checkSearchInSelection);
            this.Controls.Add(this.buttonFindNext);
            this.Controls.Add(this.buttonReplace);
            this.Controls.Add(this.buttonReplaceAll);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindReplaceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Replace";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labelFind;
        private System.Windows.Forms.TextBox textFind;
        private System.Windows.Forms.Label labelReplace;
        private System.Windows.Forms.TextBox textReplace;
        private System.Windows.Forms.CheckBox checkMatchCase;
        private System.Windows.Forms.CheckBox checkMatchWholeWord;
        private System.Windows.Forms.CheckBox checkSearchInSelection;
        private System.Windows.Forms.Button buttonFindNext;
        private System.Windows.Forms.Button buttonReplace;
        private System.Windows.Forms.Button buttonReplaceAll;
        private System.Windows.Forms.Button buttonClose;
    }
}
