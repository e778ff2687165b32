/*
 * Turns the lexer's token stream for one text snapshot into a CompilationUnit tree, marks each
 * identifier token with what it names, and collects syntax errors on the unit. Parse resets the
 * shared state and runs ParseStatements over the whole text. Each statement kind has its own
 * recursive method, and expressions go through ParseBinary, ParseUnary, ParsePrimary and
 * ParseAccess in order of binding. Open blocks push their closing keywords onto terminators, so a
 * statement list at any depth stops at the closer of any enclosing block. Expect reports without
 * consuming, and SkipToStatementEnd resynchronises at ';', a statement keyword or a closer.
 */
using System;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;
using SmartSTEditor.STLanguage.Ast;

namespace SmartSTEditor.STLanguage.ParserGenerator
{
    /// <summary>
    /// A recursive-descent parser of ST. It builds the CompilationUnit, gives every identifier token
    /// its class, and records syntax errors; on bad input it reports and skips, and never throws.
    /// </summary>
    internal class STSemanticParser
    {
        /// <summary>
        /// Binary operators by precedence, lowest first; unary operators and ** bind tighter.
        /// </summary>
        private static readonly int[][] binaryOperators = {
            new int[] { STTokenID.OR },
            new int[] { STTokenID.XOR },
            new int[] { STTokenID.AND, STTokenID.AndSign },
            new int[] { STTokenID.Equality, STTokenID.Inequality },
            new int[] { STTokenID.LessThan, STTokenID.GreaterThan, STTokenID.LessThanOrEqual, STTokenID.GreaterThanOrEqual },
            new int[] { STTokenID.Addition, STTokenID.Subtraction },
            new int[] { STTokenID.Multiplication, STTokenID.Division, STTokenID.MOD }
        };

        /// <summary>
        /// All token access goes through this lexer: Token is its current token, LookAhead peeks
        /// further on, and PreviousEndOffset is where the last consumed token ended.
        /// </summary>
        private readonly STRecursiveDescentLexicalParser lexer;
        /// <summary>
        /// Replaced by each Parse; the syntax errors and identifier tokens are collected on it.
        /// </summary>
        private CompilationUnit compilationUnit;

        /// <summary>
        /// The closing tokens of the blocks being parsed, innermost last; a statement list ends at
        /// any of them, so a missing closer ends only its own block.
        /// </summary>
        private readonly List<int[]> terminators = new List<int[]>();

        /// <summary>
        /// Number of CASE statements being parsed; inside one, a case label ends a statement list.
        /// </summary>
        private int caseDepth;

        /// <summary>
        /// Number of call argument lists being parsed.
        /// </summary>
        private int argumentDepth;

        public STSemanticParser(STRecursiveDescentLexicalParser lexer)
        {
            this.lexer = lexer;
        }

        public CompilationUnit CompilationUnit { get => compilationUnit; }

        /// <summary>
        /// Parses the whole snapshot into CompilationUnit.
        /// </summary>
        public void Parse()
        {
            // The unit spans the whole text whatever was parsed. The depth counters and the
            // terminator stack are reset so the same parser can run Parse again.
            compilationUnit = new CompilationUnit(new TextRange(0, lexer.TextLength));
            terminators.Clear();
            caseDepth = 0;
            argumentDepth = 0;
            // Identifiers the parser does not reach (skipped after an error) stay Unknown.
            foreach (IToken token in lexer.Tokens) {
                if (token.ID == STTokenID.Identifier)
                    ((STToken)token).RealIdType = IdentifierTokenType.Unknown;
            }
            // With an empty terminator stack, the top-level list runs to the end of text. A stray
            // closer such as END_IF there matches no open block, starts no statement, and is
            // reported as unexpected.
            ParseStatements(compilationUnit.Statements);
            // Collected after parsing, so every identifier token is added in token order and
            // already carries its final class.
            foreach (IToken token in lexer.Tokens) {
                if (token.ID == STTokenID.Identifier)
                    compilationUnit.IdTokens.Add(token);
            }
        }

        #region Token helpers

        private IToken Token { get => lexer.Token; }

        private void Next()
        {
            lexer.NextToken();
        }

        private bool Accept(int id)
        {
            if (Token.ID != id)
                return false;
            Next();
            return true;
        }

        /// <summary>
        /// Like Accept, consumes nothing on failure, so after the report the caller goes on from
        /// the same token.
        /// </summary>
        private bool Expect(int id)
        {
            if (Accept(id))
                return true;
            Error(string.Format("{0} expected", lexer.Language.GetTokenString(id)));
            return false;
        }

        /// <summary>
        /// Records an error at the current token; a second error at the same place, or at the token
        /// right after it (the bad token taken as an operator or comma), is dropped.
        /// </summary>
        private void Error(string message)
        {
            // Example: in x := (a b); the ')' expected error is raised at b, and the ';' expected
            // that ExpectSemicolon raises next, also at b, is dropped.
            List<SyntaxError> errors = compilationUnit.SyntaxErrors;
            if (errors.Count > 0 && (errors[errors.Count - 1].TextRange.StartOffset == Token.StartOffset
                || errors[errors.Count - 1].TextRange.LastOffset == lexer.PreviousEndOffset))
                return;
            errors.Add(new SyntaxError(Token.TextRange, message));
        }

