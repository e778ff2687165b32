// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// The view of the editor control (there is one view: no split view), its caret and selection, and the
// plain setting types of the control. Offsets are document offsets; the control maps them to its text box.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public enum SyntaxEditorSplitType
    {
        None,
        /// <summary>Two panes above each other (stored only: the stand-in shows one pane).</summary>
        DualHorizontal
    }

    /// <summary>Print settings, kept as data (the stand-in does not print).</summary>
    public class PrintSettings
    {
        internal PrintSettings() { }

        public string DocumentTitle { get; set; }
    }

    /// <summary>What lies under the mouse.</summary>
    public class HitTestResult
    {
        internal HitTestResult(IToken token)
        {
            Token = token;
        }

        /// <summary>The token under the mouse, or null when the mouse is not over text.</summary>
        public IToken Token { get; private set; }
    }

    /// <summary>The caret of the editor.</summary>
    public class Caret
    {
        private readonly SyntaxEditor editor;

        internal Caret(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>Document offset of the caret; setting it moves the caret and empties the selection.</summary>
        public int Offset
        {
            get { return editor.CaretOffset; }
            set { editor.SetSelection(value, value); }
        }

        /// <summary>0-based character column of the caret in its line.</summary>
        public int CharacterColumn
        {
            get { return editor.Caret.DocumentPosition.Character; }
        }

        public Position DocumentPosition
        {
            get { return editor.Document.PositionAt(editor.CaretOffset); }
        }
    }

    /// <summary>The selection: from an anchor to the caret (the anchor may lie after the caret).</summary>
    public class Selection
    {
        private readonly SyntaxEditor editor;

        internal Selection(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public int FirstOffset { get { return Math.Min(editor.AnchorOffset, editor.CaretOffset); } }
        public int LastOffset { get { return Math.Max(editor.AnchorOffset, editor.CaretOffset); } }
        public int Length { get { return LastOffset - FirstOffset; } }
        public bool IsZeroLength { get { return Length == 0; } }

        /// <summary>From the anchor to the caret; setting an empty range only places the caret.</summary>
        public TextRange TextRange
        {
            get { return new TextRange(editor.AnchorOffset, editor.CaretOffset); }
            set { editor.SetSelection(value.StartOffset, value.EndOffset); }
        }

        public void SelectAll()
        {
            editor.SetSelection(0, editor.Document.Length);
        }
    }

    /// <summary>The view of the editor: selection, clipboard, indentation, scrolling and line-indicator moves.</summary>
    public class EditorView
    {
        private readonly SyntaxEditor editor;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
            Selection = new Selection(editor);
            FindReplace = new FindReplace(editor);
        }

        public Selection Selection { get; private set; }
        public FindReplace FindReplace { get; private set; }

        public DocumentLine CurrentDocumentLine
        {
            get { return editor.Document.Lines[editor.Document.Lines.IndexOf(editor.CaretOffset)]; }
        }

        /// <summary>Index of the top line shown; setting it scrolls there and puts the caret at that line's start.</summary>
        public int FirstVisibleDisplayLineIndex
        {
            get { return editor.FirstVisibleLine; }
            set { editor.FirstVisibleLine = value; }
        }

        /// <summary>The token holding the caret offset.</summary>
        public IToken GetCurrentToken()
        {
            return editor.Document.Tokens.GetTokenAtOffset(editor.CaretOffset);
        }

        public void CopyToClipboard()
        {
            if (!Selection.IsZeroLength)
                Clipboard.SetText(editor.Document.GetSubstring(Selection.TextRange));
        }

        public void CutToClipboard()
        {
            if (Selection.IsZeroLength || editor.Document.ReadOnly)
                return;
            CopyToClipboard();
            editor.ReplaceSelection(DocumentModificationType.Other, string.Empty);
        }

        /// <summary>Pastes the clipboard's text after the PasteDragDrop event (DragEventArgs null) had its say.</summary>
        public void PasteFromClipboard()
        {
            if (editor.Document.ReadOnly || !Clipboard.ContainsText())
                return;
            PasteDragDropEventArgs e = new PasteDragDropEventArgs(Clipboard.GetDataObject(), null, Clipboard.GetText());
            editor.RaisePasteDragDrop(e);
            if (!string.IsNullOrEmpty(e.Text))
                editor.ReplaceSelection(DocumentModificationType.Paste, SyntaxEditor.HostLineEnds(e.Text));
        }

        /// <summary>Deletes the selection, or the character (a "\r\n" line end as one) at the caret.</summary>
        public void Delete()
        {
            if (!Selection.IsZeroLength)
            {
                editor.ReplaceSelection(DocumentModificationType.Typing, string.Empty);
                return;
            }
            int caret = editor.CaretOffset;
            if (caret >= editor.Document.Length)
                return;
            int length = editor.Document.GetSubstring(new TextRange(caret, caret + 2)) == "\r\n" ? 2 : 1;
            editor.Document.ReplaceText(DocumentModificationType.Typing, caret, length, string.Empty, DocumentModificationOptions.CheckReadOnly);
        }

        /// <summary>Scrolls offset into view; with center, a line out of view is brought to the middle.</summary>
        public void EnsureVisible(int offset, bool center)
        {
            editor.ScrollIntoView(offset, center);
        }

        public void GotoNextLineIndicator(string key)
        {
            GotoLineIndicator(key, true);
        }

        public void GotoPreviousLineIndicator(string key)
        {
            GotoLineIndicator(key, false);
        }

        /// <summary>Moves the caret to the start of the next (previous) line holding an indicator with key, wrapping.</summary>
        private void GotoLineIndicator(string key, bool forward)
        {
            List<int> lines = editor.Document.LineIndicators.LinesWith(key);
            lines.RemoveAll(l => l >= editor.Document.Lines.Count);
            if (lines.Count == 0)
                return;
            int current = editor.Document.Lines.IndexOf(editor.CaretOffset);
            int index = forward ? lines.FindIndex(l => l > current) : lines.FindLastIndex(l => l < current);
            int target = index >= 0 ? lines[index] : (forward ? lines[0] : lines[lines.Count - 1]);
            int offset = editor.Document.Lines[target].StartOffset;
            editor.SetSelection(offset, offset);
            editor.ScrollIntoView(offset, true);
        }

        /// <summary>Indents every line the selection touches; with no selection a tab goes in at the caret.</summary>
        public void Indent()
        {
            if (Selection.IsZeroLength)
            {
                editor.ReplaceSelection(DocumentModificationType.Typing, editor.IndentString(editor.Document.TabSize));
                return;
            }
            ChangeLines(DocumentModificationType.Other, line => editor.IndentString(editor.Document.TabSize), line => 0);
        }

        /// <summary>Takes one level (a tab or up to a tab's width of spaces) off every line the selection touches.</summary>
        public void Outdent()
        {
            ChangeLines(DocumentModificationType.Unindent, line => string.Empty, line =>
            {
                string text = line.Text;
                if (text.StartsWith("\t"))
                    return 1;
                int spaces = 0;
                while (spaces < text.Length && spaces < editor.Document.TabSize && text[spaces] == ' ')
                    spaces++;
                return spaces;
            });
        }

        /// <summary>Replaces the first removeLength(line) characters of each selected line with insert(line), as one undo step.</summary>
        private void ChangeLines(DocumentModificationType type, Func<DocumentLine, string> insert, Func<DocumentLine, int> removeLength)
        {
            Document document = editor.Document;
            if (document.ReadOnly)
                return;
            int first = document.Lines.IndexOf(Selection.FirstOffset);
            int last = document.Lines.IndexOf(Selection.LastOffset);
            // A selection ending at the very start of a line leaves that line alone.
            if (last > first && document.Lines[last].StartOffset == Selection.LastOffset)
                last--;
            document.UndoRedo.BeginGroup();
            try
            {
                for (int i = first; i <= last; i++)
                {
                    DocumentLine line = document.Lines[i];
                    string text = insert(line);
                    int length = removeLength(line);
                    if (text.Length > 0 || length > 0)
                        document.ReplaceText(type, line.StartOffset, length, text, DocumentModificationOptions.CheckReadOnly);
                }
            }
            finally
            {
                document.UndoRedo.EndGroup();
            }
            if (!Selection.IsZeroLength)
                editor.SetSelection(document.Lines[first].StartOffset, document.Lines[last].EndOffset);
        }

        /// <summary>Wraps the selection in prefix and suffix as one edit; with selectText the wrapped text is selected after.</summary>
        public void InsertSurroundingText(DocumentModificationType type, string prefix, string suffix, bool selectText)
        {
            int first = Selection.FirstOffset;
            string text = prefix + editor.Document.GetSubstring(Selection.TextRange) + suffix;
            if (!editor.Document.ReplaceText(type, first, Selection.Length, text, DocumentModificationOptions.CheckReadOnly))
                return;
            if (selectText)
                editor.SetSelection(first, first + text.Length);
            else
                editor.SetSelection(first + text.Length, first + text.Length);
        }
    }
}
