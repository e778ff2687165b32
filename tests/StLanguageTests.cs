/*
 * Exercises the structured-text language end to end through a real document. Each test loads text
 * with Load, which is the only route by which tokens and the parse tree come into being, then
 * reads either the live token list or the CompilationUnit the parse leaves in SemanticParseData.
 * Lexing and colouring, statement trees with block offsets, identifier classification and single
 * syntax errors are all checked this way. The last test drives STContext directly, without a
 * document. xUnit makes a new class instance per test, so every test has its own language, and
 * every loaded document has its own fresh STContext.
 */
using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.SyntaxEditor;
using SmartSTEditor.STLanguage;
using SmartSTEditor.STLanguage.Ast;
using SmartSTEditor.STLanguage.ExternalEntities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The ST language core, joined to a document the way the editor control joins it: the symbol
    /// table in Document.Tag, then the language; every edit re-lexes and parses.
    /// </summary>
    public class StLanguageTests
    {
        /// <summary>
        /// The colour assertions compare styles with Assert.Same against this same instance's
        /// HighlightingStyles, so the language used for lexing and for lookup must be one object.
        /// </summary>
        private readonly STSyntaxLanguage language = new STSyntaxLanguage();

        private Document Load(string text)
        {
            // Tag is filled before Language is assigned, matching the editor's order. The text
            // then arrives as one insertion at offset 0, so the whole program goes through the
            // same re-lex and parse that an edit gets.
            var document = new Document { Tag = new STContext() };
            document.Language = language;
            document.ReplaceText(DocumentModificationType.Other, new TextRange(0, 0), text);
            return document;
        }

        private static CompilationUnit Unit(Document document)
        {
            // The casts assume a CompilationUnit is left here even for text with syntax errors,
            // which the error theory relies on.
            return (CompilationUnit)document.SemanticParseData;
        }

        private static List<IToken> Significant(Document document)
        {
            // Drops whitespace, line breaks and the end marker so tests can index tokens by
            // position in the source. Comments are kept.
            return document.Tokens.Where(t => t.ID != STTokenID.Whitespace && t.ID != STTokenID.LineTerminator && t.ID != STTokenID.DocumentEnd).ToList();
        }

        [Fact]
        public void TextBecomesTokensWithTheirColours()
        {
            // The string is space-separated so it is both lexed and split into the expected token
            // texts. Two-character forms such as :=, ** and .. must each come out as one token.
            const string punctuators = "& , ; : + - * / ** ( ) := < <= > >= = <> . .. [ ] =>";
            Document document = Load("iF Then end_IF byte x1 16#FF T#5s INT#3 2.5 1.5E3 'it$'s' (* a\r\ncomment *) /* c */ " + punctuators);
            List<IToken> tokens = Significant(document);
            // Traced: 2.5 is the only Number, while 16#FF, T#5s, INT#3 and 1.5E3 all come out as
            // Constant. The quoted string is a single StringDelimiter token, and each comment
            // style is one MultiLineComment.
            Assert.Equal(new[] { STTokenID.IF, STTokenID.THEN, STTokenID.END_IF, STTokenID.BYTE, STTokenID.Identifier,
                STTokenID.Constant, STTokenID.Constant, STTokenID.Constant, STTokenID.Number, STTokenID.Constant,
                STTokenID.StringDelimiter, STTokenID.MultiLineComment, STTokenID.MultiLineComment }, tokens.Take(13).Select(t => t.ID));
            // The $' pair does not close the string, so the token runs to the final quote.
            Assert.Equal("'it$'s'", document.GetSubstring(tokens[10].TextRange));
            // A (* *) comment spans the line break as one token.
            Assert.Equal("(* a\r\ncomment *)", document.GetSubstring(tokens[11].TextRange));
            // Keywords in any case are named by their upper-case text and coloured as keywords.
            Assert.Equal(new[] { "IF", "THEN", "END_IF", "BYTE" }, tokens.Take(4).Select(t => t.Key));
            Assert.All(tokens.Take(4), t => Assert.Same(language.HighlightingStyles["HighlightKeyword"], language.GetHighlightingStyle(t)));
            Assert.Same(language.HighlightingStyles["HighlightString"], language.GetHighlightingStyle(tokens[10]));
            Assert.Same(language.HighlightingStyles["HighlightComment"], language.GetHighlightingStyle(tokens[12]));
            // Token 4 is x1, a plain identifier, which gets the default style rather than a
            // keyword colour.
            Assert.Same(language.HighlightingStyles["DefaultStyle"], language.GetHighlightingStyle(tokens[4]));
            // Every punctuator is one token whose ID the language names by that very text.
            Assert.Equal(punctuators.Split(' '), tokens.Skip(13).Select(t => language.GetTokenString(t.ID)));
            // Token 0 is the IF, whose matching token is END_IF.
            Assert.Equal(STTokenID.END_IF, tokens[0].MatchingTokenID);
        }

        [Fact]
        public void BlockStatementsBecomeTheTreeWithTheirBlockOffsets()
        {
            // CRLF line breaks count in the offsets, because block offsets are checked with
            // IndexOf on this exact string.
            const string program =
                "IF a > 1 THEN\r\n  b := 2;\r\nELSIF a < 0 THEN\r\n  b := 3;\r\nELSE\r\n  b := 4;\r\nEND_IF;\r\n" +
                "CASE b OF\r\n  1, 2: c := 1;\r\n  3..5: c := -2;\r\nELSE c := 0;\r\nEND_CASE;\r\n" +
                "FOR i := 1 TO 10 BY 2 DO\r\n  s := s + i;\r\nEND_FOR;\r\n" +
                "WHILE x < 5 DO x := x + 1; END_WHILE;\r\n" +
                "REPEAT y := y - 1; UNTIL y = 0 END_REPEAT;\r\n(* done *)";
            CompilationUnit unit = Unit(Load(program));
            Assert.Empty(unit.SyntaxErrors);
            var statements = Enumerable.Range(0, unit.Statements.Count).Select(i => unit.Statements[i]).ToList();
            Assert.Equal(new[] { typeof(IfStatement), typeof(CaseStatement), typeof(ForStatement), typeof(WhileStatement),
                typeof(RepeatStatement), typeof(CommentStatement) }, statements.Select(s => s.GetType()));
            string[] keywords = { "IF", "CASE", "FOR", "WHILE", "REPEAT" };
            for (int i = 0; i < keywords.Length; i++)
            {
                var block = (CompoundStatement)statements[i];
                string end = "END_" + keywords[i];
                // Each block starts at its keyword and ends just past its END_ keyword, before the
                // semicolon; for the IF block that is IndexOf("END_IF") + 6. IndexOf takes the
                // first occurrence, and each keyword first appears at its own block's start.
                Assert.Equal(program.IndexOf(keywords[i]), block.BlockStartOffset);
                Assert.Equal(program.IndexOf(end) + end.Length, block.BlockEndOffset);
            }
            var ifStatement = (IfStatement)statements[0];
            Assert.Equal(1, ifStatement.ElseIfStatements.Count);
            Assert.NotNull(ifStatement.ElseStatement);
            var caseStatement = (CaseStatement)statements[1];
            // There are two label lines, '1, 2' and '3..5'. The ELSE branch is held apart in
            // ElseStatement.
            Assert.Equal(2, caseStatement.CaseLabelStatements.Count);
            // The range 3..5 is parsed as a NumberArea label.
            Assert.IsType<NumberArea>(((CaseLabelStatement)caseStatement.CaseLabelStatements[1]).Labels[0]);
            Assert.NotNull(caseStatement.ElseStatement);
            Assert.NotNull(((ForStatement)statements[2]).ByExpression);
            Assert.NotNull(((RepeatStatement)statements[4]).UntilStatement);
            // The node at an offset knows the block around it (smart indent and end-token alignment use this).
            var assignment = (AstNode)unit.FindNodeRecursive(program.IndexOf("s := s")).ParentNode;
            Assert.IsType<AssignmentStatement>(assignment);
            Assert.Same(statements[2], assignment.ParentNode);
        }

        [Fact]
        public void IdentifiersAreClassifiedOnTheLiveTokens()
        {
            // MyType is declared nowhere, so it stays Unknown. Arguments inside call parentheses
            // gain the FBModeArgument flag, while named parameters such as IN and Q carry only
            // that flag.
            Document document = Load("VAR t : MyType; END_VAR\r\nv := ABS(x) + s.m[1] + fb(IN := y, Q => z);");
            var expected = new Dictionary<string, IdentifierTokenType>
            {
                { "t", IdentifierTokenType.VariableName },
                { "MyType", IdentifierTokenType.Unknown },
                { "v", IdentifierTokenType.VariableName },
                { "ABS", IdentifierTokenType.FunctionName },
                { "x", IdentifierTokenType.VariableName | IdentifierTokenType.FBModeArgument },
                { "s", IdentifierTokenType.VariableName },
                { "m", IdentifierTokenType.StructMember },
                { "fb", IdentifierTokenType.FunctionName },
                { "IN", IdentifierTokenType.FBModeArgument },
                { "y", IdentifierTokenType.VariableName | IdentifierTokenType.FBModeArgument },
                { "Q", IdentifierTokenType.FBModeArgument },
                { "z", IdentifierTokenType.VariableName | IdentifierTokenType.FBModeArgument },
            };
            var identifiers = document.Tokens.Where(t => t.ID == STTokenID.Identifier).Cast<STToken>().ToList();
            // Keys and Values are compared as sequences against the tokens in source order,
            // relying on the dictionary keeping insertion order.
            Assert.Equal(expected.Keys, identifiers.Select(t => document.GetSubstring(t.TextRange)));
            Assert.Equal(expected.Values, identifiers.Select(t => t.RealIdType));
            // The unit's IdTokens hold exactly these identifiers in the same order, as the offset
            // comparison shows.
            Assert.Equal(identifiers.Select(t => t.StartOffset), Unit(document).IdTokens.Select(t => t.StartOffset));
            // Index 1 is MyType, the undeclared type name.
            Assert.False(identifiers[1].IsValidIdentifierType);
        }

        [Theory]
        [InlineData("a := ;", 5, "expression expected")]
        [InlineData("a := * ;", 5, "expression expected")]
        [InlineData("a := 1 b := 2;", 7, "; expected")]
        [InlineData("IF a THEN b := 1;", 17, "END_IF expected")]
        public void SyntaxErrorIsReportedOnceAtItsPlace(string text, int offset, string message)
        {
            CompilationUnit unit = Unit(Load(text));
            SyntaxError error = Assert.Single(unit.SyntaxErrors);
            // Traced offsets: 5 is the ';' or '*' found where an expression should start, 7 is the
            // 'b' where a semicolon was due, and 17 is the end of the text for the unclosed IF.
            Assert.Equal(offset, error.TextRange.StartOffset);
            Assert.Equal(message, error.Message);
            if (text.StartsWith("IF"))
            {
                // An IF with no END_IF keeps -1 as its block end.
                Assert.Equal(-1, ((IfStatement)unit.Statements[0]).BlockEndOffset);
            }
        }

        [Fact]
        public void SymbolTableAddsRenamesAndRemoves()
        {
            var context = new STContext();
            Assert.True(context.ReloadAll);
            // ReloadAll starts true and is cleared here, so the next assertion shows that
            // AddVariable sets it again.
            context.ReloadAll = false;
            // A local variable hides a global one of the same name; removing it brings the global back.
            context.AddVariable(new Variable("n", "INT", "global", false));
            context.AddVariable(new Variable("n", "REAL", "local", true));
            // A second global of the same name replaces the first, so INT gives way to DINT.
            // Meanwhile Variables exposes the local REAL for as long as it exists.
            context.AddVariable(new Variable("n", "DINT", "global", false));
            Assert.True(context.ReloadAll);
            Assert.Equal("REAL", context.GetVariable("n", true).Type);
            Assert.Equal("DINT", context.GetVariable("n", false).Type);
            Assert.Equal("REAL", ((Variable)context.Variables["n"].Tag).Type);
            context.RemoveVariable("n", true);
            Assert.Equal("DINT", ((Variable)context.Variables["n"].Tag).Type);
            context.RemoveVariable("n", false);
            // Once the local and the global are both removed, the name is gone entirely.
            Assert.Empty(context.Variables);

            // Renaming a type (remove, add, FBStructModified) retypes the variables and members of that type.
            var timer = new FBStructDeclaration(true, "TON", "on-delay timer");
            timer.AddParameter("BOOL", "IN", "start");
            context.AddFBStructDeclaration(timer);
            var pair = new FBStructDeclaration(false, "PAIR", "");
            // PAIR has a member typed TON, so the rename must reach member types as well as
            // variables.
            pair.AddParameter("TON", "first", "");
            context.AddFBStructDeclaration(pair);
            context.AddVariable(new Variable("t1", "TON", "", true));
            context.RemoveFBStructDeclaration("TON");
            var renamed = new FBStructDeclaration(true, "TIMER", "on-delay timer");
            renamed.AddParameter("BOOL", "IN", "start");
            context.AddFBStructDeclaration(renamed);
            // The rename sequence is to remove the old declaration, add the new one, then call
            // FBStructModified with the old and new names. Both t1 and PAIR's member are retyped
            // after this step.
            context.FBStructModified("TON", "TIMER");
            Assert.Null(context.GetFBStructDeclaration("TON"));
            Assert.Equal("TIMER", context.GetVariable("t1", true).Type);
            Assert.Equal("TIMER", pair.GetParameterByName("first").Type);
            // Members of the new declaration report it as their parent type.
            Assert.Equal("TIMER", renamed.GetParameterByName("IN").ParentTypeName);
            Assert.Equal(new[] { "IN" }, renamed.GetMemberArray().Select(i => i.Text));
            context.RemoveFBStructDeclaration("PAIR");
            // Removing PAIR leaves TIMER as the only declaration.
            Assert.Equal(new[] { "TIMER" }, context.FbStructs.Keys);
        }
    }
}