        private void ErrorUnexpected()
        {
            // The end-of-text token gets its own message instead of quoting its text.
            if (Token.ID == STTokenID.DocumentEnd)
                Error("unexpected end of text");
            else
                Error(string.Format("unexpected '{0}'", lexer.GetTokenText(Token)));
        }

        private TextRange RangeFrom(int startOffset)
        {
            // Spans from startOffset to the end of the last consumed token. Max keeps the range
            // from ending before it starts when nothing was consumed, e.g. after ParsePrimary
            // reported a missing expression and read no token.
            return new TextRange(startOffset, Math.Max(startOffset, lexer.PreviousEndOffset));
        }

        /// <summary>
        /// Writes the class onto the token object itself, which Parse later hands to the unit
        /// through IdTokens; the cast requires every token to be an STToken.
        /// </summary>
        private void Classify(IToken token, IdentifierTokenType type)
        {
            ((STToken)token).RealIdType = type;
        }

        private bool IsTerminator(int id)
        {
            // Searches every open block, not only the innermost. In FOR ... IF ... END_FOR with no
            // END_IF, END_FOR ends the IF's list, the IF reports END_IF expected without consuming
            // anything, and the FOR then closes normally.
            foreach (int[] ids in terminators) {
                if (Array.IndexOf(ids, id) >= 0)
                    return true;
            }
            return false;
        }

        private static bool IsStatementKeyword(int id)
        {
            // Tokens that open a statement, a declaration section or a program unit;
            // SkipToStatementEnd and ParseTypeName stop before them so the next statement can
            // still be parsed.
            switch (id) {
                case STTokenID.IF:
                case STTokenID.CASE:
                case STTokenID.FOR:
                case STTokenID.WHILE:
                case STTokenID.REPEAT:
                case STTokenID.EXIT:
                case STTokenID.RETURN:
                    return true;
                default:
                    return GetSectionEnd(id) != 0;
            }
        }

        /// <summary>
        /// The closing keyword of a declaration section (VAR..., TYPE, STRUCT) or a program unit
        /// (PROGRAM, FUNCTION, ...); 0 for any other token.
        /// </summary>
        private static int GetSectionEnd(int id)
        {
            switch (id) {
                case STTokenID.VAR:
                case STTokenID.VAR_INPUT:
                case STTokenID.VAR_OUTPUT:
                case STTokenID.VAR_IN_OUT:
                case STTokenID.VAR_GLOBAL:
                case STTokenID.VAR_EXTERNAL:
                case STTokenID.VAR_TEMP: return STTokenID.END_VAR;
                case STTokenID.TYPE: return STTokenID.END_TYPE;
                case STTokenID.STRUCT: return STTokenID.END_STRUCT;
                case STTokenID.PROGRAM: return STTokenID.END_PROGRAM;
                case STTokenID.FUNCTION: return STTokenID.END_FUNCTION;
                case STTokenID.FUNCTION_BLOCK: return STTokenID.END_FUNCTION_BLOCK;
                case STTokenID.ACTION: return STTokenID.END_ACTION;
                case STTokenID.TRANSITION: return STTokenID.END_TRANSITION;
                case STTokenID.PROCEDURE: return STTokenID.END_PROCEDURE;
                case STTokenID.CONFIGURATION: return STTokenID.END_CONFIGURATION;
                default: return 0;
            }
        }

        /// <summary>
        /// Skips tokens up to and including the next ';', or up to the next statement keyword or
        /// block closer.
        /// </summary>
        private void SkipToStatementEnd()
        {
            // Stops before a closer or statement keyword without consuming it, so the enclosing
            // block can still end there. The loop always ends, since every pass consumes a token
            // and DocumentEnd stops it.
            while (Token.ID != STTokenID.DocumentEnd && !IsTerminator(Token.ID) && !IsStatementKeyword(Token.ID)) {
                bool semicolon = Token.ID == STTokenID.SemiColon;
                Next();
                if (semicolon)
                    return;
            }
        }

        private void ExpectSemicolon()
        {
            if (Accept(STTokenID.SemiColon))
                return;
            Error(string.Format("{0} expected", lexer.Language.GetTokenString(STTokenID.SemiColon)));
            // An identifier most likely starts the next statement: in a := 1 followed by b := 2;
            // nothing is skipped and b is parsed normally. Any other token is skipped up to the
            // next ';', statement keyword or closer.
            if (Token.ID != STTokenID.Identifier)
                SkipToStatementEnd();
        }

