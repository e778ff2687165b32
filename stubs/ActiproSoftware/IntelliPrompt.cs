// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// IntelliPrompt of the editor control: the member list is a plain popup list that completes the word,
// parameter info and quick info are plain tips showing the markup with its tags stripped, smart tags and
// code snippets are plain menus. Triggers (characters that call the language after they are typed) live
// here too.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ActiproSoftware.WinUICore;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>The IntelliPrompt services of one editor.</summary>
    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor)
        {
            MemberList = new IntelliPromptMemberList(editor);
            ParameterInfo = new IntelliPromptParameterInfo(editor);
            QuickInfo = new IntelliPromptQuickInfo(editor);
            SmartTag = new IntelliPromptSmartTag(editor);
            CodeSnippets = new IntelliPromptCodeSnippets(editor);
        }

        public IntelliPromptCodeSnippets CodeSnippets { get; private set; }
        public IntelliPromptMemberList MemberList { get; private set; }
        public IntelliPromptParameterInfo ParameterInfo { get; private set; }
        public IntelliPromptQuickInfo QuickInfo { get; private set; }
        public IntelliPromptSmartTag SmartTag { get; private set; }

        /// <summary>Escapes &amp;, &lt; and &gt; so text can sit inside markup; null gives "".</summary>
        public static string EscapeMarkupText(string text)
        {
            if (text == null)
                return string.Empty;
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>Plain text of markup: line-break tags become line ends, other tags go, entities are unescaped.</summary>
        internal static string StripMarkup(string markup)
        {
            if (markup == null)
                return string.Empty;
            string text = Regex.Replace(markup, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&").Trim();
        }

        /// <summary>Follows an edit in the document (ranges of the open popups).</summary>
        internal void OnDocumentChanged(int start, int oldLength, int newLength)
        {
            MemberList.OnDocumentChanged(start, oldLength, newLength);
            ParameterInfo.OnDocumentChanged(start, oldLength, newLength);
        }

        /// <summary>Follows a move of the caret.</summary>
        internal void OnCaretMoved()
        {
            QuickInfo.Hide();
            MemberList.OnCaretMoved();
            ParameterInfo.OnCaretMoved();
        }

        internal void CloseAll()
        {
            MemberList.Close();
            ParameterInfo.Hide();
            QuickInfo.Hide();
            SmartTag.Hide();
        }

        /// <summary>Closes the popups for good: they are windows of their own and go with the editor.</summary>
        internal void Dispose()
        {
            CloseAll();
            MemberList.Dispose();
            ParameterInfo.Dispose();
            QuickInfo.Dispose();
        }
    }

    /// <summary>A small tip window showing plain text.</summary>
    internal class TipPopup : PopupControl
    {
        private readonly Label label;

        public TipPopup()
        {
            label = new Label();
            label.AutoSize = true;
            label.BorderStyle = BorderStyle.FixedSingle;
            label.Padding = new Padding(2);
            label.BackColor = SystemColors.Info;
            label.ForeColor = SystemColors.InfoText;
            label.Location = Point.Empty;
            Controls.Add(label);
            BackColor = SystemColors.Info;
        }

        internal void ShowText(Control owner, Point screenLocation, string markup)
        {
            label.Text = IntelliPrompt.StripMarkup(markup);
            Size = label.PreferredSize;
            Location = screenLocation;
            ShowAt(owner, screenLocation);
        }
    }

    /// <summary>An entry of the member list.</summary>
    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex)
            : this(text, imageIndex, null)
        {
        }

        public IntelliPromptMemberListItem(string text, int imageIndex, object tag)
        {
            Text = text;
            ImageIndex = imageIndex;
            Tag = tag;
        }

        public string Text { get; private set; }
        public int ImageIndex { get; private set; }
        public object Tag { get; private set; }
        /// <summary>Markup shown beside the list while the item is selected.</summary>
        public string Description { get; set; }
    }

    /// <summary>The completion list: a popup list of items that replaces the word being typed.</summary>
    public class IntelliPromptMemberList
    {
        private readonly SyntaxEditor editor;
        private readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
        private readonly CharClass allowedCharacters = new CharClass();
        private PopupControl popup;
        private ListBox list;
        private TipPopup descriptionTip;
        private int startOffset;
        private int endOffset;

        internal IntelliPromptMemberList(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>Characters that may be typed while the list is open (letters, digits and '_' always may).</summary>
        public CharClass AllowedCharacters { get { return allowedCharacters; } }
        public ImageList ImageList { get; set; }
        public int Count { get { return items.Count; } }
        public bool Visible { get { return popup != null && popup.Visible; } }

        public IntelliPromptMemberListItem SelectedItem
        {
            get { return Visible ? list.SelectedItem as IntelliPromptMemberListItem : null; }
        }

        public void AddRange(IntelliPromptMemberListItem[] items)
        {
            foreach (IntelliPromptMemberListItem item in items)
                if (item != null)
                    this.items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>Shows the list at the caret; a commit inserts the item there.</summary>
        public void Show()
        {
            Show(editor.Caret.Offset, 0);
        }

        /// <summary>Shows the list; a commit replaces [offset, offset + length) (as extended by typing).</summary>
        public void Show(int offset, int length)
        {
            startOffset = offset;
            endOffset = offset + length;
            if (popup == null)
                CreatePopup();
            List<IntelliPromptMemberListItem> sorted = new List<IntelliPromptMemberListItem>(items);
            sorted.Sort((a, b) => string.Compare(a.Text, b.Text, StringComparison.OrdinalIgnoreCase));
            list.BeginUpdate();
            list.Items.Clear();
            list.Items.AddRange(sorted.ToArray());
            list.EndUpdate();
            list.ItemHeight = Math.Max(list.Font.Height, ImageList != null ? ImageList.ImageSize.Height : 0) + 4;
            popup.ShowAt(editor, editor.ScreenPointBelow(offset));
            SelectByPrefix();
        }

        /// <summary>Inserts the one item matching the text of [offset, offset + length); shows the list otherwise.</summary>
        public void CompleteWord(int offset, int length)
        {
            string prefix = editor.Document.GetSubstring(new TextRange(offset, offset + length));
            List<IntelliPromptMemberListItem> matches = items.FindAll(i => i.Text != null && i.Text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            if (matches.Count == 1)
            {
                startOffset = offset;
                endOffset = offset + length;
                Commit(matches[0]);
            }
            else
                Show(offset, length);
        }

        private void CreatePopup()
        {
            popup = new PopupControl();
            popup.Size = new Size(260, 180);
            list = new ListBox();
            list.Dock = DockStyle.Fill;
            list.IntegralHeight = false;
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.DrawItem += DrawItem;
            list.SelectedIndexChanged += (s, e) => OnSelectedItemChanged();
            list.DoubleClick += (s, e) => { if (SelectedItem != null) Commit(SelectedItem); };
            popup.Controls.Add(list);
            descriptionTip = new TipPopup();
        }

        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)list.Items[e.Index];
            int x = e.Bounds.X + 1;
            if (ImageList != null)
            {
                if (item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
                    e.Graphics.DrawImage(ImageList.Images[item.ImageIndex], x, e.Bounds.Y + (e.Bounds.Height - ImageList.ImageSize.Height) / 2);
                x += ImageList.ImageSize.Width + 3;
            }
            bool selected = (e.State & DrawItemState.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, item.Text, e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height),
                selected ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        /// <summary>Selects the first item starting with the text typed since the list opened.</summary>
        private void SelectByPrefix()
        {
            int caret = editor.Caret.Offset;
            string prefix = caret > startOffset ? editor.Document.GetSubstring(new TextRange(startOffset, caret)) : string.Empty;
            for (int i = 0; i < list.Items.Count; i++)
            {
                string text = ((IntelliPromptMemberListItem)list.Items[i]).Text ?? string.Empty;
                if (text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    list.SelectedIndex = i;
                    return;
                }
            }
        }

        private void OnSelectedItemChanged()
        {
            IntelliPromptMemberListItem item = SelectedItem;
            if (item == null || editor.Document.Language == null)
                return;
            editor.Document.Language.OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(editor, EventArgs.Empty);
            if (string.IsNullOrEmpty(item.Description))
                descriptionTip.Hide();
            else
                descriptionTip.ShowText(editor, new Point(popup.Right + 2, popup.Top), item.Description);
        }

        private void Commit(IntelliPromptMemberListItem item)
        {
            int start = startOffset, end = Math.Max(endOffset, startOffset);
            Close();
            editor.ReplaceAndMoveCaret(DocumentModificationType.AutoComplete, start, end - start, item.Text ?? string.Empty);
        }

        internal void Close()
        {
            if (!Visible)
                return;
            popup.Hide();
            descriptionTip.Hide();
            editor.RaiseIntelliPromptMemberListClosed();
        }

        internal void Dispose()
        {
            if (popup != null)
            {
                popup.Dispose();
                descriptionTip.Dispose();
            }
        }

        /// <summary>Keys that work the open list: arrows and pages move, Enter and Tab commit, Escape closes.</summary>
        internal bool ProcessKey(Keys keyData)
        {
            if (!Visible)
                return false;
            int page = Math.Max(1, list.ClientSize.Height / Math.Max(1, list.ItemHeight));
            switch (keyData)
            {
                case Keys.Up: Move(-1); return true;
                case Keys.Down: Move(1); return true;
                case Keys.PageUp: Move(-page); return true;
                case Keys.PageDown: Move(page); return true;
                case Keys.Enter:
                case Keys.Tab:
                    if (SelectedItem != null)
                        Commit(SelectedItem);
                    else
                        Close();
                    return true;
                case Keys.Escape:
                    Close();
                    return true;
            }
            return false;
        }

        private void Move(int delta)
        {
            if (list.Items.Count > 0)
                list.SelectedIndex = Math.Max(0, Math.Min(list.Items.Count - 1, list.SelectedIndex + delta));
        }

        /// <summary>A typed character that may not be part of a member name closes the list.</summary>
        internal void OnCharTyping(char c)
        {
            if (Visible && !allowedCharacters.Contains(c))
                Close();
        }

        internal void OnDocumentChanged(int start, int oldLength, int newLength)
        {
            if (!Visible)
                return;
            // Text typed at the start of the range extends the range rather than moving it.
            if (startOffset > start)
                startOffset = SpanIndicatorLayerCollection.ShiftOffset(startOffset, start, oldLength, newLength);
            endOffset = SpanIndicatorLayerCollection.ShiftOffset(endOffset, start, oldLength, newLength);
        }

        internal void OnCaretMoved()
        {
            if (!Visible)
                return;
            int caret = editor.Caret.Offset;
            if (caret < startOffset || caret > Math.Max(endOffset, startOffset))
                Close();
            else
                SelectByPrefix();
        }
    }

    /// <summary>The tip of a call's parameters; ParameterIndex follows the caret between the brackets.</summary>
    public class IntelliPromptParameterInfo
    {
        private readonly SyntaxEditor editor;
        private readonly StringList info = new StringList();
        private readonly TipPopup tip = new TipPopup();
        private int validStart;
        private int validEnd;

        internal IntelliPromptParameterInfo(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        // Kept only: the tips close with the editor's keys and caret moves.
        public bool HideOnParentFormDeactivate { get; set; }
        public bool Visible { get { return tip.Visible; } }
        /// <summary>Typing this character closes the tip.</summary>
        public char CloseDelimiterCharacter { get; set; }
        public int ParameterIndex { get; private set; }
        /// <summary>Which entry of Info is shown.</summary>
        public int SelectedIndex { get; set; }
        public object Context { get; set; }
        public StringList Info { get { return info; } }
        public Rectangle Bounds { get { return tip.Bounds; } }

        /// <summary>The caret range in which the tip stays open (it follows later edits).</summary>
        public TextRange ValidTextRange
        {
            get { return new TextRange(validStart, validEnd); }
            set { validStart = value.FirstOffset; validEnd = value.LastOffset; }
        }

        public void Hide()
        {
            tip.Hide();
        }

        internal void Dispose()
        {
            tip.Dispose();
        }

        /// <summary>Shows the selected entry again at location, after Info changed.</summary>
        public void MeasureAndResize(Point location)
        {
            if (Visible)
                tip.ShowText(editor, location, CurrentText());
        }

        public void Show(int offset)
        {
            tip.ShowText(editor, editor.ScreenPointBelow(offset), CurrentText());
        }

        private string CurrentText()
        {
            return SelectedIndex >= 0 && SelectedIndex < info.Count ? info[SelectedIndex] : string.Empty;
        }

        /// <summary>Counts the top-level commas between the start of ValidTextRange and the caret.</summary>
        public void UpdateParameterIndex()
        {
            int caret = editor.Caret.Offset;
            int index = 0, depth = 0;
            TextStream stream = editor.Document.GetTextStream(validStart);
            while (stream.Token != null && stream.Token.StartOffset < caret && stream.Token.EndOffset > stream.Token.StartOffset)
            {
                if (stream.Token.StartOffset >= validStart)
                {
                    switch (stream.TokenText)
                    {
                        case "(": case "[": depth++; break;
                        case ")": case "]": depth--; break;
                        case ",": if (depth == 0) index++; break;
                    }
                }
                if (!stream.GoToNextToken())
                    break;
            }
            ParameterIndex = index;
        }

        internal void OnCharTyped(char c)
        {
            if (Visible && c == CloseDelimiterCharacter)
                Hide();
        }

        internal void OnDocumentChanged(int start, int oldLength, int newLength)
        {
            if (!Visible)
                return;
            if (validStart > start)
                validStart = SpanIndicatorLayerCollection.ShiftOffset(validStart, start, oldLength, newLength);
            if (start >= validStart && start <= validEnd)
                validEnd = Math.Max(start + newLength, validEnd + newLength - oldLength);
            else
                validEnd = SpanIndicatorLayerCollection.ShiftOffset(validEnd, start, oldLength, newLength);
        }

        /// <summary>Closes the tip when the caret leaves ValidTextRange, else tells the language of a new index.</summary>
        internal void OnCaretMoved()
        {
            if (!Visible)
                return;
            int caret = editor.Caret.Offset;
            if (caret < validStart || caret > validEnd)
            {
                Hide();
                return;
            }
            int old = ParameterIndex;
            UpdateParameterIndex();
            if (old != ParameterIndex && editor.Document.Language != null)
                editor.Document.Language.OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(editor, EventArgs.Empty);
        }
    }

    /// <summary>A tip describing the text at an offset.</summary>
    public class IntelliPromptQuickInfo
    {
        private readonly SyntaxEditor editor;
        private readonly TipPopup tip = new TipPopup();

        internal IntelliPromptQuickInfo(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        // Kept only: the tip closes with the editor's keys, caret moves and mouse moves.
        public bool HideOnParentFormDeactivate { get; set; }

        public void Show(int offset, string text)
        {
            tip.ShowText(editor, editor.ScreenPointBelow(offset), text);
        }

        internal void Hide()
        {
            tip.Hide();
        }

        internal void Dispose()
        {
            tip.Dispose();
        }
    }

    /// <summary>A smart tag: a prompt offered over a range of text.</summary>
    public class SmartTag
    {
        public SmartTag(string key, Image image, string text)
        {
            Key = key;
            Image = image;
            Text = text;
        }

        public string Key { get; private set; }
        internal Image Image { get; private set; }
        internal string Text { get; private set; }
        public object Tag { get; set; }
    }

    /// <summary>
    /// Smart tags of the editor. Their ranges are marked by their span indicators; Ctrl+. (or Shift+Alt+F10)
    /// at a tagged range, or the mouse resting on it, opens a menu holding the tag's prompt; choosing it makes
    /// the tag the ActiveSmartTag and raises SyntaxEditor.IntelliPromptSmartTagClicked.
    /// </summary>
    public class IntelliPromptSmartTag
    {
        private const string LayerKey = "SmartTagLayer";
        private readonly SyntaxEditor editor;
        private readonly Dictionary<SmartTag, SpanIndicator> tags = new Dictionary<SmartTag, SpanIndicator>();
        private ContextMenuStrip menu;

        internal IntelliPromptSmartTag(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public SmartTag ActiveSmartTag { get; private set; }

        public void Add(SmartTag smartTag, TextRange textRange, SpanIndicator indicator)
        {
            Remove(smartTag);
            SpanIndicatorLayer layer = editor.Document.SpanIndicatorLayers[LayerKey];
            if (layer == null)
            {
                layer = new SpanIndicatorLayer(LayerKey, 0);
                editor.Document.SpanIndicatorLayers.Add(layer);
            }
            layer.Add(indicator, textRange);
            tags[smartTag] = indicator;
        }

        public void Remove(SmartTag smartTag)
        {
            SpanIndicator indicator;
            if (!tags.TryGetValue(smartTag, out indicator))
                return;
            tags.Remove(smartTag);
            if (indicator.Layer != null)
                indicator.Layer.Remove(indicator);
        }

        /// <summary>Closes the menu; no tag stays active.</summary>
        public void Hide()
        {
            if (menu != null)
                menu.Close();
            ActiveSmartTag = null;
        }

        /// <summary>Opens the menu of the tag whose range holds offset; false when none does.</summary>
        internal bool ShowAt(int offset)
        {
            if (menu != null && menu.Visible)
                return true;
            foreach (KeyValuePair<SmartTag, SpanIndicator> pair in tags)
            {
                SpanIndicator indicator = pair.Value;
                if (indicator.Layer == null || offset < indicator.StartOffset || offset > indicator.EndOffset)
                    continue;
                SmartTag smartTag = pair.Key;
                if (menu == null)
                    menu = new ContextMenuStrip();
                menu.Items.Clear();
                ToolStripItem item = menu.Items.Add(smartTag.Text, smartTag.Image);
                item.Click += (s, e) =>
                {
                    ActiveSmartTag = smartTag;
                    editor.RaiseIntelliPromptSmartTagClicked();
                };
                menu.Show(editor.ScreenPointBelow(indicator.StartOffset));
                return true;
            }
            return false;
        }
    }

    public enum CodeSnippetTypes
    {
        /// <summary>A snippet inserted in place of its shortcut or at the caret.</summary>
        Expansion
    }

    /// <summary>A code snippet: the shortcut that expands it, its title and its text.</summary>
    public class CodeSnippet
    {
        public CodeSnippet(string shortcut, string title, string text)
        {
            Shortcut = shortcut;
            Title = title;
            Text = text;
        }

        internal string Shortcut { get; private set; }
        internal string Title { get; private set; }
        internal string Text { get; private set; }
    }

    /// <summary>A list of code snippets.</summary>
    public class CodeSnippetCollection : Collection<CodeSnippet>
    {
    }

    /// <summary>Code snippets: Tab expansion of a shortcut and a menu inserting a chosen snippet.</summary>
    public class IntelliPromptCodeSnippets
    {
        private readonly SyntaxEditor editor;
        private ContextMenuStrip menu;

        internal IntelliPromptCodeSnippets(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>Replaces the word before the caret by the snippet it is the shortcut of; false if none.</summary>
        public bool CheckForCodeSnippetShortcut(CodeSnippetCollection codeSnippets)
        {
            if (codeSnippets == null)
                return false;
            int caret = editor.Caret.Offset;
            int start = caret;
            while (start > 0)
            {
                char c = editor.Document.GetSubstring(new TextRange(start - 1, start))[0];
                if (!char.IsLetterOrDigit(c) && c != '_')
                    break;
                start--;
            }
            if (start == caret)
                return false;
            string word = editor.Document.GetSubstring(new TextRange(start, caret));
            foreach (CodeSnippet snippet in codeSnippets)
            {
                if (string.Equals(snippet.Shortcut, word, StringComparison.OrdinalIgnoreCase))
                    return Insert(snippet, start, caret - start);
            }
            return false;
        }

        /// <summary>Shows a menu of the snippets under a title; the chosen one is inserted at offset (all snippets are expansions).</summary>
        public void ShowInsertSnippetPopup(int offset, string title, CodeSnippetCollection codeSnippets, CodeSnippetTypes types)
        {
            if (codeSnippets == null || codeSnippets.Count == 0)
                return;
            if (menu == null)
                menu = new ContextMenuStrip();
            menu.Items.Clear();
            ToolStripItem heading = menu.Items.Add(title);
            heading.Enabled = false;
            menu.Items.Add(new ToolStripSeparator());
            foreach (CodeSnippet snippet in codeSnippets)
            {
                CodeSnippet chosen = snippet;
                menu.Items.Add(snippet.Title ?? snippet.Shortcut, null, (s, e) => Insert(chosen, offset, 0));
            }
            menu.Show(editor.ScreenPointBelow(offset));
        }

        /// <summary>Inserts the snippet's text, its later lines indented like the line it goes into.</summary>
        private bool Insert(CodeSnippet snippet, int offset, int length)
        {
            // An open member list would otherwise take the snippet for the word it completes.
            editor.IntelliPrompt.MemberList.Close();
            DocumentLine line = editor.Document.Lines[editor.Document.Lines.IndexOf(offset)];
            string lineText = line.Text;
            int indent = 0;
            while (indent < lineText.Length && (lineText[indent] == ' ' || lineText[indent] == '\t'))
                indent++;
            string text = (snippet.Text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n" + lineText.Substring(0, indent));
            return editor.ReplaceAndMoveCaret(DocumentModificationType.Other, offset, length, text);
        }
    }

    /// <summary>Something that makes the editor call the language's OnSyntaxEditorTriggerActivated.</summary>
    public abstract class Trigger
    {
        internal Trigger(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>Fires after its character was typed where the token before the caret is in ValidLexicalStates.</summary>
    public class KeyPressTrigger : Trigger
    {
        private readonly LexicalStateCollection validLexicalStates = new LexicalStateCollection();
        private readonly bool ignoreCase;
        private readonly char character;

        public KeyPressTrigger(string key, bool ignoreCase, char character)
            : base(key)
        {
            this.ignoreCase = ignoreCase;
            this.character = character;
        }

        public LexicalStateCollection ValidLexicalStates { get { return validLexicalStates; } }

        internal bool Matches(char c)
        {
            return ignoreCase ? char.ToUpperInvariant(c) == char.ToUpperInvariant(character) : c == character;
        }
    }

    /// <summary>The triggers of a language.</summary>
    public class TriggerCollection
    {
        private readonly List<Trigger> triggers = new List<Trigger>();

        internal TriggerCollection() { }

        public void Add(Trigger trigger)
        {
            triggers.Add(trigger);
        }

        internal List<Trigger> Items { get { return triggers; } }
    }
}
