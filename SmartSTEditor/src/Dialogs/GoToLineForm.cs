/*
 * Shows the document's line range and preselects the caret's current line. On OK it converts the
 * chosen 1-based number to that line's start offset, moves the caret there and scrolls it into
 * view.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.Dialogs
{
    /// <summary>
    /// Asks for a line number (1-based) and moves the editor's caret to the start of that line.
    /// </summary>
    public class GoToLineForm : Form
    {
        private SyntaxEditor syntaxEditor;

        public GoToLineForm(SyntaxEditor syntaxEditor)
        {
            InitializeComponent();

            this.syntaxEditor = syntaxEditor;
            int lineCount = syntaxEditor.Document.Lines.Count;
            labelLineNumber.Text = string.Format("&Line number (1 - {0}):", lineCount);
            // With the designer's Minimum of 1, the value stays in 1..lineCount, so the index used
            // on OK is in range; with 10 lines, a value of 10 maps to Lines[9].
            numericLineNumber.Maximum = lineCount;
            // Caret lines are 0-based, hence the +1.
            numericLineNumber.Value = syntaxEditor.Caret.DocumentPosition.Line + 1;
            numericLineNumber.Select(0, numericLineNumber.Text.Length);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            int offset = syntaxEditor.Document.Lines[(int)numericLineNumber.Value - 1].StartOffset;
            syntaxEditor.Caret.Offset = offset;
            syntaxEditor.SelectedView.EnsureVisible(offset, true);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelLineNumber = new System.Windows.Forms.Label();
            this.numericLineNumber = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // labelLineNumber
            // 
            this.labelLineNumber.AutoSize = true;
            this.labelLineNumber.Location = new System.Drawing.Point(12, 9);
            this.labelLineNumber.Name = "labelLineNumber";
            this.labelLineNumber.TabIndex = 0;
            // 
            // numericLineNumber
            // 
            this.numericLineNumber.Location = new System.Drawing.Point(12, 28);
            this.numericLineNumber.Minimum = new decimal(1);
            this.numericLineNumber.Name = "numericLineNumber";
            this.numericLineNumber.Size = new System.Drawing.Size(246, 20);
            this.numericLineNumber.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(102, 60);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(183, 60);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // GoToLineForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(270, 95);
            this.Controls.Add(this.labelLineNumber);
            this.Controls.Add(this.numericLineNumber);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GoToLineForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Go to Line";
            ((System.ComponentModel.ISupportInitialize)(this.numericLineNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labelLineNumber;
        private System.Windows.Forms.NumericUpDown numericLineNumber;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