        /// <summary>
        /// Sets the end of a block: consumes its closer (and a ';' after it) or reports it missing,
        /// leaving BlockEndOffset -1.
        /// </summary>
        private void FinishBlock(CompoundStatement node, int endID)
        {
            // The ';' after the closer is optional. BlockEndOffset is the closer's end without the
            // ';', while EndOffset below also takes in a consumed ';'.
            if (Token.ID == endID) {
                Next();
                node.BlockEndOffset = lexer.PreviousEndOffset;
                Accept(STTokenID.SemiColon);
            }
            else
                Expect(endID);
            // When the closer is absent, the block ends with the last token consumed inside it;
            // Max keeps EndOffset from falling before StartOffset.
            node.EndOffset = Math.Max(node.StartOffset, lexer.PreviousEndOffset);
        }

        #endregion Token helpers

        #region Statements

        /// <summary>
        /// Parses statements into list up to the document end, a closer of an open block, or a case
        /// label inside a CASE.
        /// </summary>
        private void ParseStatements(IAstNodeList list)
        {
            // True while tokens that start no statement are being skipped one by one; a parsed
            // statement ends the run, so the next bad token is reported again.
            bool recovering = false;
            // caseDepth counts every open CASE, so inside an IF nested in a CASE a line such as 1:
            // ends the IF's list, just as it ends a branch's list.
            while (Token.ID != STTokenID.DocumentEnd && !IsTerminator(Token.ID) && !(caseDepth > 0 && IsCaseLabelStart())) {
                IToken start = Token;
                AstNode node = ParseStatement();
                if (node != null) {
                    list.Add(node);
                    recovering = false;
                }
                else if (Token == start) {
                    // A token that starts no statement is reported and skipped; the tokens after it
                    // are tried as statement starts, and only the first of a run is reported.
                    if (!recovering)
                        ErrorUnexpected();
                    recovering = true;
                    // The skipped token is one that ParseStatement left unconsumed, so each pass
                    // advances and the loop always ends.
                    Next();
                }
            }
        }

        private AstNode ParseStatement()
        {
            IToken token = Token;
            switch (token.ID) {
                case STTokenID.IF: return ParseIf();
                case STTokenID.CASE: return ParseCase();
                case STTokenID.FOR: return ParseFor();
                case STTokenID.WHILE: return ParseWhile();
                case STTokenID.REPEAT: return ParseRepeat();
                case STTokenID.SemiColon:
                    Next();
                    // A lone ';' is kept as an empty statement with the ';' range.
                    return new EmptyStatement(token.TextRange);
                case STTokenID.EXIT:
                case STTokenID.RETURN:
                    Next();
                    // EXIT has no node type of its own and is kept as an empty statement.
                    Statement statement = token.ID == STTokenID.RETURN ? (Statement)new ReturnStatement(token.TextRange) : new EmptyStatement(token.TextRange);
                    ExpectSemicolon();
                    return statement;
                case STTokenID.Identifier: return ParseAssignmentOrCall();
                default:
                    // Section openers (the VAR kinds, TYPE, STRUCT) get a declaration parse and
                    // program-unit keywords a nested statement list. Anything else returns null,
                    // which ParseStatements reports and skips.
                    int endID = GetSectionEnd(token.ID);
                    if (endID == STTokenID.END_VAR || endID == STTokenID.END_TYPE || endID == STTokenID.END_STRUCT)
                        return ParseDeclarationSection(endID);
                    if (endID != 0)
                        return ParseProgramUnit(endID);
                    return null;
            }
        }

        /// <summary>
        /// variable := expression; or a call statement such as fb1(Execute := TRUE);
        /// </summary>
        private AstNode ParseAssignmentOrCall()
        {
            int start = Token.StartOffset;
            // ParseAccess also classifies the target's identifiers, so the target is read before
            // it is known whether an assignment or a call follows.
            Expression target = ParseAccess();
            if (Accept(STTokenID.Assignment)) {
                // Arguments are evaluated left to right, so RangeFrom runs after the right side is
                // parsed and spans from the target through the expression; EndOffset then
                // stretches it over the ';'.
                AssignmentStatement assignment = new AssignmentStatement(target, ParseExpression(), RangeFrom(start));
                ExpectSemicolon();
                assignment.EndOffset = lexer.PreviousEndOffset;
                return assignment;
            }
            // IsCall is set when any name in the access chain was called, as in fb1(Execute :=
            // TRUE) or a.b(); such a statement needs only its ';'.
            if (target is FunctionAccessExpression && ((FunctionAccessExpression)target).IsCall)
                ExpectSemicolon();
            else {
                Expect(STTokenID.Assignment);
                // An identifier after the name most likely starts the next statement.
                if (Token.ID != STTokenID.Identifier)
                    SkipToStatementEnd();
            }
            // Without ':=' and not a call, the access itself is kept as the statement after the
            // error.
            return target;
        }

