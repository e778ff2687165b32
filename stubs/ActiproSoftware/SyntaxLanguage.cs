// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// The language base: the hooks the ST language overrides are declared here and called by the stand-in.
// The Document calls MergableLexicalParser/CreateToken/CreateInvalidToken/CreateDocumentEndToken when it
// re-lexes, OnDocumentTextChanged after each edit and PerformSemanticParse after the outermost edit and when
// the language is attached; the parse service calls OnDocumentSemanticParseDataChanged and
// PerformAutomaticOutlining; the outlining parser calls SetOutliningNodeCollapsedText; the editor control
// calls the OnSyntaxEditor* hooks, the IntelliPrompt commands and GetHighlightingStyle.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public abstract class SyntaxLanguage
    {
        private readonly HighlightingStyleCollection highlightingStyles;
        private readonly LexicalStateCollection lexicalStates = new LexicalStateCollection();
        private readonly TriggerCollection triggers = new TriggerCollection();

        internal SyntaxLanguage()
        {
            highlightingStyles = new HighlightingStyleCollection(this);
            // The defaults of these two properties are whatever the language's Reset methods set.
            ResetAutomaticOutliningBehavior();
            ResetErrorDisplayEnabled();
        }

        /// <summary>Raised when a highlighting style is added or recoloured; documents using the language repaint.</summary>
        internal event EventHandler StylesChanged;

        internal void OnStylesChanged()
        {
            if (StylesChanged != null)
                StylesChanged(this, EventArgs.Empty);
        }

        public HighlightingStyleCollection HighlightingStyles { get { return highlightingStyles; } }
        public LexicalStateCollection LexicalStates { get { return lexicalStates; } }
        public TriggerCollection Triggers { get { return triggers; } }
        public ILexicalState DefaultLexicalState { get; set; }
        public AutomaticOutliningBehavior AutomaticOutliningBehavior { get; set; }
        /// <summary>True: the syntax errors of each parse result are underlined, with their messages as tips.</summary>
        public bool ErrorDisplayEnabled { get; set; }

        public abstract bool IntelliPromptMemberListSupported { get; }
        public abstract bool IntelliPromptParameterInfoSupported { get; }
        public abstract bool IntelliPromptQuickInfoSupported { get; }

        public abstract IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData);
        public abstract IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState);
        public abstract IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState);
        /// <summary>Style of a token when painting; null means the editor's default colours.</summary>
        public abstract HighlightingStyle GetHighlightingStyle(IToken token);
        public abstract string GetTokenString(int tokenID);

        public abstract void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags);
        public abstract TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange);
        public abstract void SetOutliningNodeCollapsedText(OutliningNode node);
        public abstract void ResetAutomaticOutliningBehavior();
        public abstract bool ShouldSerializeAutomaticOutliningBehavior();
        public abstract void ResetErrorDisplayEnabled();
        public abstract bool ShouldSerializeErrorDisplayEnabled();

        public abstract bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor);
        public abstract bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor);
        public abstract bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor);
        public abstract bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor);

        /// <summary>After every modification; the document's tokens already reflect it.</summary>
        protected internal virtual void OnDocumentTextChanged(Document document, DocumentModificationEventArgs e)
        {
        }

        /// <summary>After Document.SemanticParseData was set, on the UI thread.</summary>
        protected internal virtual void OnDocumentSemanticParseDataChanged(Document document, EventArgs e)
        {
        }

        /// <summary>Before a key is processed; e.Cancel stops the default handling.</summary>
        protected internal virtual void OnSyntaxEditorKeyTyping(SyntaxEditor syntaxEditor, KeyTypingEventArgs e)
        {
        }

        /// <summary>After a trigger's character was inserted in one of its valid lexical states.</summary>
        protected internal virtual void OnSyntaxEditorTriggerActivated(SyntaxEditor syntaxEditor, TriggerEventArgs e)
        {
        }

        protected internal abstract void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e);
        protected internal abstract void OnSyntaxEditorSmartIndent(SyntaxEditor syntaxEditor, SmartIndentEventArgs e);
        protected internal abstract void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e);
        protected internal abstract void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e);
        protected internal abstract void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e);
    }

    /// <summary>A language whose lexer the stand-in drives (see the contract at the top of Lexing.cs).</summary>
    public abstract class MergableSyntaxLanguage : SyntaxLanguage
    {
        // The key names the language; nothing here looks a language up by its key.
        protected MergableSyntaxLanguage(string key) { }

        protected internal abstract IMergableLexicalParser MergableLexicalParser { get; }

        /// <summary>Parses the snapshot of the manager and returns the semantic parse data; touches no editor.</summary>
        protected internal abstract object PerformSemanticParse(MergableLexicalParserManager manager);
    }

    public class HighlightingStyle
    {
        private Color foreColor;

        // The display name is not shown anywhere in the stand-in.
        public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
        {
            Key = key;
            this.foreColor = foreColor;
            BackColor = backColor;
        }

        internal string Key { get; private set; }
        internal Color BackColor { get; private set; }
        internal HighlightingStyleCollection Owner { get; set; }

        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                if (Owner != null)
                    Owner.Language.OnStylesChanged();
            }
        }
    }

    /// <summary>Highlighting styles by key; a missing key gives null.</summary>
    public class HighlightingStyleCollection
    {
        private readonly List<HighlightingStyle> styles = new List<HighlightingStyle>();

        internal HighlightingStyleCollection(SyntaxLanguage language)
        {
            Language = language;
        }

        internal SyntaxLanguage Language { get; private set; }

        public void Add(HighlightingStyle style)
        {
            styles.Add(style);
            style.Owner = this;
            Language.OnStylesChanged();
        }

        public bool Contains(string key)
        {
            return this[key] != null;
        }

        public HighlightingStyle this[string key]
        {
            get { return styles.Find(s => s.Key == key); }
        }
    }

    public enum AutomaticOutliningBehavior
    {
        /// <summary>Outlining is recomputed after each change of the semantic parse data.</summary>
        SemanticParseDataChange
    }

    public enum OutliningMode
    {
        None,
        /// <summary>The language's PerformAutomaticOutlining keeps the outlining nodes.</summary>
        Automatic
    }

    /// <summary>Outlining settings and nodes of a document; the nodes are data only (no folding UI).</summary>
    public class DocumentOutlining
    {
        internal DocumentOutlining() { }

        public OutliningMode Mode { get; set; }

        /// <summary>Current outlining nodes, ordered by start offset.</summary>
        internal List<OutliningNode> Nodes { get; } = new List<OutliningNode>();
    }

    /// <summary>A foldable range of a document, kept as data.</summary>
    public class OutliningNode
    {
        internal OutliningNode(Document document, int startOffset, int endOffset)
        {
            Document = document;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public Document Document { get; private set; }
        public int StartOffset { get; private set; }
        internal int EndOffset { get; private set; }
        /// <summary>Text shown while collapsed (kept only: there is no folding UI).</summary>
        public string CollapsedText { get; set; }

        /// <summary>The document text the node covers.</summary>
        public string Text
        {
            get { return Document.GetSubstring(new TextRange(StartOffset, EndOffset)); }
        }
    }

    public interface ICollapsibleNode
    {
        bool IsCollapsible { get; }
        int StartOffset { get; }
        /// <summary>Exclusive end offset; -1 means the node runs to the document end.</summary>
        int EndOffset { get; }
    }

    public interface IOutliningNodeParseData
    {
        bool IndicatorVisible { get; }
        bool IsLanguageTransition { get; }
    }

    /// <summary>Turns the collapsible nodes of an AST into the document's outlining nodes.</summary>
    public class CollapsibleNodeOutliningParser
    {
        public TextRange UpdateOutlining(Document document, TextRange parseTextRange, IAstNode rootNode)
        {
            List<OutliningNode> oldNodes = document.Outlining.Nodes;
            List<OutliningNode> newNodes = new List<OutliningNode>();
            List<OutliningNode> added = new List<OutliningNode>();
            Collect(document, rootNode, oldNodes, newNodes, added);
            newNodes.Sort((a, b) => a.StartOffset != b.StartOffset ? a.StartOffset.CompareTo(b.StartOffset) : b.EndOffset.CompareTo(a.EndOffset));

            // The changed range spans every node added or dropped.
            int first = int.MaxValue, last = -1;
            foreach (OutliningNode node in added)
            {
                first = Math.Min(first, node.StartOffset);
                last = Math.Max(last, node.EndOffset);
            }
            foreach (OutliningNode node in oldNodes)
            {
                if (!newNodes.Contains(node))
                {
                    first = Math.Min(first, node.StartOffset);
                    last = Math.Max(last, node.EndOffset);
                }
            }
            oldNodes.Clear();
            oldNodes.AddRange(newNodes);
            foreach (OutliningNode node in added)
                document.Language.SetOutliningNodeCollapsedText(node);
            return last == -1 ? TextRange.Deleted : new TextRange(first, Math.Min(last, document.Length));
        }

        private static void Collect(Document document, IAstNode node, List<OutliningNode> oldNodes, List<OutliningNode> newNodes, List<OutliningNode> added)
        {
            ICollapsibleNode collapsible = node as ICollapsibleNode;
            if (collapsible != null && collapsible.IsCollapsible && collapsible.StartOffset >= 0 && collapsible.StartOffset < document.Length)
            {
                int start = collapsible.StartOffset;
                int end = collapsible.EndOffset == -1 ? document.Length : Math.Min(collapsible.EndOffset, document.Length);
                // A node over the same range as before is kept with its collapsed text.
                OutliningNode outliningNode = oldNodes.Find(n => n.StartOffset == start && n.EndOffset == end);
                if (outliningNode == null)
                {
                    outliningNode = new OutliningNode(document, start, end);
                    added.Add(outliningNode);
                }
                if (!newNodes.Contains(outliningNode))
                    newNodes.Add(outliningNode);
            }
            AstNodeBase nodeBase = node as AstNodeBase;
            if (nodeBase != null)
            {
                for (int i = 0; i < nodeBase.ChildNodeCount; i++)
                    Collect(document, nodeBase.ChildNodes[i], oldNodes, newNodes, added);
            }
        }
    }
}
