using System;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;
using SmartSTEditor.STLanguage.Ast;

namespace SmartSTEditor.STLanguage.ParserGenerator
{
    /// <summary>
    /// The token source of the parser: the tokens of a parse snapshot without whitespace, line ends
    /// and comments. The comments become CommentStatement nodes for outlining.
    /// </summary>
    internal class STRecursiveDescentLexicalParser
    {
        private readonly STSyntaxLanguage language;
        private readonly MergableLexicalParserManager manager;
        private readonly List<IToken> tokens = new List<IToken>();
        private readonly List<AstNode> outlingComments = new List<AstNode>();
        private int position;
        private int previousEndOffset;

        public STRecursiveDescentLexicalParser(STSyntaxLanguage language, MergableLexicalParserManager manager)
        {
            this.language = language;
            this.manager = manager;
        }

        /// <summary>
        /// Reads the snapshot's tokens: keeps the significant ones (the document end token last) and
        /// collects the comments.
        /// </summary>
        public void InitializeTokens()
        {
            tokens.Clear();
            outlingComments.Clear();
            foreach (IToken token in manager.Tokens) {
                switch (token.ID) {
                    case STTokenID.Whitespace:
                    case STTokenID.LineTerminator:
                        break;
                    case STTokenID.MultiLineComment:
                        outlingComments.Add(new CommentStatement(token.TextRange));
                        break;
                    default:
                        tokens.Add(token);
                        break;
                }
            }
            position = 0;
            previousEndOffset = 0;
        }

        /// <summary>
        /// The comment nodes found by InitializeTokens.
        /// </summary>
        public List<AstNode> OutlingComments { get => outlingComments; }

        public STSyntaxLanguage Language { get => language; }

        /// <summary>
        /// The significant tokens, in text order.
        /// </summary>
        public List<IToken> Tokens { get => tokens; }

        public int TextLength { get => manager.Text.Length; }

        /// <summary>
        /// The current token; the document end token once all are read.
        /// </summary>
        public IToken Token { get => tokens[position]; }

        /// <summary>
        /// The token count tokens after the current one (the document end token past the end).
        /// </summary>
        public IToken LookAhead(int count)
        {
            return tokens[Math.Min(position + count, tokens.Count - 1)];
        }

        /// <summary>
        /// The end offset of the last token read (0 before the first).
        /// </summary>
        public int PreviousEndOffset { get => previousEndOffset; }

        /// <summary>
        /// Moves to the next token; stays on the document end token.
        /// </summary>
        public void NextToken()
        {
            if (position < tokens.Count - 1) {
                previousEndOffset = tokens[position].EndOffset;
                position++;
            }
        }

        public string GetTokenText(IToken token)
        {
            return manager.Text.Substring(token.StartOffset, token.EndOffset - token.StartOffset);
        }
    }
}