        private IfStatement ParseIf()
        {
            IToken ifToken = Token;
            Next();
            // The node starts with the IF keyword's range; FinishBlock later sets EndOffset to
            // cover the whole block.
            IfStatement node = new IfStatement(ParseExpression(), ifToken.TextRange);
            node.BlockStartOffset = ifToken.StartOffset;
            Expect(STTokenID.THEN);
            // ELSIF and ELSE end the THEN list and stay terminators through the ELSIF and ELSE
            // lists. A stray ELSIF after ELSE therefore ends the ELSE list, and FinishBlock then
            // reports END_IF expected.
            terminators.Add(new int[] { STTokenID.ELSIF, STTokenID.ELSE, STTokenID.END_IF });
            ParseStatements(node.ExeStatements);
            while (Token.ID == STTokenID.ELSIF) {
                int start = Token.StartOffset;
                Next();
                // Starts as an empty range at ELSIF; EndOffset is set once its statements are
                // read.
                ElseIfStatement elseIf = new ElseIfStatement(ParseExpression(), new TextRange(start, start));
                Expect(STTokenID.THEN);
                ParseStatements(elseIf.ExeStatements);
                elseIf.EndOffset = lexer.PreviousEndOffset;
                node.ElseIfStatements.Add(elseIf);
            }
            if (Token.ID == STTokenID.ELSE)
                node.ElseStatement = ParseElse();
            // The pop must match the push above exactly once, or later lists would keep stopping
            // at this IF's closers.
            terminators.RemoveAt(terminators.Count - 1);
            FinishBlock(node, STTokenID.END_IF);
            return node;
        }

        private ElseStatement ParseElse()
        {
            int start = Token.StartOffset;
            Next();
            ElseStatement node = new ElseStatement(new TextRange(start, start));
            ParseStatements(node.ExeStatements);
            node.EndOffset = lexer.PreviousEndOffset;
            return node;
        }

        private CaseStatement ParseCase()
        {
            IToken caseToken = Token;
            Next();
            CaseStatement node = new CaseStatement(ParseExpression(), caseToken.TextRange);
            node.BlockStartOffset = caseToken.StartOffset;
            Expect(STTokenID.OF);
            // ELSE ends the list of labelled branches, while each branch's own list ends at the
            // next case label through caseDepth.
            terminators.Add(new int[] { STTokenID.ELSE, STTokenID.END_CASE });
            caseDepth++;
            while (Token.ID != STTokenID.DocumentEnd && !IsTerminator(Token.ID)) {
                // A token that starts no label is reported, and Next consumes it before the skip.
                // This keeps the loop advancing even when the token is a statement keyword, which
                // SkipToStatementEnd alone would not pass.
                if (!IsCaseLabelStart()) {
                    Error("case label expected");
                    Next();
                    SkipToStatementEnd();
                    continue;
                }
                // A branch starts as an empty range at its first label and is extended to the end
                // of its last statement.
                CaseLabelStatement label = new CaseLabelStatement(new TextRange(Token.StartOffset, Token.StartOffset));
                ParseCaseLabels(label.Labels);
                Expect(STTokenID.Colon);
                ParseStatements(label.ExeStatements);
                label.EndOffset = lexer.PreviousEndOffset;
                node.CaseLabelStatements.Add(label);
            }
            if (Token.ID == STTokenID.ELSE)
                node.ElseStatement = ParseElse();
            // Restored before FinishBlock, so after END_CASE the enclosing lists stop at case
            // labels only if another CASE is still open.
            caseDepth--;
            terminators.RemoveAt(terminators.Count - 1);
            FinishBlock(node, STTokenID.END_CASE);
            return node;
        }

        /// <summary>
        /// True when the tokens ahead are a case label: an optional sign, a literal or name, then
        /// ':', ',' or '..'.
        /// </summary>
        private bool IsCaseLabelStart()
        {
            // i skips a leading sign: for -5: the checks look at 5 and then ':'. For x := 1 the
            // token after x is ':=', so that line is a statement, not a label.
            int i = (Token.ID == STTokenID.Addition || Token.ID == STTokenID.Subtraction) ? 1 : 0;
            switch (lexer.LookAhead(i).ID) {
                case STTokenID.Number:
                case STTokenID.Constant:
                case STTokenID.Identifier:
                case STTokenID.StringDelimiter:
                    int next = lexer.LookAhead(i + 1).ID;
                    // Only ':', ',' or '..' after the value mark a label; a name followed by
                    // anything else starts a statement.
                    return next == STTokenID.Colon || next == STTokenID.Comma || next == STTokenID.DOTDOT;
                default:
                    return false;
            }
        }

