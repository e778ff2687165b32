// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// Lexing contract between this stand-in and the ST editor's own lexer and parser:
// * The language (MergableSyntaxLanguage) hands out its lexer through its MergableLexicalParser property.
//   IMergableLexicalParser has one method, GetNextToken(text, offset, out length, out id): it reads the
//   one token that starts at offset in text (a token may run over line ends, e.g. a comment) and gives
//   its length (> 0) and its ID (a byte); it returns false when no token starts there. It keeps no
//   state between calls: the document and the semantic parse both call it.
// * After every edit, and when Document.Language is set, the Document re-lexes its whole text from
//   offset 0: for each token it calls
//       language.CreateToken(start, length, LexicalParseFlags.None, null,
//           new LexicalStateAndIDTokenLexicalParseData(language.DefaultLexicalState, id))
//   covers each run of characters where GetNextToken returns false with one
//   language.CreateInvalidToken(start, length, language.DefaultLexicalState), and appends
//   language.CreateDocumentEndToken(text.Length, language.DefaultLexicalState) (length 0).
//   Document.Tokens thus covers the text without gaps and ends with the document end token.
// * A token class derives most easily from MergableToken: it takes CreateToken's five arguments and
//   supplies StartOffset, EndOffset, TextRange, ID and LexicalState (from the
//   LexicalStateAndIDTokenLexicalParseData); the derived class supplies Key, IsComment and MatchingTokenID.
// * TextStream counts a token whose text is all white space (line ends included) as whitespace, and a
//   token whose IsComment is true as a comment.
// * Semantic parse: MergableLexicalParserManager.PerformSemanticParse(language, reader, filename) builds a
//   manager over the request's text snapshot and calls language.PerformSemanticParse(manager). The parser's
//   lexer (STRecursiveDescentLexicalParser(language, manager)) reads manager.Text, the snapshot, and
//   manager.Tokens, the snapshot lexed exactly as above (tokens made by the language's CreateToken, the
//   document end token last); the language is its own constructor argument.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A token of a document: a range of text with a token ID and the lexical state it was read in.</summary>
    public interface IToken
    {
        int ID { get; }
        ILexicalState LexicalState { get; }
        int StartOffset { get; }
        int EndOffset { get; }
        TextRange TextRange { get; }
        string Key { get; }
        bool IsComment { get; }
        int MatchingTokenID { get; }
    }

    /// <summary>Token base class built from the five arguments of SyntaxLanguage.CreateToken.</summary>
    public abstract class MergableToken : IToken
    {
        private readonly int startOffset;
        private readonly int length;
        private readonly int id;
        private readonly ILexicalState lexicalState;

        // The flags and the parent token are taken for the CreateToken signature; tokens here are never nested.
        protected MergableToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
        {
            this.startOffset = startOffset;
            this.length = length;
            LexicalStateAndIDTokenLexicalParseData data = lexicalParseData as LexicalStateAndIDTokenLexicalParseData;
            if (data != null)
            {
                id = data.ID;
                lexicalState = data.LexicalState;
            }
        }

        public int ID { get { return id; } }
        public ILexicalState LexicalState { get { return lexicalState; } }
        public int StartOffset { get { return startOffset; } }
        public int EndOffset { get { return startOffset + length; } }
        public TextRange TextRange { get { return new TextRange(startOffset, startOffset + length); } }
        public abstract string Key { get; }
        public abstract bool IsComment { get; }
        public abstract int MatchingTokenID { get; }
    }

    /// <summary>The language's lexer (see the contract at the top of this file).</summary>
    public interface IMergableLexicalParser
    {
        /// <summary>Reads the token starting at offset in text; false when no token starts there.</summary>
        bool GetNextToken(string text, int offset, out int length, out byte tokenID);
    }

    /// <summary>Gives the language's PerformSemanticParse the text snapshot of a parse request and its tokens.</summary>
    public class MergableLexicalParserManager
    {
        private readonly MergableSyntaxLanguage language;
        private readonly string text;
        private TokenCollection tokens;

        private MergableLexicalParserManager(MergableSyntaxLanguage language, string text)
        {
            this.language = language;
            this.text = text;
        }

        /// <summary>The text snapshot being parsed.</summary>
        public string Text { get { return text; } }

        /// <summary>The snapshot lexed through the language's lexer, document end token last.</summary>
        public TokenCollection Tokens
        {
            get
            {
                if (tokens == null)
                    tokens = new TokenCollection(language, text);
                return tokens;
            }
        }

        public static object PerformSemanticParse(MergableSyntaxLanguage language, TextBufferReader reader, string filename)
        {
            return language.PerformSemanticParse(new MergableLexicalParserManager(language, reader.Text));
        }
    }

    /// <summary>Holds the text snapshot taken when a semantic parse request was made.</summary>
    public sealed class TextBufferReader
    {
        internal TextBufferReader(string text) { Text = text; }

        internal string Text { get; private set; }
    }

    public interface ILexicalState
    {
        HighlightingStyle DefaultHighlightingStyle { get; set; }
    }

    public class DefaultLexicalState : ILexicalState
    {
        private readonly string key;

        // Only the key is looked up (LexicalStateCollection); the numeric id is not read anywhere.
        public DefaultLexicalState(int id, string key)
        {
            this.key = key;
        }

        internal string Key { get { return key; } }
        public HighlightingStyle DefaultHighlightingStyle { get; set; }
    }

    /// <summary>Lexical states by key; a missing key gives null.</summary>
    public class LexicalStateCollection
    {
        private readonly List<ILexicalState> states = new List<ILexicalState>();

        internal LexicalStateCollection() { }

        public void Add(ILexicalState state)
        {
            states.Add(state);
        }

        public ILexicalState this[string key]
        {
            get { return states.Find(s => s is DefaultLexicalState && ((DefaultLexicalState)s).Key == key); }
        }

        internal bool Contains(ILexicalState state)
        {
            return states.Contains(state);
        }
    }

    [Flags]
    public enum LexicalParseFlags
    {
        None = 0
    }

    public interface ITokenLexicalParseData
    {
    }

    /// <summary>Token parse data: the lexical state and the token ID.</summary>
    public class LexicalStateAndIDTokenLexicalParseData : ITokenLexicalParseData
    {
        public LexicalStateAndIDTokenLexicalParseData(ILexicalState lexicalState, byte id)
        {
            LexicalState = lexicalState;
            ID = id;
        }

        internal ILexicalState LexicalState { get; private set; }
        internal byte ID { get; private set; }
    }

    /// <summary>The tokens of a text, in order, without gaps, document end token last.</summary>
    public class TokenCollection : IEnumerable<IToken>
    {
        private readonly List<IToken> tokens = new List<IToken>();

        /// <summary>No tokens: a document without a language.</summary>
        internal TokenCollection() { }

        /// <summary>Lexes text through the language as the contract at the top of this file says.</summary>
        internal TokenCollection(MergableSyntaxLanguage language, string text)
        {
            IMergableLexicalParser lexer = language.MergableLexicalParser;
            ILexicalState state = language.DefaultLexicalState;
            int offset = 0;
            int invalidStart = -1;
            while (offset < text.Length)
            {
                int length;
                byte id;
                if (lexer != null && lexer.GetNextToken(text, offset, out length, out id) && length > 0)
                {
                    if (invalidStart != -1)
                    {
                        tokens.Add(language.CreateInvalidToken(invalidStart, offset - invalidStart, state));
                        invalidStart = -1;
                    }
                    length = Math.Min(length, text.Length - offset);
                    tokens.Add(language.CreateToken(offset, length, LexicalParseFlags.None, null,
                        new LexicalStateAndIDTokenLexicalParseData(state, id)));
                    offset += length;
                }
                else
                {
                    if (invalidStart == -1)
                        invalidStart = offset;
                    offset++;
                }
            }
            if (invalidStart != -1)
                tokens.Add(language.CreateInvalidToken(invalidStart, text.Length - invalidStart, state));
            tokens.Add(language.CreateDocumentEndToken(text.Length, state));
        }

        internal int Count { get { return tokens.Count; } }

        internal IToken this[int index] { get { return tokens[index]; } }

        /// <summary>The token containing offset (the document end token at or past the end); null when there are no tokens.</summary>
        public IToken GetTokenAtOffset(int offset)
        {
            int index = IndexOf(offset);
            return index < 0 ? null : tokens[index];
        }

        /// <summary>Index of the token containing offset, clamped to the first and last token; -1 when empty.</summary>
        internal int IndexOf(int offset)
        {
            int low = 0, high = tokens.Count - 1, found = high < 0 ? -1 : 0;
            while (low <= high)
            {
                int mid = (low + high) / 2;
                if (tokens[mid].StartOffset <= offset)
                {
                    found = mid;
                    low = mid + 1;
                }
                else
                    high = mid - 1;
            }
            return found;
        }

        public IEnumerator<IToken> GetEnumerator() { return tokens.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return tokens.GetEnumerator(); }
    }

    /// <summary>Characters that may be typed while the member list is open without closing it.</summary>
    public class CharClass
    {
        private readonly List<char> chars = new List<char>();

        internal CharClass() { }

        public void AddRange(char[] chars)
        {
            this.chars.AddRange(chars);
        }

        /// <summary>Letters, digits and '_' always belong; AddRange extends the set.</summary>
        internal bool Contains(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || chars.Contains(c);
        }
    }

    /// <summary>A list of strings (parameter info entries).</summary>
    public class StringList
    {
        private readonly List<string> items = new List<string>();

        internal StringList() { }

        public string this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(string s)
        {
            items.Add(s);
        }

        public void Clear()
        {
            items.Clear();
        }

        internal int Count { get { return items.Count; } }
    }
}
