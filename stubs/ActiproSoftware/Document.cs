// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// The document model. Every change of the text goes through Document.ReplaceText (the editor control's
// typing, paste, delete and indent included), which in this order:
//   1. checks read-only (with DocumentModificationOptions.CheckReadOnly), changes the text, rebuilds the
//      line table, moves the span and line indicators (Shift, ShiftLines) and records the change for undo (changes made while another change's hooks run, or
//      between UndoRedo.BeginGroup and EndGroup, join its undo step);
//   2. re-lexes the whole text through the language (see Lexing.cs);
//   3. raises the internal TextModified event (the editor control moves its caret and selection, shows
//      the new text and raises its TextChanged);
//   4. calls language.OnDocumentTextChanged with the modification;
//   5. for the outermost change only, calls language.PerformSemanticParse over the whole text.
// RepaintRequested asks the editors showing the document to repaint (a style of the language, a span or
// line indicator changed).
// The text keeps the line ends it was given ("\r\n" from the host); "\r\n", "\n" and "\r" end a line.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class Document
    {
        private string text = "";
        private readonly List<int> lineStarts = new List<int> { 0 };
        private readonly List<int> lineEnds = new List<int> { 0 };
        private SyntaxLanguage language;
        private TokenCollection tokens = new TokenCollection();
        private int modificationDepth;

        public Document()
        {
            Lines = new DocumentLineCollection(this);
            UndoRedo = new UndoRedoState(this);
            Outlining = new DocumentOutlining();
            LineIndicators = new LineIndicatorCollection();
            SpanIndicatorLayers = new SpanIndicatorLayerCollection();
            LineIndicators.Changed += (sender, e) => RequestRepaint();
            SpanIndicatorLayers.Changed += (sender, e) => RequestRepaint();
        }

        /// <summary>Raised after each change of the text and tokens, before the language's hook.</summary>
        internal event EventHandler<DocumentModificationEventArgs> TextModified;

        /// <summary>Raised when the document must be painted again without a text change.</summary>
        internal event EventHandler RepaintRequested;

        /// <summary>The control showing the document; the parse results are applied on its thread.</summary>
        internal Control Owner { get; set; }

        /// <summary>Counts the changes, so that a find can tell whether the text moved on.</summary>
        internal int Version { get; private set; }

        internal string Text { get { return text; } }

        public int Length { get { return text.Length; } }
        public object Tag { get; set; }
        public bool ReadOnly { get; set; }
        // Indentation uses tabs of four columns; no caller changes either setting.
        public int TabSize { get; } = 4;
        public bool AutoConvertTabsToSpaces { get; }
        public DocumentLineCollection Lines { get; private set; }
        public TokenCollection Tokens { get { return tokens; } }
        public UndoRedoState UndoRedo { get; private set; }
        public DocumentOutlining Outlining { get; private set; }
        public LineIndicatorCollection LineIndicators { get; private set; }
        public SpanIndicatorLayerCollection SpanIndicatorLayers { get; private set; }
        /// <summary>The last completed semantic parse result; null before the first parse.</summary>
        public ISemanticParseData SemanticParseData { get; private set; }

        public SyntaxLanguage Language
        {
            get { return language; }
            set
            {
                if (language != null)
                    language.StylesChanged -= OnLanguageStylesChanged;
                language = value;
                if (language != null)
                    language.StylesChanged += OnLanguageStylesChanged;
                Relex();
                RequestRepaint();
                if (language != null)
                    language.PerformSemanticParse(this, new TextRange(0, text.Length), SemanticParseFlags.None);
            }
        }

        public string GetSubstring(TextRange textRange)
        {
            int first = Math.Max(0, Math.Min(textRange.FirstOffset, text.Length));
            int last = Math.Max(first, Math.Min(textRange.LastOffset, text.Length));
            return text.Substring(first, last - first);
        }

        public TextStream GetTextStream(int offset)
        {
            return new TextStream(this, offset);
        }

        public bool ReplaceText(DocumentModificationType type, int offset, int length, string text, DocumentModificationOptions options)
        {
            return Modify(type, offset, length, text, options, true);
        }

        public bool ReplaceText(DocumentModificationType type, TextRange textRange, string text, DocumentModificationOptions options)
        {
            return Modify(type, textRange.FirstOffset, textRange.Length, text, options, true);
        }

        public bool ReplaceText(DocumentModificationType type, TextRange textRange, string text)
        {
            return Modify(type, textRange.FirstOffset, textRange.Length, text, DocumentModificationOptions.None, true);
        }

        /// <summary>The change described at the top of this file; recordUndo is false while undoing or redoing.</summary>
        internal bool Modify(DocumentModificationType type, int offset, int length, string newText, DocumentModificationOptions options, bool recordUndo)
        {
            if ((options & DocumentModificationOptions.CheckReadOnly) != 0 && ReadOnly)
                return false;
            offset = Math.Max(0, Math.Min(offset, text.Length));
            length = Math.Max(0, Math.Min(length, text.Length - offset));
            newText = newText ?? "";
            string deletedText = text.Substring(offset, length);
            if (deletedText.Length == 0 && newText.Length == 0)
                return true;

            text = text.Remove(offset, length).Insert(offset, newText);
            Version++;
            BuildLines();
            DocumentModification modification = new DocumentModification(type, offset, Lines.IndexOf(offset), deletedText, newText);
            SpanIndicatorLayers.Shift(offset, deletedText.Length, newText.Length);
            LineIndicators.ShiftLines(modification.StartLineIndex, CountLineBreaks(deletedText), CountLineBreaks(newText));
            if (recordUndo)
                UndoRedo.Record(modification, modificationDepth > 0);
            Relex();

            modificationDepth++;
            try
            {
                DocumentModificationEventArgs e = new DocumentModificationEventArgs(modification);
                if (TextModified != null)
                    TextModified(this, e);
                if (language != null)
                {
                    language.OnDocumentTextChanged(this, e);
                    if (modificationDepth == 1)
                        language.PerformSemanticParse(this, new TextRange(0, text.Length), SemanticParseFlags.None);
                }
            }
            finally
            {
                modificationDepth--;
            }
            return true;
        }

        /// <summary>
        /// Stores a parse result, underlines its syntax errors in place of the last ones (when the language
        /// shows errors), then runs the language's hook and the automatic outlining (UI thread).
        /// </summary>
        internal void ApplySemanticParseData(ISemanticParseData data, TextRange parseTextRange)
        {
            SemanticParseData = data;
            if (language == null)
                return;
            SpanIndicatorLayer errors = SpanIndicatorLayers[SyntaxErrorSpanIndicator.LayerKey];
            if (errors == null)
            {
                errors = new SpanIndicatorLayer(SyntaxErrorSpanIndicator.LayerKey, 1);
                SpanIndicatorLayers.Add(errors);
            }
            errors.Clear();
            if (language.ErrorDisplayEnabled)
            {
                foreach (SyntaxError error in data.SyntaxErrors)
                    errors.Add(new SyntaxErrorSpanIndicator(error.Message), error.TextRange);
            }
            language.OnDocumentSemanticParseDataChanged(this, EventArgs.Empty);
            if (language.AutomaticOutliningBehavior == AutomaticOutliningBehavior.SemanticParseDataChange
                && Outlining.Mode == OutliningMode.Automatic)
                language.PerformAutomaticOutlining(this, parseTextRange);
        }

        private void RequestRepaint()
        {
            if (RepaintRequested != null)
                RepaintRequested(this, EventArgs.Empty);
        }

        internal Position PositionAt(int offset)
        {
            int line = Lines.IndexOf(offset);
            return new Position(line, Math.Max(0, Math.Min(offset, text.Length) - lineStarts[line]));
        }

        internal int LineStart(int index) { return lineStarts[index]; }
        internal int LineEnd(int index) { return lineEnds[index]; }
        internal int LineCount { get { return lineStarts.Count; } }

        private void OnLanguageStylesChanged(object sender, EventArgs e)
        {
            RequestRepaint();
        }

        private void Relex()
        {
            MergableSyntaxLanguage mergable = language as MergableSyntaxLanguage;
            tokens = mergable != null ? new TokenCollection(mergable, text) : new TokenCollection();
        }

        private static int CountLineBreaks(string s)
        {
            int count = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\n' || (s[i] == '\r' && (i + 1 == s.Length || s[i + 1] != '\n')))
                    count++;
            }
            return count;
        }

        private void BuildLines()
        {
            lineStarts.Clear();
            lineEnds.Clear();
            lineStarts.Add(0);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\r' || c == '\n')
                {
                    lineEnds.Add(i);
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    lineStarts.Add(i + 1);
                }
            }
            lineEnds.Add(text.Length);
        }
    }

    public class DocumentLineCollection
    {
        private readonly Document document;

        internal DocumentLineCollection(Document document)
        {
            this.document = document;
        }

        public int Count { get { return document.LineCount; } }

        public DocumentLine this[int index] { get { return new DocumentLine(document, index); } }

        /// <summary>Index of the line holding offset (a line's terminator belongs to it).</summary>
        public int IndexOf(int offset)
        {
            int low = 0, high = document.LineCount - 1, found = 0;
            while (low <= high)
            {
                int mid = (low + high) / 2;
                if (document.LineStart(mid) <= offset)
                {
                    found = mid;
                    low = mid + 1;
                }
                else
                    high = mid - 1;
            }
            return found;
        }
    }

    /// <summary>A line of a document, looked up by index each time it is read.</summary>
    public class DocumentLine
    {
        private readonly Document document;

        internal DocumentLine(Document document, int index)
        {
            this.document = document;
            Index = index;
        }

        private int Index { get; set; }

        public int StartOffset { get { return document.LineStart(Index); } }
        /// <summary>Offset of the end of the line's text, before its terminator.</summary>
        public int EndOffset { get { return document.LineEnd(Index); } }
        public int Length { get { return EndOffset - StartOffset; } }
        public TextRange TextRange { get { return new TextRange(StartOffset, EndOffset); } }
        public LineIndicatorCollection LineIndicators { get { return new LineIndicatorCollection(document.LineIndicators, Index); } }

        /// <summary>The line's text; setting it replaces the text (not the terminator) as one edit.</summary>
        public string Text
        {
            get { return document.GetSubstring(TextRange); }
            set { document.ReplaceText(DocumentModificationType.Other, TextRange, value); }
        }

        /// <summary>Indent level: width of the leading tabs and spaces divided by the tab size.</summary>
        public int TabStopLevel
        {
            get
            {
                string lineText = Text;
                int width = 0;
                foreach (char c in lineText)
                {
                    if (c == '\t')
                        width += document.TabSize - width % document.TabSize;
                    else if (c == ' ')
                        width++;
                    else
                        break;
                }
                return width / document.TabSize;
            }
        }
    }

    /// <summary>One change of a document's text.</summary>
    public class DocumentModification
    {
        internal DocumentModification(DocumentModificationType type, int startOffset, int startLineIndex, string deletedText, string insertedText)
        {
            Type = type;
            StartOffset = startOffset;
            StartLineIndex = startLineIndex;
            DeletedText = deletedText;
            InsertedText = insertedText;
        }

        public DocumentModificationType Type { get; private set; }
        public int StartOffset { get; private set; }
        public int StartLineIndex { get; private set; }
        /// <summary>Offset just after the inserted text.</summary>
        public int InsertionEndOffset { get { return StartOffset + InsertedText.Length; } }
        internal string DeletedText { get; private set; }
        internal string InsertedText { get; private set; }
    }

    [Flags]
    public enum DocumentModificationOptions
    {
        None = 0,
        /// <summary>Fail the change when the document is read-only.</summary>
        CheckReadOnly = 1
    }

    public enum DocumentModificationType
    {
        Other,
        Typing,
        Paste,
        DragAndDrop,
        AutoComplete,
        AutoIndent,
        AutoFormat,
        AutoReplace,
        Unindent
    }

    /// <summary>A range of offsets; End is exclusive and may lie before Start.</summary>
    public struct TextRange
    {
        private readonly int startOffset;
        private readonly int endOffset;

        public TextRange(int offset) : this(offset, offset) { }

        public TextRange(int startOffset, int endOffset)
        {
            this.startOffset = startOffset;
            this.endOffset = endOffset;
        }

        /// <summary>The "no range" value.</summary>
        public static TextRange Deleted { get { return new TextRange(-1, -1); } }

        public bool IsDeleted { get { return startOffset == -1 && endOffset == -1; } }
        public int StartOffset { get { return startOffset; } }
        internal int EndOffset { get { return endOffset; } }
        public int FirstOffset { get { return Math.Min(startOffset, endOffset); } }
        public int LastOffset { get { return Math.Max(startOffset, endOffset); } }
        public int Length { get { return Math.Abs(endOffset - startOffset); } }
    }

    /// <summary>A (line, character) position, both 0-based.</summary>
    public struct Position
    {
        internal Position(int line, int character)
        {
            Line = line;
            Character = character;
        }

        public int Line { get; private set; }
        internal int Character { get; private set; }
    }

    /// <summary>Undo and redo of a document's changes, one step per user action.</summary>
    public class UndoRedoState
    {
        private readonly Document document;
        private readonly Stack<List<DocumentModification>> undoSteps = new Stack<List<DocumentModification>>();
        private readonly Stack<List<DocumentModification>> redoSteps = new Stack<List<DocumentModification>>();
        private List<DocumentModification> openStep;
        private int groupDepth;

        internal UndoRedoState(Document document)
        {
            this.document = document;
        }

        public bool CanUndo { get { return undoSteps.Count > 0; } }
        public bool CanRedo { get { return redoSteps.Count > 0; } }

        public void Clear()
        {
            undoSteps.Clear();
            redoSteps.Clear();
            openStep = null;
        }

        /// <summary>Changes recorded until the matching EndGroup form one undo step.</summary>
        internal void BeginGroup()
        {
            if (groupDepth++ == 0)
                openStep = null;
        }

        internal void EndGroup()
        {
            groupDepth--;
        }

        internal void Record(DocumentModification modification, bool nested)
        {
            if ((nested || groupDepth > 0) && openStep != null)
                openStep.Add(modification);
            else
            {
                openStep = new List<DocumentModification> { modification };
                undoSteps.Push(openStep);
            }
            redoSteps.Clear();
        }

        public void Undo()
        {
            if (!CanUndo || document.ReadOnly)
                return;
            List<DocumentModification> step = undoSteps.Pop();
            openStep = null;
            for (int i = step.Count - 1; i >= 0; i--)
            {
                DocumentModification m = step[i];
                document.Modify(DocumentModificationType.Other, m.StartOffset, m.InsertedText.Length, m.DeletedText, DocumentModificationOptions.None, false);
            }
            redoSteps.Push(step);
        }

        public void Redo()
        {
            if (!CanRedo || document.ReadOnly)
                return;
            List<DocumentModification> step = redoSteps.Pop();
            openStep = null;
            foreach (DocumentModification m in step)
                document.Modify(DocumentModificationType.Other, m.StartOffset, m.DeletedText.Length, m.InsertedText, DocumentModificationOptions.None, false);
            undoSteps.Push(step);
        }
    }

    /// <summary>A cursor over a document's tokens. The "previous" token is the nearest one starting before Offset.</summary>
    public class TextStream
    {
        private readonly Document document;
        private TokenCollection tokens;
        private int offset;
        private int index;

        internal TextStream(Document document, int offset)
        {
            this.document = document;
            Offset = offset;
        }

        public Document Document { get { return document; } }

        public int Offset
        {
            get { return offset; }
            set
            {
                offset = Math.Max(0, Math.Min(value, document.Length));
                tokens = document.Tokens;
                index = tokens.IndexOf(offset);
            }
        }

        /// <summary>The token holding Offset (the document end token at the end); null without a language.</summary>
        public IToken Token
        {
            get
            {
                Refresh();
                return index < 0 ? null : tokens[index];
            }
        }

        public string TokenText
        {
            get
            {
                IToken token = Token;
                return token == null ? "" : document.GetSubstring(token.TextRange);
            }
        }

        public bool IsAtTokenStart { get { return Token != null && offset == Token.StartOffset; } }
        public int DocumentLineIndex { get { return document.Lines.IndexOf(offset); } }
        public DocumentLine DocumentLine { get { return document.Lines[DocumentLineIndex]; } }
        public bool IsAtDocumentLineStart { get { return offset == DocumentLine.StartOffset; } }

        public void GoToCurrentTokenStart()
        {
            if (Token != null)
                offset = Token.StartOffset;
        }

        public bool GoToNextToken()
        {
            Refresh();
            if (index < 0 || index + 1 >= tokens.Count)
                return false;
            MoveTo(index + 1);
            return true;
        }

        public bool GoToPreviousToken()
        {
            int previous = PreviousIndex();
            if (previous < 0)
                return false;
            MoveTo(previous);
            return true;
        }

        /// <summary>Moves to the previous token and returns it; null (and no move) at the start.</summary>
        public IToken ReadTokenReverse()
        {
            return GoToPreviousToken() ? tokens[index] : null;
        }

        /// <summary>The previous token without moving; null at the start.</summary>
        public IToken PeekTokenReverse()
        {
            int previous = PreviousIndex();
            return previous < 0 ? null : tokens[previous];
        }

        /// <summary>Moves forward to the next token that is no whitespace or comment, stopping before the document end.</summary>
        public bool GoToNextNonWhitespaceOrCommentToken()
        {
            Refresh();
            if (index < 0)
                return false;
            for (int i = index + 1; i < tokens.Count - 1; i++)
            {
                if (!IsWhitespaceOrComment(tokens[i]))
                {
                    MoveTo(i);
                    return true;
                }
            }
            return false;
        }

        public bool GoToPreviousNonWhitespaceOrCommentToken()
        {
            for (int i = PreviousIndex(); i >= 0; i--)
            {
                if (!IsWhitespaceOrComment(tokens[i]))
                {
                    MoveTo(i);
                    return true;
                }
            }
            return false;
        }

        public bool GoToPreviousTokenWithID(int id)
        {
            for (int i = PreviousIndex(); i >= 0; i--)
            {
                if (tokens[i].ID == id)
                {
                    MoveTo(i);
                    return true;
                }
            }
            return false;
        }

        public bool GoToNextMatchingToken(IToken token)
        {
            return GoToNextMatchingToken(token, token.MatchingTokenID);
        }

        /// <summary>Moves forward to the matchingTokenID token that closes token, skipping nested pairs of token.ID.</summary>
        public bool GoToNextMatchingToken(IToken token, int matchingTokenID)
        {
            Refresh();
            if (matchingTokenID == 0 || index < 0)
                return false;
            int depth = 0;
            for (int i = index + 1; i < tokens.Count; i++)
            {
                int id = tokens[i].ID;
                if (id == matchingTokenID)
                {
                    if (depth == 0)
                    {
                        MoveTo(i);
                        return true;
                    }
                    depth--;
                }
                else if (id == token.ID)
                    depth++;
            }
            return false;
        }

        public bool GoToPreviousMatchingToken(IToken token)
        {
            return GoToPreviousMatchingToken(token, token.MatchingTokenID);
        }

        /// <summary>Moves back to the nearest matchingTokenID token not paired off by a token.ID token in between.</summary>
        public bool GoToPreviousMatchingToken(IToken token, int matchingTokenID)
        {
            Refresh();
            if (matchingTokenID == 0 || index < 0)
                return false;
            int depth = 0;
            for (int i = index - 1; i >= 0; i--)
            {
                int id = tokens[i].ID;
                if (id == matchingTokenID)
                {
                    if (depth == 0)
                    {
                        MoveTo(i);
                        return true;
                    }
                    depth--;
                }
                else if (id == token.ID)
                    depth++;
            }
            return false;
        }

        /// <summary>Follows a re-lex of the document: the token index is found again from the offset.</summary>
        private void Refresh()
        {
            if (tokens != document.Tokens)
                Offset = offset;
        }

        private int PreviousIndex()
        {
            Refresh();
            if (index < 0)
                return -1;
            return offset > tokens[index].StartOffset ? index : index - 1;
        }

        private void MoveTo(int i)
        {
            index = i;
            offset = tokens[i].StartOffset;
        }

        private bool IsWhitespaceOrComment(IToken token)
        {
            if (token.IsComment)
                return true;
            if (token.EndOffset <= token.StartOffset)
                return false;
            foreach (char c in document.GetSubstring(token.TextRange))
            {
                if (!char.IsWhiteSpace(c))
                    return false;
            }
            return true;
        }
    }
}