        /// <summary>
        /// label {, label} where a label is [sign] value or a range [sign] value .. [sign] value.
        /// </summary>
        private void ParseCaseLabels(IAstNodeList labels)
        {
            do {
                int start = Token.StartOffset;
                // Example: 1..5 gives a NumberArea with no signs, -3 a UnaryExpression of
                // Subtraction on 3, and 7 the literal itself.
                SIGN sign1 = ParseSign();
                Expression value1 = ParsePrimary();
                Expression label;
                if (Accept(STTokenID.DOTDOT)) {
                    SIGN sign2 = ParseSign();
                    label = new NumberArea(sign1, value1, sign2, ParsePrimary(), RangeFrom(start));
                }
                else if (sign1 != null)
                    label = new UnaryExpression(sign1.Text == "-" ? OperatorType.Subtraction : OperatorType.Addition, value1, RangeFrom(start));
                else
                    label = value1;
                // A plain label that failed to parse is dropped, while a range or signed label is
                // kept even when a bound could not be read.
                if (label != null)
                    labels.Add(label);
            } while (Accept(STTokenID.Comma));
        }

        private SIGN ParseSign()
        {
            if (Token.ID != STTokenID.Addition && Token.ID != STTokenID.Subtraction)
                return null;
            // The SIGN keeps the operator's source text, '+' or '-'.
            SIGN sign = new SIGN(lexer.GetTokenText(Token), Token.TextRange);
            Next();
            return sign;
        }

        private ForStatement ParseFor()
        {
            IToken forToken = Token;
            Next();
            ForStatement node = new ForStatement(forToken.TextRange);
            node.BlockStartOffset = forToken.StartOffset;
            // Only a plain name is taken as the control variable; it is classified as a variable
            // and stored as a SimpleName, not read through ParseAccess.
            if (Token.ID == STTokenID.Identifier) {
                Classify(Token, IdentifierTokenType.VariableName);
                node.Variable = new SimpleName(lexer.GetTokenText(Token), Token.TextRange);
                Next();
            }
            else
                Error(string.Format("{0} expected", lexer.Language.GetTokenString(STTokenID.Identifier)));
            // Reached with or without a control variable; without one, Variable stays unset and
            // parsing goes on at ':='.
            Expect(STTokenID.Assignment);
            node.FromExpression = ParseExpression();
            Expect(STTokenID.TO);
            node.ToExpression = ParseExpression();
            if (Accept(STTokenID.BY))
                node.ByExpression = ParseExpression();
            Expect(STTokenID.DO);
            terminators.Add(new int[] { STTokenID.END_FOR });
            ParseStatements(node.ExeStatements);
            terminators.RemoveAt(terminators.Count - 1);
            FinishBlock(node, STTokenID.END_FOR);
            return node;
        }

        private WhileStatement ParseWhile()
        {
            IToken whileToken = Token;
            Next();
            WhileStatement node = new WhileStatement(ParseExpression(), whileToken.TextRange);
            node.BlockStartOffset = whileToken.StartOffset;
            Expect(STTokenID.DO);
            terminators.Add(new int[] { STTokenID.END_WHILE });
            ParseStatements(node.ExeStatements);
            terminators.RemoveAt(terminators.Count - 1);
            FinishBlock(node, STTokenID.END_WHILE);
            return node;
        }

        private RepeatStatement ParseRepeat()
        {
            IToken repeatToken = Token;
            Next();
            RepeatStatement node = new RepeatStatement(repeatToken.TextRange);
            node.BlockStartOffset = repeatToken.StartOffset;
            // UNTIL ends the body list. The push is popped before the condition is parsed, and
            // FinishBlock then checks END_REPEAT.
            terminators.Add(new int[] { STTokenID.UNTIL, STTokenID.END_REPEAT });
            ParseStatements(node.ExeStatements);
            terminators.RemoveAt(terminators.Count - 1);
            if (Token.ID == STTokenID.UNTIL) {
                int start = Token.StartOffset;
                Next();
                UntilStatement until = new UntilStatement(ParseExpression(), new TextRange(start, start));
                // The ';' after the condition is optional and, when present, counts into the UNTIL
                // range.
                Accept(STTokenID.SemiColon);
                until.EndOffset = lexer.PreviousEndOffset;
                node.UntilStatement = until;
            }
            else
                Expect(STTokenID.UNTIL);
            FinishBlock(node, STTokenID.END_REPEAT);
            return node;
        }

        /// <summary>
        /// A program unit (PROGRAM, FUNCTION, FUNCTION_BLOCK, ACTION, ...): its keyword, name and
        /// optional ": type", then its sections and statements up to its END_ keyword.
        /// </summary>
        private CompoundStatement ParseProgramUnit(int endID)
        {
            IToken keyword = Token;
            // A plain CompoundStatement, not a node type of its own. Its children in order are the
            // keyword, then the name and the return type when present, then every section and
            // statement of the body.
            CompoundStatement node = new CompoundStatement(keyword.TextRange);
            node.BlockStartOffset = keyword.StartOffset;
            node.ChildNodes.Add(new Identifier(lexer.GetTokenText(keyword), keyword.TextRange));
            Next();
            if (Token.ID == STTokenID.Identifier) {
                node.ChildNodes.Add(new Identifier(lexer.GetTokenText(Token), Token.TextRange));
                Next();
            }
            // The ':' is consumed even when no type follows it. The return type may be an
            // identifier or any keyword token with an ID between KeywordStart and KeywordEnd.
            if (Accept(STTokenID.Colon) && (Token.ID == STTokenID.Identifier || (Token.ID > STTokenID.KeywordStart && Token.ID < STTokenID.KeywordEnd))) {
                node.ChildNodes.Add(new Identifier(lexer.GetTokenText(Token), Token.TextRange));
                Next();
            }
            terminators.Add(new int[] { endID });
            // Body statements go straight into ChildNodes, after the heading identifiers.
            ParseStatements(node.ChildNodes);
            terminators.RemoveAt(terminators.Count - 1);
            FinishBlock(node, endID);
            return node;
        }

