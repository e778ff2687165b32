// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// Find and replace over a document's text, for one editor view. A search starts at the selection end,
// or at the start of the selection with SearchInSelection,
// which confines it to the selection. Find calls that follow with the same options, on unchanged text and
// with the selection the last call left, continue that search: at the end of the region it wraps to its
// start (PastDocumentEnd from then on), and once it comes back to where it started PastSearchStartOffset
// is set. Replace keeps the search going over its own change.
using System;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public class FindReplaceOptions
    {
        /// <summary>Select each match found (default true).</summary>
        public bool ChangeSelection { get; set; } = true;
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        /// <summary>Every text is visible (there is no folding), so all of it is searched either way.</summary>
        public bool SearchHiddenText { get; set; }
        public bool SearchInSelection { get; set; }
        public string FindText { get; set; } = "";
        public string ReplaceText { get; set; } = "";
    }

    public class FindReplaceResult
    {
        internal FindReplaceResult(int startOffset)
        {
            StartOffset = startOffset;
        }

        public int StartOffset { get; private set; }
    }

    public class FindReplaceResultSet
    {
        private readonly List<FindReplaceResult> results = new List<FindReplaceResult>();

        internal FindReplaceResultSet() { }

        public int Count { get { return results.Count; } }
        public FindReplaceResult this[int index] { get { return results[index]; } }
        /// <summary>The search has wrapped past the end of the document (or of the selection).</summary>
        public bool PastDocumentEnd { get; internal set; }
        /// <summary>The search has come back past its starting offset: every match was visited.</summary>
        public bool PastSearchStartOffset { get; internal set; }
        public bool ReplaceOccurred { get; internal set; }

        internal void Add(FindReplaceResult result)
        {
            results.Add(result);
        }
    }

    public class FindReplace
    {
        /// <summary>A search in progress.</summary>
        private class SearchState
        {
            public string FindText;
            public bool MatchCase, MatchWholeWord, SearchInSelection;
            public int RegionStart, RegionEnd, StartOffset, NextOffset;
            public bool Wrapped, PassedStart;
            public int Version;
            public TextRange Selection;
        }

        private readonly SyntaxEditor editor;
        private SearchState state;

        internal FindReplace(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public FindReplaceResultSet Find(FindReplaceOptions options)
        {
            FindReplaceResultSet set = new FindReplaceResultSet();
            if (string.IsNullOrEmpty(options.FindText))
                return set;
            Document document = editor.Document;
            string text = document.Text;
            int length = options.FindText.Length;
            TextRange selection = editor.SelectedView.Selection.TextRange;
            if (!Continues(options, selection))
                state = NewSearch(options, selection, text.Length);

            int found = Search(text, options, state.NextOffset, state.RegionStart, state.RegionEnd);
            if (found < 0)
            {
                // Wrap to the other end of the region; a second wrap has passed the start for sure.
                if (state.Wrapped)
                    state.PassedStart = true;
                state.Wrapped = true;
                found = Search(text, options, state.RegionStart, state.RegionStart, state.RegionEnd);
            }
            if (found < 0)
            {
                state = null;
                return set;
            }
            if (state.Wrapped && found >= state.StartOffset)
                state.PassedStart = true;

            set.Add(new FindReplaceResult(found));
            set.PastDocumentEnd = state.Wrapped;
            set.PastSearchStartOffset = state.PassedStart;
            state.NextOffset = found + length;
            if (options.ChangeSelection)
                editor.SelectedView.Selection.TextRange = new TextRange(found, found + length);
            state.Selection = editor.SelectedView.Selection.TextRange;
            state.Version = document.Version;
            return set;
        }

        /// <summary>Replaces the selected match with ReplaceText, then finds the next match.</summary>
        public FindReplaceResultSet Replace(FindReplaceOptions options)
        {
            Document document = editor.Document;
            TextRange selection = editor.SelectedView.Selection.TextRange;
            bool replaced = false;
            if (!string.IsNullOrEmpty(options.FindText) && selection.Length == options.FindText.Length
                && IsMatchAt(document.Text, selection.FirstOffset, options))
            {
                bool continues = Continues(options, selection);
                string replacement = options.ReplaceText ?? "";
                if (document.ReplaceText(DocumentModificationType.Other, selection, replacement, DocumentModificationOptions.CheckReadOnly))
                {
                    replaced = true;
                    int first = selection.FirstOffset;
                    int delta = replacement.Length - selection.Length;
                    editor.SelectedView.Selection.TextRange = new TextRange(first + replacement.Length);
                    if (continues)
                    {
                        if (state.RegionEnd >= selection.LastOffset)
                            state.RegionEnd += delta;
                        if (state.StartOffset > first)
                            state.StartOffset = Math.Max(first, state.StartOffset + delta);
                        state.NextOffset = first + replacement.Length;
                        state.Selection = editor.SelectedView.Selection.TextRange;
                        state.Version = document.Version;
                    }
                    else
                        state = null;
                }
            }
            FindReplaceResultSet set = Find(options);
            set.ReplaceOccurred = replaced;
            return set;
        }

        /// <summary>Replaces every match (in the selection with SearchInSelection) as one undo step.</summary>
        public FindReplaceResultSet ReplaceAll(FindReplaceOptions options)
        {
            FindReplaceResultSet set = new FindReplaceResultSet();
            state = null;
            if (string.IsNullOrEmpty(options.FindText))
                return set;
            Document document = editor.Document;
            string text = document.Text;
            TextRange selection = editor.SelectedView.Selection.TextRange;
            int regionStart = options.SearchInSelection ? selection.FirstOffset : 0;
            int regionEnd = options.SearchInSelection ? selection.LastOffset : text.Length;
            int length = options.FindText.Length;

            List<int> matches = new List<int>();
            for (int p = regionStart; p + length <= regionEnd; p++)
            {
                if (IsMatchAt(text, p, options))
                {
                    matches.Add(p);
                    p += length - 1;
                }
            }

            string replacement = options.ReplaceText ?? "";
            int done = 0;
            document.UndoRedo.BeginGroup();
            try
            {
                // From the last match back, so that the offsets of the others stay valid.
                for (int i = matches.Count - 1; i >= 0; i--, done++)
                {
                    if (!document.ReplaceText(DocumentModificationType.Other, new TextRange(matches[i], matches[i] + length), replacement, DocumentModificationOptions.CheckReadOnly))
                        break;
                }
            }
            finally
            {
                document.UndoRedo.EndGroup();
            }
            int delta = replacement.Length - length;
            for (int i = matches.Count - done; i < matches.Count; i++)
                set.Add(new FindReplaceResult(matches[i] + (i - (matches.Count - done)) * delta));
            set.ReplaceOccurred = done > 0;
            return set;
        }

        private bool Continues(FindReplaceOptions options, TextRange selection)
        {
            return state != null && state.FindText == options.FindText && state.MatchCase == options.MatchCase
                && state.MatchWholeWord == options.MatchWholeWord && state.SearchInSelection == options.SearchInSelection
                && state.Version == editor.Document.Version
                && state.Selection.StartOffset == selection.StartOffset && state.Selection.EndOffset == selection.EndOffset;
        }

        private static SearchState NewSearch(FindReplaceOptions options, TextRange selection, int textLength)
        {
            SearchState s = new SearchState();
            s.FindText = options.FindText;
            s.MatchCase = options.MatchCase;
            s.MatchWholeWord = options.MatchWholeWord;
            s.SearchInSelection = options.SearchInSelection;
            s.RegionStart = options.SearchInSelection ? selection.FirstOffset : 0;
            s.RegionEnd = options.SearchInSelection ? selection.LastOffset : textLength;
            s.StartOffset = options.SearchInSelection ? s.RegionStart : selection.LastOffset;
            s.NextOffset = s.StartOffset;
            return s;
        }

        /// <summary>First match from offset towards the region end; -1 if none.</summary>
        private static int Search(string text, FindReplaceOptions options, int offset, int regionStart, int regionEnd)
        {
            int length = options.FindText.Length;
            regionEnd = Math.Min(regionEnd, text.Length);
            for (int p = Math.Max(offset, regionStart); p + length <= regionEnd; p++)
            {
                if (IsMatchAt(text, p, options))
                    return p;
            }
            return -1;
        }

        private static bool IsMatchAt(string text, int p, FindReplaceOptions options)
        {
            int length = options.FindText.Length;
            if (p < 0 || p + length > text.Length)
                return false;
            if (string.Compare(text, p, options.FindText, 0, length, options.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            return !options.MatchWholeWord
                || ((p == 0 || !IsWordChar(text[p - 1])) && (p + length == text.Length || !IsWordChar(text[p + length])));
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }
}
