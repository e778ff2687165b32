// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// The editor control: a RichTextBox showing a Document. The Document holds the master text (with the
// host's line ends); the box shows it with every line end as one "\n", so offsets are mapped between the
// two. The box never edits its own text: keys, clipboard and drops become Document.ReplaceText calls, and
// the document's TextModified event brings each change into the box (keeping caret and scroll), repaints
// the token colours and raises TextChanged.
//
// Painting: every token gets the colours of language.GetHighlightingStyle (null: the editor's ForeColor
// and BackColor), bookmarked lines a background colour, span indicators their colours (higher priority
// on top). Text colours and underlines are formats of the box; only the runs that differ from what the
// box already shows are formatted again. Background colours are drawn over the box after it painted
// (the box under Mono draws no background of its own for a range): the range is filled and its
// characters drawn again at the box's own positions. Squiggles (a syntax error's wavy line) are drawn
// over the box the same way.
//
// Keys: typing goes language.OnSyntaxEditorKeyTyping (Cancel stops it), a Typing edit,
// OnSyntaxEditorKeyTyped, then the KeyPressTriggers of the character; Enter asks
// OnSyntaxEditorSmartIndent for the new line's indent (AutoIndent edit); Tab indents the selected lines
// or inserts a tab; Ctrl+Space lists members, Alt+Right completes the word, Ctrl+Shift+Space shows
// parameter info, Ctrl+I quick info, Ctrl+. (or Shift+Alt+F10) the smart tag at the caret; Ctrl+Z/Y undo
// and redo; Ctrl+X/C/V (and Shift+Delete, Ctrl+Insert, Shift+Insert) use the clipboard. The shortcut of
// an enabled item of the control's ContextMenuStrip runs that item first. The mouse resting on a token
// shows the message of a syntax error there, else asks OnSyntaxEditorViewMouseHover for a tip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class SyntaxEditor : RichTextBox
    {
        /// <summary>A stretch of the box's text painted with one set of colours.</summary>
        private struct Run : IEquatable<Run>
        {
            public int Start, Length, Fore, Back;
            public bool Underline;

            public bool Equals(Run other)
            {
                return Start == other.Start && Length == other.Length && Fore == other.Fore && Back == other.Back && Underline == other.Underline;
            }

            public override int GetHashCode()
            {
                return Start ^ (Length << 16) ^ Fore ^ (Back << 7);
            }
        }

        private const int WM_PAINT = 0x000F;

        private static ImageList reflectionImageList;
        private static readonly Color BookmarkBackColor = Color.LightCyan;

        private Document document;
        private EditorView view;
        private Caret caret;
        private IntelliPrompt intelliPrompt;
        private readonly PrintSettings printSettings = new PrintSettings();
        private TipPopup hoverTip;
        private Point hoverPoint;
        // Times the mouse's rest (the box's MouseHover comes once per entry under Mono).
        private readonly Timer hoverTimer = new Timer { Interval = SystemInformation.MouseHoverTime };
        // What the box shows. Text (and so the box's TextLength) answers with the document's text, so
        // the box's own content is known from here.
        private string boxText = string.Empty;
        // Box offsets of the "\n" characters that stand for a "\r\n" of the document, ascending.
        private readonly List<int> pairedLineEnds = new List<int>();
        private List<Run> painted = new List<Run>();
        // Stretches (within one line) with a background colour, drawn over the box.
        private List<Run> backgrounds = new List<Run>();
        // Stretches with a wavy line under them in the colour Fore, drawn over the box.
        private List<Run> squiggles = new List<Run>();
        private Font underlineFont;
        private bool underlineUsed;
        private int anchorOffset, caretOffset;
        private int lastAnchor = -1, lastCaret = -1;
        // Above zero while the editor changes the box itself (its events are then not the user's).
        private int updating;
        private bool suppressKeyPress;
        private bool raisingTextChanged;

        public SyntaxEditor()
        {
            Multiline = true;
            WordWrap = false;
            AcceptsTab = true;
            DetectUrls = false;
            HideSelection = false;
            ScrollBars = RichTextBoxScrollBars.Both;
            Font = new Font(FontFamily.GenericMonospace, 10f);
            view = new EditorView(this);
            caret = new Caret(this);
            intelliPrompt = new IntelliPrompt(this);
            hoverTip = new TipPopup();
            hoverTimer.Tick += OnHoverTimerTick;
            Document = new Document();
        }

        public event CancelEventHandler IntelliPromptMemberListClosed;
        public event EventHandler IntelliPromptSmartTagClicked;
        /// <summary>Raised when caret, selection, text or undo state changed.</summary>
        public event EventHandler UserInterfaceUpdate;
        public event PasteDragDropEventHandler PasteDragDrop;
        /// <summary>Raised when the caret or the selection moved.</summary>
        public new event SelectionEventHandler SelectionChanged;

        // Plain settings: the stand-in has no drag of selected text, no auto-replace, copies plain text
        // only, has no built-in context menu, no indentation guides or line number margin, and always
        // lets the view scroll as far as the box allows.
        public bool AllowDrag { get; set; }
        public bool AutoReplaceTriggersEnabled { get; set; }
        public bool CutCopyDragWithRtf { get; set; }
        public bool DefaultContextMenuEnabled { get; set; }
        public bool IndentationGuidesVisible { get; set; }
        public bool LineNumberMarginVisible { get; set; }
        public int LineNumberMarginWidth { get; set; }
        public bool ScrollPastDocumentEnd { get; set; }
        public SyntaxEditorSplitType SplitType { get; set; }

        public PrintSettings PrintSettings { get { return printSettings; } }
        public Caret Caret { get { return caret; } }
        public EditorView SelectedView { get { return view; } }
        public IntelliPrompt IntelliPrompt { get { return intelliPrompt; } }

        /// <summary>Shared icons of the member list and smart tags (12 generated images).</summary>
        public static ImageList ReflectionImageList
        {
            get
            {
                if (reflectionImageList == null)
                {
                    ImageList list = new ImageList();
                    list.ImageSize = new Size(16, 16);
                    Color[] colors = { Color.SteelBlue, Color.SeaGreen, Color.DarkOrange, Color.Purple, Color.Firebrick, Color.Teal,
                        Color.Goldenrod, Color.SlateGray, Color.MediumVioletRed, Color.RoyalBlue, Color.OliveDrab, Color.Sienna };
                    for (int i = 0; i < colors.Length; i++)
                    {
                        Bitmap bitmap = new Bitmap(16, 16);
                        using (Graphics g = Graphics.FromImage(bitmap))
                        using (Brush brush = new SolidBrush(colors[i]))
                        {
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            if (i % 3 == 0)
                                g.FillEllipse(brush, 2, 2, 12, 12);
                            else if (i % 3 == 1)
                                g.FillRectangle(brush, 3, 3, 10, 10);
                            else
                                g.FillPolygon(brush, new[] { new Point(8, 1), new Point(15, 8), new Point(8, 15), new Point(1, 8) });
                        }
                        list.Images.Add(bitmap);
                    }
                    reflectionImageList = list;
                }
                return reflectionImageList;
            }
        }

        public Document Document
        {
            get { return document; }
            set
            {
                if (value == null || value == document)
                    return;
                if (document != null)
                {
                    document.TextModified -= OnDocumentTextModified;
                    document.RepaintRequested -= OnDocumentRepaintRequested;
                    if (document.Owner == this)
                        document.Owner = null;
                }
                intelliPrompt.CloseAll();
                document = value;
                document.Owner = this;
                document.TextModified += OnDocumentTextModified;
                document.RepaintRequested += OnDocumentRepaintRequested;
                anchorOffset = caretOffset = 0;
                ShowWholeText();
                OnSelectionMaybeChanged();
            }
        }

        /// <summary>The document's whole text (with its own line ends); setting it replaces the text.</summary>
        public override string Text
        {
            get { return document != null ? document.Text : base.Text; }
            set
            {
                if (document == null)
                {
                    base.Text = value;
                    return;
                }
                document.ReplaceText(DocumentModificationType.Other, new TextRange(0, document.Length), value ?? string.Empty);
                SetSelection(0, 0);
            }
        }

        #region Offsets, caret and selection

        internal int CaretOffset { get { return caretOffset; } }
        internal int AnchorOffset { get { return anchorOffset; } }

        /// <summary>Text with each "\r\n" and lone "\r" turned into "\n", as the box shows it.</summary>
        private static string BoxForm(string text, List<int> pairs)
        {
            pairs.Clear();
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\r')
                {
                    if (i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        pairs.Add(sb.Length);
                        i++;
                    }
                    c = '\n';
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Text with every line end made "\r\n", the host's line end.</summary>
        internal static string HostLineEnds(string text)
        {
            return text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
        }

        /// <summary>Number of paired line ends whose box offset is below boxOffset.</summary>
        private int PairsBefore(int boxOffset)
        {
            int index = pairedLineEnds.BinarySearch(boxOffset);
            return index >= 0 ? index : ~index;
        }

        private int DocToBox(int offset)
        {
            int low = 0, high = pairedLineEnds.Count;
            // The i-th pair sits at document offsets pairedLineEnds[i] + i and + i + 1.
            while (low < high)
            {
                int mid = (low + high) / 2;
                if (pairedLineEnds[mid] + mid < offset)
                    low = mid + 1;
                else
                    high = mid;
            }
            return Math.Min(offset - low, boxText.Length);
        }

        private int BoxToDoc(int boxOffset)
        {
            return boxOffset + PairsBefore(boxOffset);
        }

        /// <summary>Sets the selection in document offsets (anchor may lie after caret) and shows it.</summary>
        internal void SetSelection(int anchor, int caret)
        {
            int length = document.Length;
            anchorOffset = Math.Max(0, Math.Min(anchor, length));
            caretOffset = Math.Max(0, Math.Min(caret, length));
            ShowSelection();
            OnSelectionMaybeChanged();
        }

        private void ShowSelection()
        {
            int first = DocToBox(Math.Min(anchorOffset, caretOffset));
            int last = DocToBox(Math.Max(anchorOffset, caretOffset));
            updating++;
            try
            {
                base.Select(first, last - first);
            }
            finally
            {
                updating--;
            }
        }

        /// <summary>The user moved the caret or selection in the box: take it over.</summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            if (updating > 0 || document == null || intelliPrompt == null)
                return;
            // The box has no direction: a selection still holding the old anchor at one end keeps it there.
            int first = BoxToDoc(SelectionStart);
            int last = BoxToDoc(SelectionStart + SelectionLength);
            bool backwards = first != last && last == anchorOffset;
            anchorOffset = backwards ? last : first;
            caretOffset = backwards ? first : last;
            OnSelectionMaybeChanged();
        }

        private void OnSelectionMaybeChanged()
        {
            if (anchorOffset == lastAnchor && caretOffset == lastCaret)
                return;
            lastAnchor = anchorOffset;
            lastCaret = caretOffset;
            intelliPrompt.OnCaretMoved();
            if (SelectionChanged != null)
            {
                Position position = document.PositionAt(caretOffset);
                SelectionChanged(this, new SelectionEventArgs(position, DisplayColumn(position)));
            }
            RaiseUserInterfaceUpdate();
        }

        /// <summary>Column of a position with tabs expanded.</summary>
        private int DisplayColumn(Position position)
        {
            DocumentLine line = document.Lines[position.Line];
            string text = document.GetSubstring(new TextRange(line.StartOffset, line.StartOffset + position.Character));
            int column = 0;
            foreach (char c in text)
                column = c == '\t' ? column + document.TabSize - column % document.TabSize : column + 1;
            return column;
        }

        #endregion

        #region Showing the document

        private void ShowWholeText()
        {
            updating++;
            try
            {
                // (The box's Text setter compares with the Text property, which here is the document's.)
                base.Select(0, boxText.Length);
                boxText = BoxForm(document.Text, pairedLineEnds);
                SelectedText = boxText;
            }
            finally
            {
                updating--;
            }
            Repaint(true, 0);
        }

        /// <summary>Brings a document change into the box, moves caret and selection with it, raises TextChanged.</summary>
        private void OnDocumentTextModified(object sender, DocumentModificationEventArgs e)
        {
            DocumentModification m = e.Modification;
            int oldLength = m.DeletedText.Length, newLength = m.InsertedText.Length;
            anchorOffset = FollowEdit(anchorOffset, m.StartOffset, oldLength, newLength);
            caretOffset = FollowEdit(caretOffset, m.StartOffset, oldLength, newLength);
            intelliPrompt.OnDocumentChanged(m.StartOffset, oldLength, newLength);

            List<int> newPairs = new List<int>();
            string newBox = BoxForm(document.Text, newPairs);
            int prefix = 0, max = Math.Min(boxText.Length, newBox.Length);
            while (prefix < max && boxText[prefix] == newBox[prefix])
                prefix++;
            int suffix = 0;
            while (suffix < max - prefix && boxText[boxText.Length - 1 - suffix] == newBox[newBox.Length - 1 - suffix])
                suffix++;
            // Whole lines are replaced: the box under Mono misplaces text inserted into a line whose
            // formatting is split after a tab.
            prefix = prefix == 0 ? 0 : boxText.LastIndexOf('\n', prefix - 1) + 1;
            int lineEnd = boxText.IndexOf('\n', boxText.Length - suffix);
            suffix = lineEnd < 0 ? 0 : boxText.Length - lineEnd;
            int removed = boxText.Length - prefix - suffix, added = newBox.Length - prefix - suffix;

            int top = FirstVisibleLine;
            updating++;
            try
            {
                base.Select(prefix, removed);
                SelectedText = newBox.Substring(prefix, added);
                boxText = newBox;
                pairedLineEnds.Clear();
                pairedLineEnds.AddRange(newPairs);
                painted = painted.FindAll(r => r.Start + r.Length < prefix || r.Start > prefix + removed)
                    .ConvertAll(r => { if (r.Start >= prefix + removed) r.Start += added - removed; return r; });
            }
            finally
            {
                updating--;
            }
            Repaint(false, top);
            raisingTextChanged = true;
            try
            {
                OnTextChanged(EventArgs.Empty);
            }
            finally
            {
                raisingTextChanged = false;
            }
            OnSelectionMaybeChanged();
            RaiseUserInterfaceUpdate();
        }

        /// <summary>Where an offset goes when oldLength characters at start are replaced by newLength ones.</summary>
        private static int FollowEdit(int offset, int start, int oldLength, int newLength)
        {
            if (offset < start)
                return offset;
            return offset >= start + oldLength ? offset + newLength - oldLength : start + newLength;
        }

        /// <summary>The box's own text changes are not the editor's: TextChanged is raised for document changes only.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (raisingTextChanged)
                base.OnTextChanged(e);
        }

        private void OnDocumentRepaintRequested(object sender, EventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new EventHandler(OnDocumentRepaintRequested), sender, e);
            else
                Repaint(false);
        }

        /// <summary>Paints (with all, everything again), then brings back the top line (the current one by default) and the selection.</summary>
        private void Repaint(bool all, int top = -1)
        {
            if (document == null)
                return;
            if (top < 0)
                top = FirstVisibleLine;
            updating++;
            try
            {
                if (all)
                {
                    base.Select(0, boxText.Length);
                    SelectionFont = Font;
                    painted.Clear();
                }
                Format();
                if (FirstVisibleLine != top)
                    ScrollToLine(top);
                ShowSelection();
            }
            finally
            {
                updating--;
            }
        }

        /// <summary>Formats the runs of colour that differ from what the box shows.</summary>
        private void Format()
        {
            int n = boxText.Length;
            int[] fore = new int[n], back = new int[n];
            bool[] underline = new bool[n];
            int defaultFore = ForeColor.ToArgb(), defaultBack = BackColor.ToArgb();
            for (int i = 0; i < n; i++)
            {
                fore[i] = defaultFore;
                back[i] = defaultBack;
            }
            SyntaxLanguage language = document.Language;
            if (language != null)
            {
                foreach (IToken token in document.Tokens)
                {
                    HighlightingStyle style = language.GetHighlightingStyle(token);
                    if (style != null)
                        Fill(fore, back, underline, DocToBox(token.StartOffset), DocToBox(token.EndOffset), style.ForeColor, style.BackColor, false);
                }
            }
            foreach (LineIndicator indicator in document.LineIndicators.Items)
            {
                if (indicator.LineIndex < document.Lines.Count)
                {
                    DocumentLine line = document.Lines[indicator.LineIndex];
                    Fill(fore, back, underline, DocToBox(line.StartOffset), DocToBox(line.EndOffset), Color.Empty, BookmarkBackColor, false);
                }
            }
            List<Run> waves = new List<Run>();
            foreach (SpanIndicatorLayer layer in document.SpanIndicatorLayers.ByPriority())
            {
                foreach (SpanIndicator indicator in layer.Indicators)
                {
                    Fill(fore, back, underline, DocToBox(indicator.StartOffset), DocToBox(indicator.EndOffset),
                        indicator.PaintForeColor, indicator.PaintBackColor, indicator.PaintUnderline);
                    if (!indicator.PaintSquiggleColor.IsEmpty)
                        waves.Add(new Run { Start = DocToBox(indicator.StartOffset), Length = DocToBox(indicator.EndOffset) - DocToBox(indicator.StartOffset),
                            Fore = indicator.PaintSquiggleColor.ToArgb() });
                }
            }

            // Runs stay within a line: the box under Mono fails on formatting that starts at a line end.
            List<Run> runs = new List<Run>();
            List<Run> backs = new List<Run>();
            for (int i = 0; i < n; )
            {
                int j = i + 1;
                if (boxText[i] != '\n')
                {
                    while (j < n && boxText[j] != '\n' && fore[j] == fore[i] && back[j] == back[i] && underline[j] == underline[i])
                        j++;
                    Run run = new Run { Start = i, Length = j - i, Fore = fore[i], Underline = underline[i] };
                    runs.Add(run);
                    if (back[i] != defaultBack)
                    {
                        run.Back = back[i];
                        backs.Add(run);
                    }
                }
                i = j;
            }
            HashSet<Run> shown = new HashSet<Run>(painted);
            foreach (Run run in runs)
            {
                if (shown.Contains(run))
                    continue;
                base.Select(run.Start, run.Length);
                SelectionColor = Color.FromArgb(run.Fore);
                if (run.Underline || underlineUsed)
                {
                    underlineUsed = true;
                    SelectionFont = run.Underline ? UnderlineFont : Font;
                }
            }
            painted = runs;
            if (backs.Count > 0 || backgrounds.Count > 0 || waves.Count > 0 || squiggles.Count > 0)
                Invalidate();
            backgrounds = backs;
            squiggles = waves;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && (backgrounds.Count > 0 || squiggles.Count > 0) && IsHandleCreated)
            {
                using (Graphics g = CreateGraphics())
                {
                    DrawBackgrounds(g);
                    DrawSquiggles(g);
                }
            }
        }

        /// <summary>Fills each background stretch in view and draws its characters again on top.</summary>
        private void DrawBackgrounds(Graphics g)
        {
            int lineHeight = Font.Height;
            foreach (Run run in backgrounds)
            {
                if (run.Start + run.Length > boxText.Length)
                    continue;
                Point start = GetPositionFromCharIndex(run.Start);
                if (start.Y + lineHeight < 0 || start.Y > ClientSize.Height)
                    continue;
                Font font = run.Underline ? UnderlineFont : Font;
                int end = run.Start + run.Length;
                int right = end < boxText.Length && boxText[end] != '\n' ? GetPositionFromCharIndex(end).X
                    : GetPositionFromCharIndex(end - 1).X + TextRenderer.MeasureText(g, boxText.Substring(end - 1, 1), font, Size.Empty, TextFormatFlags.NoPadding).Width;
                using (Brush brush = new SolidBrush(Color.FromArgb(run.Back)))
                    g.FillRectangle(brush, start.X, start.Y, Math.Max(right - start.X, 4), lineHeight);
                Color fore = Color.FromArgb(run.Fore);
                for (int i = run.Start; i < end; i++)
                {
                    if (!char.IsWhiteSpace(boxText[i]))
                        TextRenderer.DrawText(g, boxText.Substring(i, 1), font, GetPositionFromCharIndex(i), fore, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                }
            }
        }

        /// <summary>Draws a wavy line, two pixels up and down, under each character of each squiggle stretch.</summary>
        private void DrawSquiggles(Graphics g)
        {
            int bottom = Font.Height - 1;
            foreach (Run run in squiggles)
            {
                using (Pen pen = new Pen(Color.FromArgb(run.Fore)))
                {
                    for (int i = run.Start; i < Math.Min(run.Start + run.Length, boxText.Length); i++)
                    {
                        if (boxText[i] == '\n')
                            continue;
                        Point at = GetPositionFromCharIndex(i);
                        int right = i + 1 < boxText.Length && boxText[i + 1] != '\n' ? GetPositionFromCharIndex(i + 1).X
                            : at.X + TextRenderer.MeasureText(g, boxText.Substring(i, 1), Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                        for (int x = at.X - at.X % 2; x < right; x += 2)
                            g.DrawLine(pen, x, at.Y + bottom - x / 2 % 2 * 2, x + 2, at.Y + bottom - 2 + x / 2 % 2 * 2);
                    }
                }
            }
        }

        private static void Fill(int[] fore, int[] back, bool[] underline, int start, int end, Color foreColor, Color backColor, bool underlined)
        {
            end = Math.Min(end, fore.Length);
            for (int i = Math.Max(0, start); i < end; i++)
            {
                if (!foreColor.IsEmpty)
                    fore[i] = foreColor.ToArgb();
                if (!backColor.IsEmpty)
                    back[i] = backColor.ToArgb();
                underline[i] |= underlined;
            }
        }

        private Font UnderlineFont
        {
            get
            {
                if (underlineFont == null)
                    underlineFont = new Font(Font, Font.Style | FontStyle.Underline);
                return underlineFont;
            }
        }

        /// <summary>The box (under Mono) drops its formatting when its window is created: paint it all again.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Repaint(true);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            underlineFont = null;
            Repaint(true);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            Repaint(false);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            Repaint(false);
        }

        #endregion

        #region Scrolling and positions

        /// <summary>Index of the top line in view; setting it scrolls there and puts the caret at that line's start.</summary>
        internal int FirstVisibleLine
        {
            get { return GetLineFromCharIndex(GetCharIndexFromPosition(new Point(1, 1))); }
            set
            {
                int line = Math.Max(0, Math.Min(value, document.Lines.Count - 1));
                ScrollToLine(line);
                int offset = document.Lines[line].StartOffset;
                SetSelection(offset, offset);
            }
        }

        /// <summary>Scrolls the box so that line is at the top (the box's selection is left to the caller).</summary>
        private void ScrollToLine(int line)
        {
            updating++;
            try
            {
                // Scrolling to the end and back up leaves the line at the top.
                base.Select(boxText.Length, 0);
                ScrollToCaret();
                base.Select(GetFirstCharIndexFromLine(Math.Max(0, Math.Min(line, document.Lines.Count - 1))), 0);
                ScrollToCaret();
            }
            finally
            {
                updating--;
            }
        }

        /// <summary>Scrolls offset into view: with center to the middle of the view, else just far enough.</summary>
        internal void ScrollIntoView(int offset, bool center)
        {
            int line = document.Lines.IndexOf(offset);
            int top = FirstVisibleLine;
            int visible = Math.Max(1, ClientSize.Height / Math.Max(1, Font.Height));
            if (line >= top && line < top + visible)
                return;
            if (center)
                ScrollToLine(Math.Max(0, line - visible / 2));
            else
            {
                updating++;
                try
                {
                    base.Select(DocToBox(offset), 0);
                    ScrollToCaret();
                }
                finally
                {
                    updating--;
                }
            }
            ShowSelection();
        }

        /// <summary>Screen point just below the character at a document offset (where popups open).</summary>
        internal Point ScreenPointBelow(int offset)
        {
            int box = DocToBox(offset);
            Point p;
            if (box >= boxText.Length && box > 0 && boxText[box - 1] != '\n')
            {
                p = GetPositionFromCharIndex(box - 1);
                p.X += TextRenderer.MeasureText(boxText.Substring(box - 1, 1), Font).Width;
            }
            else
                p = GetPositionFromCharIndex(Math.Min(box, Math.Max(0, boxText.Length - 1)));
            return PointToScreen(new Point(p.X, p.Y + Font.Height + 2));
        }

        #endregion

        #region Editing

        /// <summary>Replaces the selection with text as one edit; the caret ends after it.</summary>
        internal void ReplaceSelection(DocumentModificationType type, string text)
        {
            int first = Math.Min(anchorOffset, caretOffset);
            ReplaceAndMoveCaret(type, first, Math.Abs(caretOffset - anchorOffset), text);
        }

        /// <summary>Replaces [start, start + length) with text; the caret ends after the text.</summary>
        internal bool ReplaceAndMoveCaret(DocumentModificationType type, int start, int length, string text)
        {
            // With caret and anchor inside the range, the edit itself carries them past the new text (and
            // any edit the language makes from its hooks moves them along).
            int end = start + length;
            if (caretOffset < start || caretOffset > end || anchorOffset < start || anchorOffset > end)
                SetSelection(end, end);
            return document.ReplaceText(type, start, length, text, DocumentModificationOptions.CheckReadOnly);
        }

        /// <summary>Indentation of the given width: tabs (and spaces for the rest), or spaces only.</summary>
        internal string IndentString(int columns)
        {
            columns = Math.Max(0, columns);
            if (document.AutoConvertTabsToSpaces)
                return new string(' ', columns);
            return new string('\t', columns / document.TabSize) + new string(' ', columns % document.TabSize);
        }

        private void TypeChar(char c)
        {
            if (document.ReadOnly)
                return;
            intelliPrompt.MemberList.OnCharTyping(c);
            ReplaceSelection(DocumentModificationType.Typing, c.ToString());
            intelliPrompt.ParameterInfo.OnCharTyped(c);
            SyntaxLanguage language = document.Language;
            if (language == null)
                return;
            language.OnSyntaxEditorKeyTyped(this, new KeyTypedEventArgs(c));
            IToken token = caretOffset > 0 ? document.Tokens.GetTokenAtOffset(caretOffset - 1) : null;
            foreach (Trigger trigger in language.Triggers.Items)
            {
                KeyPressTrigger keyPressTrigger = trigger as KeyPressTrigger;
                if (keyPressTrigger != null && keyPressTrigger.Matches(c) && token != null
                    && keyPressTrigger.ValidLexicalStates.Contains(token.LexicalState))
                    language.OnSyntaxEditorTriggerActivated(this, new TriggerEventArgs(keyPressTrigger));
            }
        }

        /// <summary>Enter: a line break and the indent the language asks for, as one AutoIndent edit.</summary>
        private void NewLine()
        {
            if (document.ReadOnly)
                return;
            string lineText = view.CurrentDocumentLine.Text;
            int indent = 0;
            foreach (char c in lineText)
            {
                if (c == '\t')
                    indent += document.TabSize - indent % document.TabSize;
                else if (c == ' ')
                    indent++;
                else
                    break;
            }
            SmartIndentEventArgs e = new SmartIndentEventArgs(indent);
            if (document.Language != null)
                document.Language.OnSyntaxEditorSmartIndent(this, e);
            ReplaceSelection(DocumentModificationType.AutoIndent, "\r\n" + IndentString(e.IndentAmount));
        }

        private void Backspace()
        {
            if (document.ReadOnly)
                return;
            if (anchorOffset != caretOffset)
            {
                ReplaceSelection(DocumentModificationType.Typing, string.Empty);
                return;
            }
            if (caretOffset == 0)
                return;
            int length = caretOffset >= 2 && document.GetSubstring(new TextRange(caretOffset - 2, caretOffset)) == "\r\n" ? 2 : 1;
            document.ReplaceText(DocumentModificationType.Typing, caretOffset - length, length, string.Empty, DocumentModificationOptions.CheckReadOnly);
        }

        /// <summary>Runs an IntelliPrompt command of the language if the language supports it.</summary>
        private void Command(Func<SyntaxLanguage, bool> supported, Func<SyntaxLanguage, bool> command)
        {
            SyntaxLanguage language = document.Language;
            if (language != null && !document.ReadOnly && supported(language))
                command(language);
        }

        /// <summary>The editor's own keys; false for keys left to the box (caret movement).</summary>
        private bool ProcessEditorKey(Keys keyData)
        {
            if (intelliPrompt.MemberList.ProcessKey(keyData))
                return true;
            switch (keyData)
            {
                case Keys.Escape:
                    intelliPrompt.CloseAll();
                    return true;
                case Keys.Control | Keys.Space:
                    Command(l => l.IntelliPromptMemberListSupported, l => l.ShowIntelliPromptMemberList(this));
                    return true;
                case Keys.Alt | Keys.Right:
                    Command(l => l.IntelliPromptMemberListSupported, l => l.IntelliPromptCompleteWord(this));
                    return true;
                case Keys.Control | Keys.Shift | Keys.Space:
                    Command(l => l.IntelliPromptParameterInfoSupported, l => l.ShowIntelliPromptParameterInfo(this));
                    return true;
                case Keys.Control | Keys.I:
                    Command(l => l.IntelliPromptQuickInfoSupported, l => l.ShowIntelliPromptQuickInfo(this));
                    return true;
                case Keys.Control | Keys.OemPeriod:
                case Keys.Shift | Keys.Alt | Keys.F10:
                    intelliPrompt.SmartTag.ShowAt(caretOffset);
                    return true;
                case Keys.Enter:
                case Keys.Shift | Keys.Enter:
                    NewLine();
                    return true;
                case Keys.Tab:
                    if (!document.ReadOnly)
                    {
                        if (document.Lines.IndexOf(anchorOffset) != document.Lines.IndexOf(caretOffset))
                            view.Indent();
                        else
                            ReplaceSelection(DocumentModificationType.Typing, IndentString(document.TabSize));
                    }
                    return true;
                case Keys.Shift | Keys.Tab:
                    view.Outdent();
                    return true;
                case Keys.Back:
                    Backspace();
                    return true;
                case Keys.Delete:
                    if (!document.ReadOnly)
                        view.Delete();
                    return true;
                case Keys.Control | Keys.X:
                case Keys.Shift | Keys.Delete:
                    view.CutToClipboard();
                    return true;
                case Keys.Control | Keys.C:
                case Keys.Control | Keys.Insert:
                    view.CopyToClipboard();
                    return true;
                case Keys.Control | Keys.V:
                case Keys.Shift | Keys.Insert:
                    view.PasteFromClipboard();
                    return true;
                case Keys.Control | Keys.Z:
                    document.UndoRedo.Undo();
                    return true;
                case Keys.Control | Keys.Y:
                    document.UndoRedo.Redo();
                    return true;
                case Keys.Control | Keys.A:
                    view.Selection.SelectAll();
                    return true;
            }
            Keys key = keyData & Keys.KeyCode;
            bool navigation = (key >= Keys.PageUp && key <= Keys.Down);
            // Other Control/Alt combinations, Insert and the box's own word deletions would edit the box.
            // (Control+Alt together is AltGr, which types characters.)
            Keys modifiers = keyData & (Keys.Control | Keys.Alt);
            return key == Keys.Insert || key == Keys.Back || key == Keys.Delete
                || ((modifiers == Keys.Control || modifiers == Keys.Alt) && !navigation);
        }

        /// <summary>
        /// The shortcut of an enabled item of the ContextMenuStrip runs the item, as the menu's click would. (Mono
        /// routes no shortcut to a menu not yet shown, and raises the menu's ItemClicked for mouse clicks only.)
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ContextMenuStrip != null)
            {
                foreach (ToolStripItem item in ContextMenuStrip.Items)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem != null && menuItem.Enabled && menuItem.ShortcutKeys == keyData)
                    {
                        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(ContextMenuStrip, new object[] { new ToolStripItemClickedEventArgs(item) });
                        item.PerformClick();
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Escape || (keyData & Keys.KeyCode) == Keys.Tab || (keyData & Keys.KeyCode) == Keys.Enter)
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            suppressKeyPress = false;
            Keys key = e.KeyData & Keys.KeyCode;
            if (document == null || key == Keys.ControlKey || key == Keys.ShiftKey || key == Keys.Menu)
            {
                base.OnKeyDown(e);
                return;
            }
            hoverTip.Hide();
            intelliPrompt.QuickInfo.Hide();
            KeyTypingEventArgs typing = new KeyTypingEventArgs(e.KeyData);
            if (document.Language != null)
                document.Language.OnSyntaxEditorKeyTyping(this, typing);
            if (typing.Cancel || ProcessEditorKey(e.KeyData))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                suppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = true;
            if (suppressKeyPress || document == null)
                return;
            if (e.KeyChar >= ' ' && e.KeyChar != '\x7f')
                TypeChar(e.KeyChar);
        }

        #endregion

        #region Mouse and drag and drop

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Math.Abs(e.X - hoverPoint.X) > 4 || Math.Abs(e.Y - hoverPoint.Y) > 4)
            {
                hoverTip.Hide();
                hoverTimer.Stop();
                hoverTimer.Start();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hoverTip.Hide();
            hoverTimer.Stop();
        }

        /// <summary>The mouse rests over text: a smart tag there opens its menu, else the language may give a tip.</summary>
        private void OnHoverTimerTick(object sender, EventArgs e)
        {
            hoverTimer.Stop();
            if (document == null || boxText.Length == 0)
                return;
            hoverPoint = PointToClient(Cursor.Position);
            int box = GetCharIndexFromPosition(hoverPoint);
            Point at = GetPositionFromCharIndex(box);
            // The nearest caret position may be the next character's: take the one whose cell holds the point.
            if (box > 0 && at.X > hoverPoint.X)
                at = GetPositionFromCharIndex(--box);
            if (box >= boxText.Length || boxText[box] == '\n' || hoverPoint.Y < at.Y || hoverPoint.Y > at.Y + Font.Height)
                return;
            int offset = BoxToDoc(box);
            if (intelliPrompt.SmartTag.ShowAt(offset))
                return;
            SyntaxLanguage language = document.Language;
            EditorViewMouseEventArgs args = new EditorViewMouseEventArgs(new HitTestResult(document.Tokens.GetTokenAtOffset(offset)));
            // A syntax error's message comes first; the language keeps a tip already set.
            SpanIndicatorLayer errors = document.SpanIndicatorLayers[SyntaxErrorSpanIndicator.LayerKey];
            if (errors != null)
            {
                foreach (SyntaxErrorSpanIndicator error in errors.Indicators)
                {
                    if (offset >= error.StartOffset && offset < error.EndOffset)
                        args.ToolTipText = IntelliPrompt.EscapeMarkupText(error.Message);
                }
            }
            if (language != null && language.IntelliPromptQuickInfoSupported)
                language.OnSyntaxEditorViewMouseHover(this, args);
            if (args.ToolTipText != null)
                hoverTip.ShowText(this, PointToScreen(new Point(hoverPoint.X, hoverPoint.Y + Font.Height + 4)), args.ToolTipText);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(string)) && !document.ReadOnly ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            OnDragEnter(e);
        }

        /// <summary>Dropped text goes in where it was dropped, after the PasteDragDrop event had its say.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            if (document.ReadOnly || !e.Data.GetDataPresent(typeof(string)))
                return;
            int offset = BoxToDoc(GetCharIndexFromPosition(PointToClient(new Point(e.X, e.Y))));
            PasteDragDropEventArgs args = new PasteDragDropEventArgs(e.Data, e, (string)e.Data.GetData(typeof(string)));
            RaisePasteDragDrop(args);
            if (!string.IsNullOrEmpty(args.Text))
                ReplaceAndMoveCaret(DocumentModificationType.DragAndDrop, offset, 0, HostLineEnds(args.Text));
            Focus();
        }

        #endregion

        #region Events

        internal void RaisePasteDragDrop(PasteDragDropEventArgs e)
        {
            if (PasteDragDrop != null)
                PasteDragDrop(this, e);
        }

        internal void RaiseIntelliPromptMemberListClosed()
        {
            if (IntelliPromptMemberListClosed != null)
                IntelliPromptMemberListClosed(this, new CancelEventArgs());
        }

        internal void RaiseIntelliPromptSmartTagClicked()
        {
            if (IntelliPromptSmartTagClicked != null)
                IntelliPromptSmartTagClicked(this, EventArgs.Empty);
        }

        private void RaiseUserInterfaceUpdate()
        {
            if (UserInterfaceUpdate != null)
                UserInterfaceUpdate(this, EventArgs.Empty);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && intelliPrompt != null)
            {
                intelliPrompt.Dispose();
                hoverTip.Dispose();
                hoverTimer.Dispose();
                if (document != null && document.Owner == this)
                    document.Owner = null;
            }
            base.Dispose(disposing);
        }
    }
}