        /// <summary>
        /// A declaration section (VAR ... END_VAR, TYPE ... END_TYPE, STRUCT ... END_STRUCT). Its
        /// first child is the opening keyword, so the keyword's node has the section as parent.
        /// </summary>
        private CompoundStatement ParseDeclarationSection(int endID)
        {
            IToken keyword = Token;
            CompoundStatement node = new CompoundStatement(keyword.TextRange);
            node.BlockStartOffset = keyword.StartOffset;
            node.ChildNodes.Add(new Identifier(lexer.GetTokenText(keyword), keyword.TextRange));
            Next();
            // Qualifier keywords after the opener are skipped without a node.
            while (Token.ID == STTokenID.CONSTANT || Token.ID == STTokenID.RETAIN || Token.ID == STTokenID.NON_RETAIN)
                Next();
            // The closer becomes a terminator, so a resync skip inside a bad declaration stops at
            // it instead of running past the section.
            terminators.Add(new int[] { endID });
            // The section holds declarations only. The first token that is not an identifier ends
            // it, and FinishBlock reports the closer as expected without consuming that token.
            while (Token.ID == STTokenID.Identifier)
                ParseDeclaration(node, endID);
            terminators.RemoveAt(terminators.Count - 1);
            FinishBlock(node, endID);
            return node;
        }

        /// <summary>
        /// name {, name} : type [:= value] ;  The declared names are variables, structure members
        /// in a STRUCT, and Unknown (new type names) in a TYPE section; the type names are Unknown.
        /// </summary>
        private void ParseDeclaration(CompoundStatement section, int endID)
        {
            do {
                // A comma with no name after it is reported and ends the name list; the ':' check
                // still follows.
                if (Token.ID != STTokenID.Identifier) {
                    Expect(STTokenID.Identifier);
                    break;
                }
                // Example: in VAR a, b : INT; END_VAR both a and b become variable names; in a
                // TYPE section they would stay Unknown.
                Classify(Token, endID == STTokenID.END_VAR ? IdentifierTokenType.VariableName
                    : (endID == STTokenID.END_STRUCT ? IdentifierTokenType.StructMember : IdentifierTokenType.Unknown));
                section.ChildNodes.Add(new Identifier(lexer.GetTokenText(Token), Token.TextRange));
                Next();
            } while (Accept(STTokenID.Comma));
            // The type is read only after a ':'. An initial value after ':=' becomes a child of
            // the section as well.
            if (Expect(STTokenID.Colon))
                ParseTypeName(section);
            if (Accept(STTokenID.Assignment)) {
                Expression value = ParseExpression();
                if (value != null)
                    section.ChildNodes.Add(value);
            }
            ExpectSemicolon();
        }

        /// <summary>
        /// A declared type: a name, or tokens such as ARRAY [1..10] OF INT or (Red, Green) up to ':=',
        /// ';' or a keyword opening a statement or section; a STRUCT is parsed as a section of its own.
        /// </summary>
        private void ParseTypeName(CompoundStatement section)
        {
            // depth counts open '(' and '[', so a ';', ':=' or keyword between brackets does not
            // end the type, as in (Red := 1, Green).
            int depth = 0;
            while (Token.ID != STTokenID.DocumentEnd) {
                if (Token.ID == STTokenID.STRUCT) {
                    // ParseDeclarationSection consumes through END_STRUCT and a ';' after it, so
                    // the loop continues without Next.
                    section.ChildNodes.Add(ParseDeclarationSection(STTokenID.END_STRUCT));
                    continue;
                }
                if (depth == 0 && (Token.ID == STTokenID.SemiColon || Token.ID == STTokenID.Assignment || IsTerminator(Token.ID) || IsStatementKeyword(Token.ID)))
                    break;
                // Only identifiers are kept, as children of the section; brackets, numbers and
                // keywords of the type are passed over.
                if (Token.ID == STTokenID.Identifier)
                    section.ChildNodes.Add(new Identifier(lexer.GetTokenText(Token), Token.TextRange));
                else if (Token.ID == STTokenID.OpenParenthesis || Token.ID == STTokenID.Lbrack)
                    depth++;
                else if ((Token.ID == STTokenID.CloseParenthesis || Token.ID == STTokenID.Rbrack) && depth > 0)
                    depth--;
                // Every pass that neither breaks nor parses a STRUCT consumes a token, so the loop
                // ends at DocumentEnd at the latest.
                Next();
            }
        }

        #endregion Statements

        #region Expressions

        private Expression ParseExpression()
        {
            // Level 0 is the lowest-binding row, OR.
            return ParseBinary(0);
        }

        /// <summary>
        /// Example: a OR b AND c gives OR(a, AND(b, c)). Level 0 reads a through level 1 and sees
        /// OR; its right side is read from level 1 down, where AND is taken. The while loop makes
        /// each row left-associative, so a - b - c is (a - b) - c.
        /// </summary>
        private Expression ParseBinary(int level)
        {
            if (level == binaryOperators.Length)
                return ParseUnary();
            int start = Token.StartOffset;
            Expression left = ParseBinary(level + 1);
            while (Array.IndexOf(binaryOperators[level], Token.ID) >= 0) {
                OperatorType operatorType = GetOperatorType(Token.ID);
                Next();
                Expression right = ParseBinary(level + 1);
                // Each new node's range starts at the first operand, so the outermost node covers
                // the whole chain.
                left = new BinaryExpression(operatorType, left, right, RangeFrom(start));
            }
            return left;
        }

        private Expression ParseUnary()
        {
            int start = Token.StartOffset;
            // Unary operators recurse into ParseUnary, so -a ** 2 parses as -(a ** 2). NOT a = b
            // parses as (NOT a) = b, since comparisons belong to ParseBinary's rows above.
            if (Token.ID == STTokenID.Subtraction || Token.ID == STTokenID.Addition || Token.ID == STTokenID.NOT) {
                OperatorType operatorType = GetOperatorType(Token.ID);
                Next();
                Expression operand = ParseUnary();
                return new UnaryExpression(operatorType, operand, RangeFrom(start));
            }
            Expression left = ParsePrimary();
            // The right side of ** is read by ParseUnary, which takes its own ** chain, so 2 ** 3
            // ** 2 is 2 ** (3 ** 2).
            while (Accept(STTokenID.Exponentiation))
                left = new BinaryExpression(OperatorType.Exponentiation, left, ParseUnary(), RangeFrom(start));
            return left;
        }

        private static OperatorType GetOperatorType(int id)
        {
            // Out and Assignment are not binary operators here; they mark named call arguments in
            // ParseArguments. Any other ID gives None.
            switch (id) {
                case STTokenID.Addition: return OperatorType.Addition;
                case STTokenID.Subtraction: return OperatorType.Subtraction;
                case STTokenID.Multiplication: return OperatorType.Multiplication;
                case STTokenID.Division: return OperatorType.Division;
                case STTokenID.Exponentiation: return OperatorType.Exponentiation;
                case STTokenID.LessThan: return OperatorType.LessThan;
                case STTokenID.LessThanOrEqual: return OperatorType.LessThanOrEqual;
                case STTokenID.GreaterThan: return OperatorType.GreaterThan;
                case STTokenID.GreaterThanOrEqual: return OperatorType.GreaterThanOrEqual;
                case STTokenID.Equality: return OperatorType.Equality;
                case STTokenID.Inequality: return OperatorType.Inequality;
                case STTokenID.AND:
                case STTokenID.AndSign: return OperatorType.AND;
                case STTokenID.XOR: return OperatorType.XOR;
                case STTokenID.OR: return OperatorType.OR;
                case STTokenID.NOT: return OperatorType.NOT;
                case STTokenID.MOD: return OperatorType.MOD;
                case STTokenID.Out: return OperatorType.Out;
                case STTokenID.Assignment: return OperatorType.Assignment;
                default: return OperatorType.None;
            }
        }

        /// <summary>
        /// A parenthesized expression, a literal, TRUE/FALSE or a name, access or call; null (with
        /// an error) when none is there.
        /// </summary>
        private Expression ParsePrimary()
        {
            IToken token = Token;
            switch (token.ID) {
                case STTokenID.OpenParenthesis:
                    Next();
                    Expression inner = ParseExpression();
                    Expect(STTokenID.CloseParenthesis);
                    // The range runs from '(' to the ')' when it was found, or otherwise to the
                    // last consumed token; inner may be null.
                    return new ParenthesizedExpression(inner, RangeFrom(token.StartOffset));
                case STTokenID.Number:
                case STTokenID.Constant:
                case STTokenID.StringDelimiter:
                    Next();
                    // Numbers, typed constants and string tokens are all kept as DIGITAL with
                    // their source text.
                    return new DIGITAL(lexer.GetTokenText(token), token.TextRange);
                case STTokenID.TRUE:
                case STTokenID.FALSE:
                    Next();
                    return new BoolValue(token.ID == STTokenID.TRUE, token.TextRange);
                case STTokenID.Identifier:
                    return ParseAccess();
                default:
                    Error("expression expected");
                    // Only an Invalid token is consumed here; any other token, such as ';' or a
                    // closer, is left for the caller to resynchronise on.
                    if (token.ID == STTokenID.Invalid)
                        Next();
                    return null;
            }
        }

        /// <summary>
        /// A name, or names joined by '.' with array indexes and a call's arguments. The first name
        /// is a VariableName (also an FBModeArgument inside a call's arguments), a name after '.' a
        /// StructMember, and a name followed by '(' a FunctionName.
        /// </summary>
        private Expression ParseAccess()
        {
            IToken name = Token;
            int start = name.StartOffset;
            Next();
            // A lone name becomes a SimpleName; anything longer builds one
            // FunctionAccessExpression for the whole chain.
            if (Token.ID != STTokenID.DOT && Token.ID != STTokenID.Lbrack && Token.ID != STTokenID.OpenParenthesis) {
                Classify(name, argumentDepth > 0 ? IdentifierTokenType.VariableName | IdentifierTokenType.FBModeArgument : IdentifierTokenType.VariableName);
                return new SimpleName(lexer.GetTokenText(name), name.TextRange);
            }
            FunctionAccessExpression access = new FunctionAccessExpression(name.TextRange);
            bool afterDot = false;
            while (true) {
                // isCall looks at the token right after the name, before any indexes.
                bool isCall = Token.ID == STTokenID.OpenParenthesis;
                // Example: fb1.Q gives fb1 VariableName and Q StructMember, and obj.Run() gives
                // Run StructMember plus FunctionName. In f(x.y), x also gets FBModeArgument.
                IdentifierTokenType type = afterDot ? IdentifierTokenType.StructMember : (isCall ? IdentifierTokenType.FunctionName : IdentifierTokenType.VariableName);
                if (afterDot && isCall)
                    type |= IdentifierTokenType.FunctionName;
                else if (!afterDot && !isCall && argumentDepth > 0)
                    type |= IdentifierTokenType.FBModeArgument;
                Classify(name, type);
                access.Names.Add(new SimpleName(lexer.GetTokenText(name), name.TextRange));
                // Each '[...]' may hold several comma-separated indexes, all appended to the one
                // Indexes list of the access, whichever name they follow.
                while (Accept(STTokenID.Lbrack)) {
                    do {
                        Expression index = ParseExpression();
                        if (index != null)
                            access.Indexes.Add(index);
                    } while (Accept(STTokenID.Comma));
                    Expect(STTokenID.Rbrack);
                }
                // Taken only when '(' came right after the name; for a[1](x) the access ends
                // before the '('.
                if (isCall && Token.ID == STTokenID.OpenParenthesis) {
                    Next();
                    access.IsCall = true;
                    ParseArguments(access);
                    Expect(STTokenID.CloseParenthesis);
                }
                if (!Accept(STTokenID.DOT))
                    break;
                // The bit number is added to Indexes and ends the chain.
                if (Token.ID == STTokenID.Number) {
                    // Bit access such as flags.3
                    access.Indexes.Add(new DIGITAL(lexer.GetTokenText(Token), Token.TextRange));
                    Next();
                    break;
                }
                // A '.' with no name after it is reported and ends the access, with the '.'
                // already consumed.
                if (Token.ID != STTokenID.Identifier) {
                    Expect(STTokenID.Identifier);
                    break;
                }
                name = Token;
                Next();
                afterDot = true;
            }
            // The access range, started at the first name, now ends at the last token consumed.
            access.EndOffset = lexer.PreviousEndOffset;
            return access;
        }

        /// <summary>
        /// [name := | name =>] value {, ...}  The parameter names are FBModeArguments.
        /// </summary>
        private void ParseArguments(FunctionAccessExpression access)
        {
            // An empty list leaves argumentDepth untouched.
            if (Token.ID == STTokenID.CloseParenthesis)
                return;
            // Raised for the whole list, so names read inside it, at any depth of nested calls,
            // are flagged FBModeArgument by ParseAccess.
            argumentDepth++;
            do {
                int start = Token.StartOffset;
                SimpleName name = null;
                OperatorType operatorType = OperatorType.None;
                // A named argument is an identifier followed by ':=' or the Out token; one token
                // of look-ahead tells it apart from an expression such as x + 1.
                int next = lexer.LookAhead(1).ID;
                if (Token.ID == STTokenID.Identifier && (next == STTokenID.Assignment || next == STTokenID.Out)) {
                    Classify(Token, IdentifierTokenType.FBModeArgument);
                    name = new SimpleName(lexer.GetTokenText(Token), Token.TextRange);
                    Next();
                    operatorType = GetOperatorType(next);
                    Next();
                }
                Expression value = ParseExpression();
                // Positional arguments have a null name and OperatorType.None.
                access.Arguments.Add(new ArgumentExpression(name, operatorType, value, RangeFrom(start)));
            } while (Accept(STTokenID.Comma));
            argumentDepth--;
        }

        #endregion Expressions
    }
}
