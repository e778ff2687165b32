/*
 * Defines the ST language for the Actipro SyntaxEditor. The constructor sets up highlighting
 * styles, one lexical state and two key-press triggers. A background semantic parse produces a
 * CompilationUnit that feeds outlining, identifier-type refresh, smart indentation and end-token
 * formatting. Editor events (keys typed, triggers, text changes, mouse hover) go to private
 * helpers that walk a TextStream over tokens and look up variables, functions and function-block
 * or struct types in the STContext held in Document.Tag. Identifier kinds are read from the
 * STToken.RealIdType flags. Between calls, the helpers share STContext.ReloadAll, the smart-tag
 * cache STContext.ExistingTag, and the FunctionDeclaration list kept in ParameterInfo.Context.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ActiproSoftware.SyntaxEditor;
using SmartSTEditor.STLanguage.Ast;
using SmartSTEditor.STLanguage.ExternalEntities;
using SmartSTEditor.STLanguage.ParserGenerator;

namespace SmartSTEditor.STLanguage
{
    /// <summary>
    /// Registered under the language key "ST". The base class does lexing through
    /// MergableLexicalParser, and the ISemanticParserServiceProcessor.Process method does semantic
    /// parsing.
    /// </summary>
    class STSyntaxLanguage : MergableSyntaxLanguage, ISemanticParserServiceProcessor
    {
        /// <summary>
        /// Returning true for all three IntelliPrompt features lets the editor route member list,
        /// parameter info and quick info requests to the overrides below.
        /// </summary>
        public override bool IntelliPromptMemberListSupported { get { return true; } }
        public override bool IntelliPromptParameterInfoSupported { get { return true; } }
        public override bool IntelliPromptQuickInfoSupported { get { return true; } }
        /// <summary>
        /// Incremental lexing uses the single STLexicalParser created with this language object.
        /// </summary>
        protected override IMergableLexicalParser MergableLexicalParser { get { return lexicalParser; } }

        /// <summary>
        /// The members are cast to int and used as indexes into HighlightStyleName, so this order
        /// must match the array's order.
        /// </summary>
        public enum HighlightStyleType
        {
            HighlightKeyword,
            HighlightComment,
            HighlightString,
            DefaultStyle
        }

        /// <summary>
        /// Keys of the registered highlighting styles, indexed by HighlightStyleType; for example,
        /// (int)HighlightStyleType.HighlightString is 2, which selects "HighlightString".
        /// </summary>
        private readonly string[] HighlightStyleName = new string[] {
	                "HighlightKeyword","HighlightComment","HighlightString","DefaultStyle" };
        private STLexicalParser lexicalParser = new STLexicalParser();

        /// <summary>
        /// Adds four styles with blue, green, brown and black foregrounds and an empty background,
        /// then one default lexical state with ID 0 and two key-press triggers that are active only
        /// in that state.
        /// </summary>
        internal STSyntaxLanguage()
            : base("ST")
        {
            //Create a list of highlighting styles that are supported by this language		
            HighlightingStyles.Add(new HighlightingStyle(HighlightStyleName[(int)HighlightStyleType.HighlightKeyword]
                                                                                , null, Color.Blue, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle(HighlightStyleName[(int)HighlightStyleType.HighlightComment]
                                                                                , null, Color.Green, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle(HighlightStyleName[(int)HighlightStyleType.HighlightString]
                                                                                , null, Color.Brown, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle(HighlightStyleName[(int)HighlightStyleType.DefaultStyle]
                                                                                , null, Color.Black, Color.Empty));
            //Create a "DefaultState" lexical state and set it as the default
            LexicalStates.Add(new DefaultLexicalState(0, "DefaultState"));
            // The state is read back from the collection by name so that DefaultLexicalState
            // refers to the instance actually registered.
            DefaultLexicalState = LexicalStates["DefaultState"];
            // Tokens that GetHighlightingStyle does not map to a specific style fall back to this
            // default style through their lexical state.
            LexicalStates["DefaultState"].DefaultHighlightingStyle = HighlightingStyles[HighlightStyleName[(int)HighlightStyleType.DefaultStyle]];

            // Typing ':' fires this trigger; OnSyntaxEditorTriggerActivated may then turn the
            // colon into ":= " after an identifier.
            KeyPressTrigger trigger = new KeyPressTrigger(ResourceTools.TriggerNameColon, false, ':');
            trigger.ValidLexicalStates.Add(DefaultLexicalState);
            Triggers.Add(trigger);

            // Typing the full-width space U+3000 fires this trigger; the handler replaces that
            // character with two ASCII spaces.
            trigger = new KeyPressTrigger(ResourceTools.TriggerNameFullSpace, false, '\u3000');
            trigger.ValidLexicalStates.Add(DefaultLexicalState);
            Triggers.Add(trigger);
        }

        /// <summary>
        /// Called by the semantic parser service for requests queued in PerformSemanticParse. The
        /// manager calls back into the protected PerformSemanticParse(manager) override, and the
        /// CompilationUnit it returns is stored on the request through an 'as' cast.
        /// </summary>
        void ISemanticParserServiceProcessor.Process(SemanticParserServiceRequest request)
        {
            request.SemanticParseData = MergableLexicalParserManager.PerformSemanticParse(this, request.TextBufferReader, request.Filename) as ISemanticParseData;
        }

        //Perform an automatic outlining parse
        public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
        {
            // The hash key is built with the document as both arguments, matching the request
            // created in PerformSemanticParse. While such a request is still pending,
            // TextRange.Deleted is returned instead of outlining from the document's current
            // SemanticParseData.
            if (!SemanticParserService.HasPendingRequest(SemanticParserServiceRequest.GetParseHashKey(document, document)))
                return (new CollapsibleNodeOutliningParser()).UpdateOutlining(document, parseTextRange, document.SemanticParseData as SmartSTEditor.STLanguage.Ast.CompilationUnit);
            else
                return TextRange.Deleted;
        }

        //Perform a semantic parse
        public override void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
        {
            // Queues a request with priority 200 that names this language as processor and the
            // document as context, so Process runs later on the service's worker.
            SemanticParserService.Parse(new SemanticParserServiceRequest(200, document, parseTextRange, flags, this, document));
        }

        public override void ResetAutomaticOutliningBehavior()
        {
            // Outlining is redone whenever semantic parse data changes, because
            // PerformAutomaticOutlining builds nodes from the parsed CompilationUnit.
            AutomaticOutliningBehavior = AutomaticOutliningBehavior.SemanticParseDataChange;
        }

        //Returns a flag indicating whether the AutomaticOutliningBehavior property value has changed from its default
        public override bool ShouldSerializeAutomaticOutliningBehavior()
        {
            // Pairs with ResetAutomaticOutliningBehavior: the value needs serializing only when it
            // differs from SemanticParseDataChange.
            return AutomaticOutliningBehavior != AutomaticOutliningBehavior.SemanticParseDataChange;
        }

        //Creates a document end token
        public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState)
        {
            // A zero-length token with no parent, tagged DocumentEnd in the given lexical state.
            return new STToken(startOffset, 0, LexicalParseFlags.None, null,
                new LexicalStateAndIDTokenLexicalParseData(lexicalState, (byte)STTokenType.DocumentEnd));
        }

        //Returns an 'invalid' token
        public override IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState)
        {
            //Return an InvalidToken object
            return new STToken(startOffset, length, LexicalParseFlags.None, null,
                new LexicalStateAndIDTokenLexicalParseData(lexicalState, (byte)STTokenType.Invalid));
        }

        //Create an object used to represent instances of tokens in the document
        public override IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
        {
            // Every token this language creates is an STToken, which the many (STToken) casts in
            // this class depend on.
            return new STToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
        }

        //Resets the ErrorDisplayEnabled property value
        public override void ResetErrorDisplayEnabled()
        {
            // The default for ErrorDisplayEnabled is true; ShouldSerializeErrorDisplayEnabled
            // below tests against the same value.
            this.ErrorDisplayEnabled = true;
        }

        //Returns a flag indicating whether the ErrorDisplayEnabled property value has changed from its default
        public override bool ShouldSerializeErrorDisplayEnabled()
        {
            return this.ErrorDisplayEnabled != true;
        }

        //Returns the highlighting style to use for the specified token
        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            // Comments and strings get their own styles and BYTE is listed explicitly. Any other
            // ID strictly between the Keyword_S and Keyword_E markers is styled as a keyword; the
            // markers themselves are excluded. Everything else uses its lexical state's default
            // style.
            switch (token.ID)
            {
                case STTokenType.MultiLineComment: return HighlightingStyles[HighlightStyleName[(int)HighlightStyleType.HighlightComment]];
                case STTokenType.String: return HighlightingStyles[HighlightStyleName[(int)HighlightStyleType.HighlightString]];
                case STTokenKeyID.Keyword_BYTE:
                {
                    return HighlightingStyles[HighlightStyleName[(int)HighlightStyleType.HighlightKeyword]];
                }
                default:
                {
                    if (token.ID > STTokenKeyID.Keyword_S && token.ID < STTokenKeyID.Keyword_E)
                        return HighlightingStyles[HighlightStyleName[(int)HighlightStyleType.HighlightKeyword]];
                    else
                        return token.LexicalState.DefaultHighlightingStyle;
                }
            }
        }

        /// <summary>
        /// Keyword IDs inside the marker range are resolved through STTokenID.GetTokenKey. Token
        /// categories map to fixed names or resource texts, and punctuators map to their literal
        /// spelling. Unknown IDs give null.
        /// </summary>
        public override string GetTokenString(int tokenID)
        {
            if (tokenID > STTokenKeyID.Keyword_S && tokenID < STTokenKeyID.Keyword_E)
                return STTokenID.GetTokenKey(tokenID);
            switch (tokenID)
            {
                case STTokenType.DocumentEnd: return "DocumentEnd";
                case STTokenType.Whitespace: return "Whitespace";
                case STTokenType.LineTerminator: return "LineTerminator";
                case STTokenType.MultiLineComment: return "MultiLineComment";
                case STTokenType.String: return ResourceTools.GetResourceString("TokenText_StringDelimiter");
                case STTokenType.Number: return ResourceTools.GetResourceString("TokenText_Number");
                case STTokenType.Identifier: return ResourceTools.GetResourceString("TokenText_Identifier");
                case STTokenType.Constant: return ResourceTools.GetResourceString("TokenText_Constant");

                case STTokenPunctuatorID.Punctuator_Concat: return "&";
                case STTokenPunctuatorID.Punctuator_Comma: return ",";
                case STTokenPunctuatorID.Punctuator_SemiColon: return ";";
                case STTokenPunctuatorID.Punctuator_Colon: return ":";
                case STTokenPunctuatorID.Punctuator_Plus: return "+";
                case STTokenPunctuatorID.Punctuator_Minus: return "-";
                case STTokenPunctuatorID.Punctuator_Mul: return "*";
                case STTokenPunctuatorID.Punctuator_Div: return "/";
                case STTokenPunctuatorID.Punctuator_Power: return "**";
                case STTokenPunctuatorID.Punctuator_OP: return "(";
                case STTokenPunctuatorID.Punctuator_CP: return ")";
                case STTokenPunctuatorID.Punctuator_Assignment: return ":=";
                case STTokenPunctuatorID.Punctuator_LT: return "<";
                case STTokenPunctuatorID.Punctuator_LE: return "<=";
                case STTokenPunctuatorID.Punctuator_GT: return ">";
                case STTokenPunctuatorID.Punctuator_GE: return ">=";
                case STTokenPunctuatorID.Punctuator_EQ: return "=";
                case STTokenPunctuatorID.Punctuator_NE: return "<>";
                case STTokenPunctuatorID.Punctuator_Dot: return ".";
                case STTokenPunctuatorID.Punctuator_Range: return "..";
                case STTokenPunctuatorID.Punctuator_OB: return "[";
                case STTokenPunctuatorID.Punctuator_CB: return "]";
                case STTokenPunctuatorID.Punctuator_RightPointer: return "=>";
                default: return null;
            }
        }

        /// <summary>
        /// Only outlining nodes that start on a multi-line comment or on IF, CASE, WHILE, REPEAT or
        /// FOR get custom collapsed text; all other nodes keep the default.
        /// </summary>
        public override void SetOutliningNodeCollapsedText(OutliningNode node)
        {
            IToken token = node.Document.Tokens.GetTokenAtOffset(node.StartOffset);
            switch (token.ID)
            {
                case STTokenType.MultiLineComment:
                case STTokenKeyID.Keyword_IF:
                case STTokenKeyID.Keyword_CASE:
                case STTokenKeyID.Keyword_WHILE:
                case STTokenKeyID.Keyword_REPEAT:
                case STTokenKeyID.Keyword_FOR:
                {
                    string text = "";
                    // Only the first CRLF counts, and i > 0 means text comes before it. For a
                    // keyword whose Key is IF, "IF a THEN\r\n..." collapses to "IF a
                    // THEN...END_IF". For a comment, "(* note\r\nmore *)" becomes "(* note*)".
                    // Text with no CRLF, or text starting with one, is used whole.
                    int i = node.Text.IndexOf("\r\n");
                    if (i > 0)
                    {
                        if (token.ID != STTokenType.MultiLineComment)
                            text = string.Format("{0}...END_{1}", node.Text.Substring(0,i), token.Key);
                        else
                            text = string.Format("{0}*)",node.Text.Substring(0,i));
                    }
                    else
                        text = node.Text;
                    node.CollapsedText = text;
                    
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Passing true makes the member list call CompleteWord, so a single unambiguous match is
        /// inserted instead of the list being shown.
        /// </summary>
        public override bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor)
        {
            return ShowIntelliPromptMemberList(syntaxEditor, true);
        }

        public override bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor)
        {
            return ShowIntelliPromptMemberList(syntaxEditor, false);
        }

        public override bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor)
        {
            // Parameter info is shown only if an unmatched '(' lies within 500 characters before
            // the caret; the offset just after it is passed on.
            int funcAccessParentheses = SearchFunctionAccessOpenParentheses(syntaxEditor, syntaxEditor.Caret.Offset);
            return funcAccessParentheses != -1 && ShowParameterInfoCore(syntaxEditor, funcAccessParentheses);
        }

        public override bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor)
        {
            int offset = syntaxEditor.Caret.Offset;
            // The first lookup moves offset to the start of the token under the caret. When it
            // finds nothing and that start is above 0, the lookup is repeated at the character
            // before the caret, so a caret just after a word still finds that word.
            string description = GetQuickInfo(syntaxEditor, ref offset);
            if (description == null && offset > 0)
            {
                offset = syntaxEditor.Caret.Offset - 1;
                description = GetQuickInfo(syntaxEditor, ref offset);
            }
            if (description != null)
            {
                // The popup is anchored at the offset that GetQuickInfo moved to the token start,
                // not at the caret.
                syntaxEditor.IntelliPrompt.QuickInfo.Show(offset, description);
                return true;
            }
            return false;
        }

        protected override object PerformSemanticParse(MergableLexicalParserManager manager)
        {
            // This method is always called on a background thread

            // Create the lexer
            STRecursiveDescentLexicalParser lexer = new STRecursiveDescentLexicalParser(this, manager);
            // Tokens must be initialized before the parser reads them from the lexer.
            lexer.InitializeTokens();

            // Create the semantic parser and call its parse method
            STSemanticParser semanticParser = new STSemanticParser(lexer);
            semanticParser.Parse();
            // Comment nodes collected by the lexer are appended after parsing, so the
            // CompilationUnit also carries them for outlining.
            foreach (AstNode node in lexer.OutlingComments)
                semanticParser.CompilationUnit.Statements.Add(node);

            // Return the root CompilationUnit node
            return semanticParser.CompilationUnit;
        }

        //IntelliPrompt.MemberList.ItemDescriptionRequested event handler
        protected override void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e)
        {
            // FunctionDeclaration is tested first, and it also covers FB declarations, which this
            // class handles as FunctionDeclaration values. FBStructMember is tested before
            // Variable because SearchStructType assigns a member to a Variable; with the tests
            // reversed, members would get the plain variable text. Descriptions here are built
            // without reflection icons.
            IntelliPromptMemberListItem item = syntaxEditor.IntelliPrompt.MemberList.SelectedItem;
            if (item == null)
                return;
            if (item.Tag is FunctionDeclaration)
            {
                item.Description = GetQuickInfoForFunctionDeclaration(syntaxEditor, item.Tag as FunctionDeclaration, -1, false);
            }
            else if (item.Tag is FBStructMember)
            {
                FBStructMember var = item.Tag as FBStructMember;
                // A member's parent type is looked up in the context's FbStructs by
                // ParentTypeName, and that type names the member in the description.
                item.Description = GetQuickInfoForComplex(syntaxEditor, var, (syntaxEditor.Document.Tag as STContext).FbStructs[var.ParentTypeName], false);
            }
            else if (item.Tag is Variable)
            {
                item.Description = GetQuickInfoForVariable(syntaxEditor, item.Tag as Variable, false);
            }
            else
            {
                // Items without a recognised Tag get a description only when they carry the
                // keyword image.
                if (item.ImageIndex == STMemberListImage.Keyword)
                    item.Description = GetQuickInfoForKeyword(syntaxEditor, item.Text);
            }
        }

        protected override void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e)
        {
            // The selected parameter changes which argument is bold in every signature, which
            // changes the text width, so the popup is re-measured at its current location.
            if (UpdateParameterInfoSelectedText(syntaxEditor, true))
                syntaxEditor.IntelliPrompt.ParameterInfo.MeasureAndResize(syntaxEditor.IntelliPrompt.ParameterInfo.Bounds.Location);
        }

        //SyntaxEditor.KeyTyped event handler
        protected override void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e)
        {
            // Read-only documents get no automatic popups from typing.
            if (syntaxEditor.Document.ReadOnly)
                return;
            switch (e.KeyChar)
            {
                case '(':
                    // ShowParameterInfoCore receives the caret offset, just after the '(', and
                    // steps back to that parenthesis itself.
                    if (syntaxEditor.Caret.Offset > 1)
                    {
                        ShowParameterInfoCore(syntaxEditor, syntaxEditor.Caret.Offset);
                        return;
                    }
                    break;

                case ')':
                    // After ')' the enclosing call is searched again, so closing a nested call can
                    // bring back the outer call's parameter info.
                    if (syntaxEditor.Caret.Offset > 1)
                        ShowIntelliPromptParameterInfo(syntaxEditor);
                    return;

                case ',':
                    // A comma brings up parameter info only when none is visible and the caret is
                    // not in a comment or a string token.
                    if ((!syntaxEditor.IntelliPrompt.ParameterInfo.Visible)
                        && syntaxEditor.Caret.Offset > 1
                        && !syntaxEditor.SelectedView.GetCurrentToken().IsComment && syntaxEditor.SelectedView.GetCurrentToken().ID != STTokenType.String)
                        ShowIntelliPromptParameterInfo(syntaxEditor);
                    return;

                case '.':
                    ShowIntelliPromptMemberList(syntaxEditor);
                    return;

                default:
                    {
                        // Letters, digits and characters accepted by ResourceTools.IsValidChar
                        // reuse the '.' branch to show the member list; other characters do
                        // nothing.
                        if (!Char.IsLetterOrDigit(e.KeyChar) && !ResourceTools.IsValidChar(e.KeyChar))
                            return;

                        goto case '.';
                    }
            }
        }

        //SyntaxEditor.KeyTyping event handler
        protected override void OnSyntaxEditorKeyTyping(SyntaxEditor syntaxEditor, KeyTypingEventArgs e)
        {
            // When Tab matches a code snippet shortcut, the snippet is expanded and the tab
            // character is cancelled; the base handler still runs afterwards.
            if (!syntaxEditor.Document.ReadOnly && e.KeyData == Keys.Tab)
            {
                // Prevent the default tab behavior if an auto list or code snippet was inserted
                e.Cancel = syntaxEditor.IntelliPrompt.CodeSnippets.CheckForCodeSnippetShortcut(CommonStaticMembersForIntelliPrompt.AllSTCodeSnippets);
            }
            base.OnSyntaxEditorKeyTyping(syntaxEditor, e);
        }
        
        /// <summary>
        /// Smart indentation
        /// </summary>	
        protected override void OnSyntaxEditorSmartIndent(SyntaxEditor syntaxEditor, SmartIndentEventArgs e)
        {
            // Scans the current line's tokens from its start up to the selection start. One
            // TabSize is added if the line opens IF, CASE, FOR, WHILE or REPEAT and the matching
            // end token is missing or lies after the caret. It is also added for VAR or VAR_INPUT
            // when the enclosing CompoundStatement has no end (-1) or ends after the caret. For
            // example, pressing Enter after "IF x THEN" with no END_IF yet adds TabSize to the
            // indent.
            TextStream stream = syntaxEditor.Document.GetTextStream(syntaxEditor.SelectedView.CurrentDocumentLine.StartOffset);
            if (stream.Token == null)
                return;
            bool addIndentLevel = false;
            while (stream.Token.ID != STTokenType.LineTerminator && stream.Offset < syntaxEditor.SelectedView.Selection.FirstOffset)
            {
                int matchTokenID = 0;
                switch (stream.Token.ID)
                {
                    case STTokenKeyID.Keyword_IF:
                    case STTokenKeyID.Keyword_CASE:
                    case STTokenKeyID.Keyword_FOR:
                    case STTokenKeyID.Keyword_WHILE:
                    case STTokenKeyID.Keyword_REPEAT:
                        // MatchingTokenID of a block keyword identifies the end token to look for;
                        // other tokens leave matchTokenID at 0.
                        matchTokenID = stream.Token.MatchingTokenID;
                        break;
                }
                if (matchTokenID != 0)
                {
                    //匹配するIF-ENDif,CASE-ENDCASE,FOR-ENDFOR,WHILE-ENDWHILE,REPEAT-ENDREPEATを見つける
                    if (!stream.GoToNextMatchingToken(stream.Token, matchTokenID)
                        || stream.Offset > syntaxEditor.Caret.Offset)
                    {
                        addIndentLevel = true;
                        break;
                    }
                }
                else if (stream.Token.ID == STTokenKeyID.Keyword_VAR
                    || stream.Token.ID == STTokenKeyID.Keyword_VAR_INPUT)
                {
                    // This cast assumes the document's semantic data is a CompilationUnit; before a
                    // parse has finished there is none, so no node is found.
                    CompilationUnit compilationUnit = (CompilationUnit)syntaxEditor.Document.SemanticParseData;
                    AstNode node = (compilationUnit != null) ? compilationUnit.FindNodeRecursive(stream.Offset) : null;
                    if (node != null && node.ParentNode != null)
                    {
                        CompoundStatement compoundStatement = node.ParentNode as CompoundStatement;
                        if (compoundStatement != null)
                        {
                            if ((compoundStatement.BlockEndOffset == -1)
                                || (compoundStatement.BlockEndOffset > syntaxEditor.Caret.Offset))
                            {
                                addIndentLevel = true;
                                break;
                            }
                        }
                    }
                }

                // Reaching the last token of the document ends the scan.
                if (!stream.GoToNextToken())
                    break;
            }

            // The extra level is added to whatever IndentAmount the event already carries.
            if (addIndentLevel)
                e.IndentAmount += syntaxEditor.Document.TabSize;
        }

        //syntaxEditor.ViewMouseHover事件响应
        protected override void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e)
        {
            // A tooltip already set by other code is left alone; the lookup starts at the hovered
            // token's start.
            if (e.HitTestResult.Token == null || e.ToolTipText != null)
                return;
            int offset = e.HitTestResult.Token.StartOffset;
            e.ToolTipText = GetQuickInfo(syntaxEditor, ref offset);
        }

        //document.TextChanged事件响应
        protected override void OnDocumentTextChanged(Document document, DocumentModificationEventArgs e)
        {
            base.OnDocumentTextChanged(document, e);
            // Paste scans the pasted range for unknown identifiers and then also formats.
            // Drag-and-drop scans only the line where the change starts. Typing, auto-indent and
            // auto-complete re-indent the line of a section keyword.
            switch (e.Modification.Type)
            {
                case DocumentModificationType.Paste:
                {
                    //添加智能提示
                    SearchAndPromptUnknownIdentifiers(document, new TextRange(e.Modification.StartOffset,e.Modification.InsertionEndOffset));
                    // The jump means a paste is also formatted, using the stream positioned at its
                    // insertion end.
                    goto case DocumentModificationType.AutoComplete;
                }
                case DocumentModificationType.DragAndDrop:
                {
                    //添加智能提示
                    SearchAndPromptUnknownIdentifiers(document, document.Lines[e.Modification.StartLineIndex].TextRange);
                    break;
                }

                case DocumentModificationType.AutoComplete:
                case DocumentModificationType.AutoIndent:
                case DocumentModificationType.Typing:
                {
                    int matchTokenID = 0;
                    
                    // Finds the token that ends at or contains the insertion end: at a token
                    // boundary it reads backward one token, otherwise it moves to the start of the
                    // current token.
                    TextStream stream = document.GetTextStream(e.Modification.InsertionEndOffset);
                    if (stream.IsAtTokenStart)
                        stream.ReadTokenReverse();
                    else
                        stream.GoToCurrentTokenStart();

                    // For auto-indent the stream moves forward to the first significant token. For
                    // auto-complete that ended on ';', it steps back to the token before the
                    // semicolon.
                    if (e.Modification.Type == DocumentModificationType.AutoIndent)
                        stream.GoToNextNonWhitespaceOrCommentToken();
                    else if (e.Modification.Type == DocumentModificationType.AutoComplete && stream.Token.ID == STTokenType.Punctuator_SemiColon)
                        stream.GoToPreviousToken();

                    // Only VAR, VAR_INPUT, VAR_OUTPUT, VAR_IN_OUT, TRANSITION, PROCEDURE, ACTION
                    // and CONFIGURATION continue to formatting; every other token returns. If such
                    // a keyword has no MatchingTokenID, matchTokenID stays 0 and
                    // SmartFormatEndToken aligns with the parent AST node instead.
                    switch (stream.Token.ID)
                    {
                        case STTokenKeyID.Keyword_VAR:
                        case STTokenKeyID.Keyword_VAR_INPUT:
                        case STTokenKeyID.Keyword_VAR_OUTPUT:
                        case STTokenKeyID.Keyword_VAR_IN_OUT:
                        case STTokenKeyID.Keyword_TRANSITION:
                        case STTokenKeyID.Keyword_PROCEDURE:
                        case STTokenKeyID.Keyword_ACTION:
                        case STTokenKeyID.Keyword_CONFIGURATION:
                        {
                            // MatchTokenIDが見つかったので、フォーマット処理を実行する。
                            matchTokenID = stream.Token.MatchingTokenID;
                            break;
                        }

                        case STTokenKeyID.Keyword_ELSIF:
                        case STTokenKeyID.Keyword_ELSE:
                        case STTokenKeyID.Keyword_OF:
                        case STTokenKeyID.Keyword_CASE:
                        {
                            return;
                        }

                        default:
                        {
                            return;
                        }
                    }

                    if (e.Modification.Type == DocumentModificationType.Typing)
                    {
                        SyntaxEditor editor = (stream.Document.Tag as STContext).SyntaxEditor;
                        // Visibility is captured before formatting, because re-indenting shifts
                        // the word under the caret.
                        bool isMemberListVisble = editor.IntelliPrompt.MemberList.Visible;

                        if (SmartFormatEndToken(stream, matchTokenID))
                        {
                            if (isMemberListVisble)
                            {
                                // After re-indentation the token before the caret is found again,
                                // and the list is re-shown over its new range.
                                TextRange tokenTextRange = stream.Document.GetTextStream(editor.Caret.Offset - 1).Token.TextRange;
                                editor.IntelliPrompt.MemberList.Show(tokenTextRange.StartOffset, tokenTextRange.Length);
                            }
                        }
                    }
                    else
                        SmartFormatEndToken(stream, matchTokenID);

                    break;
                }
            }
        }

        /// <summary>
        /// SemanticParseDataが変更された際の処理
        /// ここでは、単語のタイプを新規参照したTokenに、正しいタイプを設定する
        /// </summary>
        /// <param name="document">ドキュメント</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnDocumentSemanticParseDataChanged(Document document, EventArgs e)
        {
            // Copies RealIdType from each identifier token classified by the background parse onto
            // the live token at the same start offset. This lets later ValidateIdentifierTokenType
            // checks see the parsed classification; offsets that hold no STToken are skipped.
            base.OnDocumentSemanticParseDataChanged(document, e);
            
            // 最後に処理されたコンパイル単位
            CompilationUnit compilationUnit = document.SemanticParseData as CompilationUnit;
            if (compilationUnit == null)
                return;
            STToken existToken = null;
            foreach (IToken token in compilationUnit.IdTokens)
            {
                existToken = document.Tokens.GetTokenAtOffset(token.StartOffset) as STToken;
                if (existToken != null)
                    existToken.RealIdType = ((STToken)token).RealIdType;
            }
        }

        //Raised when a trigger has been activated
        protected override void OnSyntaxEditorTriggerActivated(SyntaxEditor syntaxEditor, TriggerEventArgs e)
        {
            base.OnSyntaxEditorTriggerActivated(syntaxEditor, e);
            KeyPressTrigger keyPressTrigger = e.Trigger as KeyPressTrigger;
            if (keyPressTrigger == null) return;

            // Both triggers inspect the token covering the character just typed, at caret - 1;
            // comment tokens are ignored.
            TextStream stream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset - 1);
            IToken token = stream.Token;
            if (token == null || token.IsComment) return;

            // If the significant token before the colon is an identifier, the colon becomes ":= ".
            // A bracketed index is skipped first, so "x:" becomes "x:= " and "arr[1]:" becomes
            // "arr[1]:= ". A ':' already lexed as part of ":=" is not a Colon token and is left
            // untouched.
            if (keyPressTrigger.Key == ResourceTools.TriggerNameColon)
            {
                // 判断Colon(:)是否是Assign区域的

                // See if the colon is directly after an identifier
                if (token.ID != STTokenType.Punctuator_Colon) return;

                // Skip back if we're inside call
                if (!stream.GoToPreviousNonWhitespaceOrCommentToken()) return;
                // Jumps from ']' back to its '[' and then to the token before the bracket, which
                // must be the identifier.
                if (stream.Token.ID == STTokenType.Punctuator_CB)
                {
                    if (!stream.GoToPreviousMatchingToken(stream.Token))
                        return;
                    // Go to token before bracket
                    if (!stream.GoToPreviousNonWhitespaceOrCommentToken())
                        return;
                }

                if (stream.Token.ID == STTokenType.Identifier)
                    syntaxEditor.Document.ReplaceText(DocumentModificationType.AutoComplete, token.TextRange, ":= ", DocumentModificationOptions.CheckReadOnly);
            }
            else if (keyPressTrigger.Key == ResourceTools.TriggerNameFullSpace)
            {
                //替代全角空格为两个半角空格
                TextRange tr = new TextRange(syntaxEditor.Caret.Offset - 1, syntaxEditor.Caret.Offset);
                if (syntaxEditor.Document.GetSubstring(tr) == '\u3000'.ToString())
                    syntaxEditor.Document.ReplaceText(DocumentModificationType.AutoReplace, tr, "  ", DocumentModificationOptions.CheckReadOnly);
            }
        }

        /// <summary>
        /// Changes the foreground of the existing style in place, or adds a new style with an empty
        /// background when the key is not registered.
        /// </summary>
        internal void SetHighlightStyle(HighlightStyleType type,Color fore)
        {
            string key = HighlightStyleName[(int)type];
            if (HighlightingStyles.Contains(key)){
                HighlightingStyle style = HighlightingStyles[key];
                style.ForeColor = fore;
            }
            else
                HighlightingStyles.Add(new HighlightingStyle(key, null, fore, Color.Empty));
        }

        /// <summary>
        /// 判断Token的IdentifierType
        /// </summary>
        /// <param name="token"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool ValidateIdentifierTokenType(IToken token, STLanguage.IdentifierTokenType type)
        {
            // RealIdType is a flag set, and the test passes only when every bit of type is set in
            // it. The cast needs an STToken, which CreateToken guarantees.
            return (((STToken)token).RealIdType & type) == type;
        }

        /// <summary>
        /// 变量重命名功能
        /// </summary>
        /// <param name="syntaxEditor">Document所在的编辑器</param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <param name="idType"></param>
        /// <returns></returns>
        internal bool RenameVariable(SyntaxEditor syntaxEditor, string oldName, string newName, IdentifierTokenType idType)
        {
            // Moves the caret to 0, then searches case-sensitively for whole words, including
            // hidden text. A hit is replaced only if its token carries the idType flags; otherwise
            // the next hit is searched for. The loop ends when nothing is found or the search
            // wraps past the document end.
            int offset = syntaxEditor.Caret.Offset;
            syntaxEditor.Caret.Offset = 0;
            FindReplaceOptions options = new FindReplaceOptions();
            options.FindText = oldName;
            options.ReplaceText = newName;
            options.SearchHiddenText = true;
            options.SearchInSelection = false;
            options.MatchCase = true;
            options.MatchWholeWord = true;

            FindReplaceResultSet result = syntaxEditor.SelectedView.FindReplace.Find(options);
            TextStream ts = null;
            bool modified = false;
            try
            {
                // The result set returned by either Replace or Find becomes the next candidate.
                while (result.Count != 0 && !result.PastDocumentEnd)
                {
                    // 判断是否是相同的idType  
                    ts = syntaxEditor.Document.GetTextStream(result[0].StartOffset);
                    if (ValidateIdentifierTokenType(ts.Token, idType))
                    {
                        result = syntaxEditor.SelectedView.FindReplace.Replace(options);
                        modified = true;
                    }
                    else
                        result = syntaxEditor.SelectedView.FindReplace.Find(options);
                }
            }
            catch { }
            // The saved caret is clamped to the new length; for example, an offset of 120 in a
            // document now 100 characters long becomes 99.
            syntaxEditor.Caret.Offset = (offset >= syntaxEditor.Document.Length) ? syntaxEditor.Document.Length - 1 : offset;
            syntaxEditor.Refresh();
            return modified;
        }

        /// <summary>
        /// 变量引用
        /// </summary>
        /// <param name="syntaxEditor"></param>
        /// <param name="varName"></param>
        /// <param name="lineIndex"></param>
        /// <param name="selFound"></param>
        /// <returns></returns>
        internal bool ReferenceVariable(SyntaxEditor syntaxEditor, string varName, int lineIndex, bool selFound)
        {
            // Searches case-sensitively for whole occurrences of varName. A lineIndex of 0 or more
            // limits the search to that line through the selection. Hits continue until one lies
            // on a token flagged as a variable or function name; no result, or wrapping past the
            // search start, stops with false. selFound controls whether the hit is selected.
            int offset = syntaxEditor.Caret.Offset;
            FindReplaceOptions options = new FindReplaceOptions();
            options.FindText = varName;
            options.SearchHiddenText = true;
            options.SearchInSelection = (lineIndex >= 0);
            options.MatchCase = true;
            options.MatchWholeWord = true;
            options.ChangeSelection = selFound;

            if (lineIndex >= 0)
                syntaxEditor.SelectedView.Selection.TextRange = syntaxEditor.Document.Lines[lineIndex].TextRange;

            FindReplaceResultSet result;
            TextStream stream = null;
            bool found = false;
            try
            {
                do
                {
                    result = syntaxEditor.SelectedView.FindReplace.Find(options);
                    if (result.Count == 0)
                    {
                        found = false;
                        break;
                    }
                    if (result.PastSearchStartOffset)
                    {
                        found = false;
                        break;
                    }
                    stream = syntaxEditor.Document.GetTextStream(result[0].StartOffset);
                } while (!(ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.VariableName) 
					          || ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FunctionName)));
                // Success needs a stream position and a non-empty result that has not wrapped past
                // the search start.
                if (stream != null && result.Count != 0 && !result.PastSearchStartOffset)
                    found = true;
            }
            catch { found = false; }

            // When the search was limited to one line and the hit is not selected, the caret goes
            // back to where it was.
            if (!selFound && lineIndex >= 0)
                syntaxEditor.Caret.Offset = offset;

            return found;
        }

        /// <summary>
        /// 選択中またはキャレット位置のFunctionBlockインスタンス名を取得する。
        /// </summary>
        /// <param name="editor"></param>
        /// <returns></returns>
        internal string SelectedFBInstance(SyntaxEditor editor)
        {
            // Starts at the selection start, or at the caret. When the caret sits at the start of
            // a non-identifier token, it steps back so that a caret just after a name still finds
            // the name.
            TextStream stream = null;
            if (editor.SelectedView.Selection.Length > 0)
                stream = editor.Document.GetTextStream(editor.SelectedView.Selection.FirstOffset);
            else
            {
                stream = editor.Document.GetTextStream(editor.Caret.Offset);
                if (stream.Token != null && stream.Token.ID != STTokenType.Identifier && stream.IsAtTokenStart)
                    stream.GoToPreviousToken();
            }

            // Only tokens flagged as function names are considered FB instance candidates.
            if (stream.Token == null || !ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FunctionName))
                return null;

            STContext context = (STContext)editor.Document.Tag;
            IntelliPromptMemberListItem item = null;
            if (!context.Variables.TryGetValue(stream.TokenText, out item))
                return null;

            Variable var = item.Tag as Variable;
            FBStructDeclaration fbStruct = null;
            // The variable's type must be a function-block type in FbStructs. If the type is not
            // there at all, the same name is tried among the global variables, and that variable's
            // type must be a function-block type.
            if (context.FbStructs.TryGetValue(var.Type, out fbStruct))
            {
                if (fbStruct.IsFBType)
                    return stream.TokenText;
            }
            else if (context.GlobalVariables.TryGetValue(stream.TokenText, out var)
                && context.FbStructs.TryGetValue(var.Type, out fbStruct) && fbStruct.IsFBType)
                return stream.TokenText;
            return null;
        }

        #region Private Methods

        /// <summary>
        /// 智能提示自动补齐功能
        /// </summary>
        /// <param name="syntaxEditor"></param>
        /// <param name="completeWord"></param>
        /// <returns></returns>
        private bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor, bool completeWord)
        {
            // A list that is already open is kept, and true is returned.
            IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
            if (memberList.Visible)
                return true;

            TextStream textStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
            TextRange tokenTextRange = TextRange.Deleted;

            // At a token boundary the stream steps back to the previous token and tokenTextRange
            // stays Deleted. Inside a token, that token's range is used as the replacement range.
            if (textStream.IsAtTokenStart)
            {
                if (textStream.Offset > 0)
                    textStream.GoToPreviousToken();
            }
            else
            {
                textStream.GoToCurrentTokenStart();
                tokenTextRange = textStream.Token.TextRange;
            }

            // Identifier-typed tokens and keywords supply the replacement range; any other token
            // must be '.' or no list is shown.
            if (((STToken)textStream.Token).IsValidIdentifierType
                || (textStream.Token.ID > STTokenKeyID.Keyword_S && textStream.Token.ID < STTokenKeyID.Keyword_E))
            {
                tokenTextRange = textStream.Token.TextRange;
            }
            else if (textStream.Token.ID != STTokenType.Punctuator_Dot)
                return false;

            // The first character chooses the source: a name character loads variables, functions
            // and keywords; a '.' that is not at offset 0 loads the members of the struct before
            // it.
            char c = textStream.TokenText[0];
            if (ResourceTools.IsValidChar(c))
            {
                if (!LoadMemberListForNormal(syntaxEditor, textStream))
                    return false;
            } 
            else if(textStream.Token.ID == STTokenType.Punctuator_Dot && textStream.Offset > 0)
            {
                if (!LoadMemberListForTypeMember(syntaxEditor, textStream))
                    return false;
            }
            else
                return false;

            // An empty list shows nothing. A Deleted range shows the list at the caret, while a
            // token range lets the typed prefix filter the list or, in complete-word mode, be
            // completed.
            if (memberList.Count > 0)
            {
                if (tokenTextRange.IsDeleted)
                    memberList.Show();
                else if (completeWord)
                    memberList.CompleteWord(tokenTextRange.StartOffset, tokenTextRange.Length);
                else
                    memberList.Show(tokenTextRange.StartOffset, tokenTextRange.Length);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// TypeMemberの自動補完処理
        /// </summary>
        /// <param name="syntaxEditor"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        private bool LoadMemberListForTypeMember(SyntaxEditor syntaxEditor, TextStream stream)
        {
            FBStructDeclaration fbStruct = null;
            // Function-block types are not listed after a dot; their parameters are added by
            // LoadMemberListForNormal when the caret is inside the instance's call parentheses.
            if (!SearchStructType(stream, out fbStruct))
                return false;

			if (fbStruct.IsFBType)
				return false;
			
			IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
            memberList.Clear();
            memberList.ImageList = SyntaxEditor.ReflectionImageList;

            memberList.AddRange(fbStruct.GetMemberArray());
            //リフレッシュを行う。
            return (((STContext)syntaxEditor.Document.Tag).ReloadAll = true);
        }

        /// <summary>
        /// 通常の処理
        /// </summary>
        /// <param name="syntaxEditor"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        private bool LoadMemberListForNormal(SyntaxEditor syntaxEditor, TextStream stream)
        {
            // No list is shown right after a dot, a number, a constant or an invalid token on the
            // same line.
            if (!stream.IsAtDocumentLineStart){
            	IToken previousToken = stream.PeekTokenReverse();
                if (previousToken != null){
                	if (previousToken.ID == STTokenType.Punctuator_Dot 
            		    || previousToken.ID == STTokenType.Number 
					    || previousToken.ID == STTokenType.Constant 
					    || previousToken.ID == STTokenType.Invalid)
                		return false;
                }
			}
        
            IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
            memberList.ImageList = SyntaxEditor.ReflectionImageList;

            STContext context = syntaxEditor.Document.Tag as STContext;
            // The full list of user variables, all ST functions and all keywords is rebuilt only
            // when ReloadAll is set; otherwise the list from the last load is reused.
            if (context.ReloadAll) {
                memberList.Clear();
                IntelliPromptMemberListItem[] items = new IntelliPromptMemberListItem[context.Variables.Values.Count];
                context.Variables.Values.CopyTo(items, 0);
                memberList.AddRange(items);

                items = new IntelliPromptMemberListItem[CommonStaticMembersForIntelliPrompt.AllSTFunctions.Values.Count];
                CommonStaticMembersForIntelliPrompt.AllSTFunctions.Values.CopyTo(items, 0);
                memberList.AddRange(items);
                memberList.AddRange(CommonStaticMembersForIntelliPrompt.AllSTKeywords);
                context.ReloadAll = false;
            }

            FBStructDeclaration fbStruct = null;
            // Inside a function-block call the block's parameters are appended, and ReloadAll is
            // set so they are dropped on the next load.
            if (SearchFunctionBlockType(syntaxEditor, syntaxEditor.Caret.Offset, out fbStruct))
            {
                memberList.AddRange(fbStruct.GetMemberArray());
                //Insertion/Deletionの時にリフレッシュを行う。
                context.ReloadAll = true;
            }
            return true;
        }

        /// <summary>
        /// Given the offset just after '(', this requires the previous significant token to be a
        /// function name that is not preceded by '.'. It collects the matching built-in function
        /// and the function-block declaration of a same-named variable, at most one each. It then
        /// shows their signatures and keeps the list in ParameterInfo.Context for
        /// UpdateParameterInfoSelectedText.
        /// </summary>
        private bool ShowParameterInfoCore(SyntaxEditor syntaxEditor, int offset)
        {
            // Hideする前にやらないと新しい値が設定されるまでの間違った値が表示される
            syntaxEditor.IntelliPrompt.ParameterInfo.Hide();
            syntaxEditor.IntelliPrompt.ParameterInfo.Info.Clear();
            syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex = 0;

            TextStream stream = syntaxEditor.Document.GetTextStream(offset);

            if (!stream.IsAtTokenStart)
                stream.GoToCurrentTokenStart();

            // From a token boundary at offset, this lands on the '(' itself.
            stream.GoToPreviousToken();
            if (stream.Token.ID != STTokenType.Punctuator_OP)
                return false;
            stream.GoToPreviousNonWhitespaceOrCommentToken();

            if (!ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FunctionName))
                return false;

            int lineIndex = stream.DocumentLineIndex;
            IToken token = stream.PeekTokenReverse();
            if (token != null && token.ID == STTokenType.Punctuator_Dot && stream.DocumentLineIndex == lineIndex)
                return false;

            string varName = stream.TokenText;
            IntelliPromptMemberListItem item = null;
            List<FunctionDeclaration> parametersInfo = new List<FunctionDeclaration>(2);
            STContext context = syntaxEditor.Document.Tag as STContext;

            if (CommonStaticMembersForIntelliPrompt.AllSTFunctions.TryGetValue(varName, out item)) {
                parametersInfo.Add(item.Tag as FunctionDeclaration);
            }

            if (context.Variables.TryGetValue(varName, out item))
            {
                FBStructDeclaration fbStruct = null;
                if (context.FbStructs.TryGetValue((item.Tag as Variable).Type, out fbStruct) && fbStruct.IsFBType) {
                    // The FBStructDeclaration stored in FbStructs gets its InstanceName
                    // overwritten, so the signature header shows this variable's name instead of
                    // the type name.
                    fbStruct.InstanceName = varName;
                    parametersInfo.Add(fbStruct);
                }
            }

            if (parametersInfo.Count == 0)
                return false;

            TextRange validTextRange = new TextRange(offset);
            // offset - 1 is the '(' position. A matching ')' gives a range up to and including it:
            // '(' at 10 and ')' at 20 give the range 11 to 21.
            stream.Offset = offset - 1;
            if (stream.GoToNextMatchingToken(stream.Token))
            {
                validTextRange = new TextRange(offset, stream.Offset + 1);
            }
            else
            {
                // Found no close brace token, so use the end of the line
                int i = syntaxEditor.Document.Lines.IndexOf(offset);
                // Without a ')', the range runs to one past the line end, and always at least to
                // offset + 1.
                validTextRange = new TextRange(offset, Math.Max(offset, syntaxEditor.Document.Lines[i].EndOffset) + 1);
            }

            syntaxEditor.IntelliPrompt.ParameterInfo.ValidTextRange = validTextRange;
            syntaxEditor.IntelliPrompt.ParameterInfo.CloseDelimiterCharacter = ')';

            // The current argument index is computed before rendering, so the right parameter is
            // bold in the first display.
            syntaxEditor.IntelliPrompt.ParameterInfo.UpdateParameterIndex();
            foreach (FunctionDeclaration functionDeclaration in parametersInfo)
            {
                if (functionDeclaration != null){
                    syntaxEditor.IntelliPrompt.ParameterInfo.Info.Add(GetQuickInfoForFunctionDeclaration(syntaxEditor, functionDeclaration,
                            syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex, true));
                }
            }
            syntaxEditor.IntelliPrompt.ParameterInfo.Context = parametersInfo;
            syntaxEditor.IntelliPrompt.ParameterInfo.Show(offset);
            return true;
        }
        
        /// <summary>
        /// With force set, or when the selected entry's text is null, every non-null declaration in
        /// Context is rendered again with the current parameter index; it returns true only when
        /// that happens while the popup is visible.
        /// </summary>
        private bool UpdateParameterInfoSelectedText(SyntaxEditor syntaxEditor, bool force)
        {
            if (syntaxEditor.IntelliPrompt.ParameterInfo.Visible)
            {
                List<FunctionDeclaration> parametersInfo = syntaxEditor.IntelliPrompt.ParameterInfo.Context as List<FunctionDeclaration>;
                if (parametersInfo != null)
                {
                    if (force || (syntaxEditor.IntelliPrompt.ParameterInfo.Info[syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex] == null))
                    {
                        for (int i = 0; i < parametersInfo.Count; i++)
                        {
                            FunctionDeclaration functionDeclaration = parametersInfo[i];
                            if (functionDeclaration != null){
                                syntaxEditor.IntelliPrompt.ParameterInfo.Info[i] = GetQuickInfoForFunctionDeclaration(syntaxEditor, functionDeclaration,
                                        syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex, true);
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves offset to the token start and passes it back through ref for popup placement.
        /// Tokens flagged Unknown give null. A struct member is described through the struct path
        /// before it. Otherwise the checks run in order: an FB parameter inside an FB call, a
        /// built-in function, a user variable, then an FB instance name. The first match wins, and
        /// null means none.
        /// </summary>
        private string GetQuickInfo(SyntaxEditor syntaxEditor, ref int offset)
        {
            TextStream stream = syntaxEditor.Document.GetTextStream(offset);
            if (!stream.IsAtTokenStart)
                stream.GoToCurrentTokenStart();
            offset = stream.Offset;
            if (ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.Unknown))
                return null;

            string varName = stream.TokenText;
            int lineIndex = stream.DocumentLineIndex;

            if (ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.StructMember))
            {
                // Consumes the '.' before the member so SearchStructType starts on the name before
                // it. Hovering c in "a.b.c" pushes b and then a; a's type resolves to a struct,
                // member b's type resolves to a further struct, and c is looked up in that struct.
                stream.ReadTokenReverse();
                FBStructDeclaration fbStruct = null;
                if (SearchStructType(stream, out fbStruct))
                {
                    FBStructMember parameter = fbStruct.GetParameterByName(varName);
                    if (parameter != null) {
                        return GetQuickInfoForComplex(syntaxEditor, parameter, fbStruct, true);
                    }
                }
            }
            else
            {
                //InstanceNameであるかどうかを確認し、そうであるなら、Typeを調べて、Input/Ouput/InOutを取得する。
                FBStructDeclaration fbStruct = null;
                FBStructMember parameter;
                if (SearchFunctionBlockType(syntaxEditor, offset, out fbStruct)) {
                    parameter = fbStruct.GetParameterByName(varName);
                    // The name must match a parameter of the enclosing FB call and be classified
                    // as an FB mode argument.
                    if (parameter != null && ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FBModeArgument)) {
                        return GetQuickInfoForComplex(syntaxEditor, parameter, fbStruct, true);
                    }
                }

                IntelliPromptMemberListItem item;
                STContext context = syntaxEditor.Document.Tag as STContext;

                // [Member List] Functions
                if (CommonStaticMembersForIntelliPrompt.AllSTFunctions.TryGetValue(varName, out item)) {
                    if (ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FunctionName)) {
                        return GetQuickInfoForFunctionDeclaration(syntaxEditor, item.Tag as FunctionDeclaration, -1, true);
                    }
                }

                // User declared variables
                if (context.Variables.TryGetValue(varName, out item)) {
                    if (ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.VariableName)) {
                        return GetQuickInfoForVariable(syntaxEditor, item.Tag as Variable, true);
                    }
                    else if (ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FunctionName)) {
                        // A function-name token that is a declared variable whose type is in
                        // FbStructs is described as that variable.
                        Variable var = item.Tag as Variable;
                        if (var != null && context.FbStructs.ContainsKey(var.Type)) {
                            return GetQuickInfoForVariable(syntaxEditor, var, true);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Generate QuickInfo for Variable
        /// </summary>
        /// <param name="syntaxEditor"></param>
        /// <param name="var"></param>
        /// <param name="reflectionIconsEnabled"></param>
        /// <returns></returns>
        private string GetQuickInfoForVariable(SyntaxEditor syntaxEditor, Variable var, bool reflectionIconsEnabled)
        {
            const string variableFormat = "<i style=\"color: gray;\">({0})</i> {1}<b>{2} {3}</b>";
            // Builds a gray italic category, an optional field icon (Private for local variables,
            // Public otherwise) and the bold type and name. All user text passes through
            // EscapeMarkupText.
            StringBuilder quickInfo = new StringBuilder(string.Format(variableFormat,
                ResourceTools.GetResourceString("Variable"),
                (reflectionIconsEnabled ? "<img src=\"resource:" + (var.LocalVariable ? "Private" : "Public") + "Field\" align=\"absbottom\"/> " : string.Empty),
                IntelliPrompt.EscapeMarkupText(var.Type),
                IntelliPrompt.EscapeMarkupText(var.Name)));

            // The description goes on a new green line only when it is not empty.
            if (var.Description.Length > 0)
            {
                quickInfo.Append(string.Format("<br/><span style=\"color: green;\">{0}</span>",
                    IntelliPrompt.EscapeMarkupText(var.Description)));
            }
            return quickInfo.ToString();
        }

        private string GetQuickInfoForComplex(SyntaxEditor syntaxEditor, FBStructMember var, FBStructDeclaration parentType, bool reflectionIconsEnabled)
        {
            // The member is shown as "ParentType.Member", labelled FBMember or StructMember
            // depending on the parent.
            const string Format = "<i style=\"color: gray;\">({0})</i> {1}<b>{2} {3}</b><br/><span style=\"color: green;\">{4}</span>";
            return string.Format(Format,
                ResourceTools.GetResourceString(parentType.IsFBType ? "FBMember" : "StructMember"),
                (reflectionIconsEnabled ? "<img src=\"resource:PublicField\" align=\"absbottom\"/> " : string.Empty),
                IntelliPrompt.EscapeMarkupText(var.Type),
                IntelliPrompt.EscapeMarkupText(string.Format("{0}.{1}", parentType.Name, var.Name)),
                IntelliPrompt.EscapeMarkupText(var.Description));
        }
        
        /// <summary>
        /// Generate QuickInfo for FunctionDeclaration
        /// </summary>
        /// <param name="syntaxEditor"></param>
        /// <param name="functionDeclaration"></param>
        /// <param name="parameterIndex"></param>
        /// <param name="reflectionIconsEnabled"></param>
        /// <returns></returns>
        private string GetQuickInfoForFunctionDeclaration(SyntaxEditor syntaxEditor, FunctionDeclaration functionDeclaration, int parameterIndex, bool reflectionIconsEnabled)
        {
            StringBuilder sb = new StringBuilder();

            // Builds the category, an optional method icon, the return type in blue, then the name
            // in teal, using the instance name for FB declarations. Parameters follow as "Type
            // Name", with the one at parameterIndex in bold. For parameters (INT a, INT b) and
            // index 1 this gives "INT a, <b>INT b</b>"; an index of -1 makes none bold.
            sb.Append(string.Format("<i style=\"color: gray;\">({0})</i> ",
                ResourceTools.GetResourceString(functionDeclaration is FBStructDeclaration ? "FunctionBlock" : "Function")));
            if (reflectionIconsEnabled)
                sb.Append("<img src=\"resource:PublicMethod\" align=\"absbottom\"/> ");
            sb.Append(string.Format("<span style=\"color: blue;\">{0}</span> ", IntelliPrompt.EscapeMarkupText(functionDeclaration.ReturnType)));
            FBStructDeclaration fbStruct = functionDeclaration as FBStructDeclaration;
            sb.Append(string.Format("<span style=\"color: teal;\">{0}</span>", 
                IntelliPrompt.EscapeMarkupText(fbStruct == null ?  functionDeclaration.Name: fbStruct.InstanceName)));
            sb.Append("(");
            bool foundParameter = false;
            for (int i = 0; i < functionDeclaration.Parameters.Count; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                if (parameterIndex == i)
                {
                    sb.Append("<b>");
                    sb.Append(IntelliPrompt.EscapeMarkupText(functionDeclaration.Parameters[i].Type) + " ");
                    sb.Append(IntelliPrompt.EscapeMarkupText(functionDeclaration.Parameters[i].Name));
                    sb.Append("</b>");
                    foundParameter = true;
                }
                else
                {
                    sb.Append(IntelliPrompt.EscapeMarkupText(functionDeclaration.Parameters[i].Type) + " ");
                    sb.Append(IntelliPrompt.EscapeMarkupText(functionDeclaration.Parameters[i].Name));
                }
            }
            sb.Append(")<br/>");
            if (foundParameter)
            {
                // foundParameter guarantees that parameterIndex is within the parameter list.
                Variable param = functionDeclaration.Parameters[parameterIndex];
                if (param.Description.Length > 0)
                    sb.Append(string.Format("<b>{0}:</b><span style=\"color: green;\">{1}</span><br />",
                        IntelliPrompt.EscapeMarkupText(param.Name), IntelliPrompt.EscapeMarkupText(param.Description)));
            }
            sb.Append(string.Format("<span style=\"color: green;\">{0}</span>", IntelliPrompt.EscapeMarkupText(functionDeclaration.Description)));
            return sb.ToString();
        }

        private string GetQuickInfoForKeyword(SyntaxEditor syntaxEditor, string keyword)
        {
            return string.Format("<i style=\"color: gray;\">({0})</i> <b>{1}</b>", ResourceTools.GetResourceString("Keyword"), IntelliPrompt.EscapeMarkupText(keyword));
        }

        /// <summary>
        /// 指定したStreamに対し、EndTokenをスマートフォーマットを行う。
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="matchTokenID"></param>
        /// <returns></returns>
        private bool SmartFormatEndToken(TextStream stream, int matchTokenID)
        {
            // The target tab level comes from the line of the parent AST node when matchTokenID is
            // 0, otherwise from the line of the matching token. When it differs from the current
            // line's level, the leading tabs and spaces are replaced; the method returns true only
            // in that case.
            DocumentLine line = stream.DocumentLine;
            int tabLevel = -1;

            if (matchTokenID == 0) {
                CompilationUnit compilationUnit = (CompilationUnit)stream.Document.SemanticParseData;
                AstNode node = compilationUnit.FindNodeRecursive(stream.Offset);
                if (node != null && node.ParentNode != null) {
                    tabLevel = stream.Document.GetTextStream(node.ParentNode.StartOffset).DocumentLine.TabStopLevel;
                }
            }
            else
                if (stream.GoToPreviousMatchingToken(stream.Token, matchTokenID))
                    tabLevel = stream.DocumentLine.TabStopLevel;

            // 同じLineかつ、depth情報がおかしい場合のみ置換する。
            if (tabLevel != -1 && line.TabStopLevel != tabLevel)
            {
                int docLineLeadSpace = 0;
                // Counts the leading tab and space characters, which are the span to replace.
                for (; docLineLeadSpace < line.Length; docLineLeadSpace++)
                {
                    char c = line.Text[docLineLeadSpace];
                    if (c != '\t' && c != ' ')
                        break;
                }

                // With tab conversion on, level 2 and a TabSize of 4 give 8 spaces; otherwise 2
                // tab characters.
                string newString = !stream.Document.AutoConvertTabsToSpaces ? new string('\t', tabLevel) : new string(' ', stream.Document.TabSize * tabLevel);
                stream.Document.ReplaceText(DocumentModificationType.AutoFormat, line.StartOffset, docLineLeadSpace, newString, DocumentModificationOptions.CheckReadOnly);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定したstreamから、ドットの前方のStructタイプを検索する。
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="fbStruct"></param>
        /// <returns></returns>
        private bool SearchStructType(TextStream stream, out FBStructDeclaration fbStruct)
        {
            // Reads backward from just before a '.', alternating name and dot. Odd steps (i = 1,
            // 3, ...) must be a struct member, which is pushed and the walk continues, or a
            // variable, which is pushed and the walk stops. Even steps must be '.'. Leaving the
            // line stops the walk. The root variable's type and then each member's type must
            // resolve in FbStructs, giving the type of the last name.
            fbStruct = null;

            int lineIndex = stream.DocumentLineIndex;
            int i = 1;
            Stack<string> structNames = new Stack<string>();
            IToken token;
            int index;
            for (token = stream.ReadTokenReverse(); token != null; token = stream.ReadTokenReverse(), i++)
            {
                if (lineIndex != stream.DocumentLineIndex)
                {
                    // Steps forward again so the stream is not left on the previous line's token.
                    stream.GoToNextToken();
                    break;
                }
                
                // i counts tokens read, so odd values are name positions and even values are dot
                // positions.
                index = i % 2;
                if (index == 0)
                {
                    if (token.ID == STTokenType.Punctuator_Dot)
                        continue;
                    stream.GoToNextToken();
                    break;
                }
                else
                {
                    // For "arr[i].x", the token before the dot is ']'; the stream jumps to '[' and
                    // reads the identifier before it.
                    if (token.ID == STTokenType.Punctuator_CB)
                    {
                        if (!stream.GoToPreviousMatchingToken(token))
                            return false;
                        token = stream.ReadTokenReverse();
                        if (token == null)
                            return false;
                    }

                    if (ValidateIdentifierTokenType(token, IdentifierTokenType.StructMember))
                    {
                        structNames.Push(stream.TokenText);
                        continue;
                    }
                    else if (ValidateIdentifierTokenType(token, IdentifierTokenType.VariableName))
                    {
                        structNames.Push(stream.TokenText);
                        break;
                    }
                }

                // Any other token at a name position fails the search.
                return false;
            }

            if (structNames.Count == 0)
                return false;

            STContext context = (STContext)stream.Document.Tag;
            IntelliPromptMemberListItem item = null;
            // The root variable was pushed last, so it is popped first.
            if (!context.Variables.TryGetValue(structNames.Pop(), out item))
                return false;

            Variable var = item.Tag as Variable;
            if (!context.FbStructs.TryGetValue(var.Type, out fbStruct))
            {                    
                return false;
            }
            while (structNames.Count > 0)
            {
                // Member paths cannot pass through a function-block type.
                if (fbStruct.IsFBType)
                    return false;
                FBStructMember member = fbStruct.GetParameterByName(structNames.Pop());
                var = member;
                if (member == null)
                    return false;
                if (!context.FbStructs.TryGetValue(var.Type, out fbStruct))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 指定したTextStreamが、FunctionBlockを参照しているかを検索する。
        /// 参照しているFunctionBlockがそうであるならば、返値はTrue。そうでないならば、Falseを返す。
        /// </summary>
        /// <param name="syntaxEditor">対象のSyntaxEditor</param>
        /// <param name="offset">対象のオフセット</param>
        /// <param name="fbDeclare">返却されるFunctionBlockDeclareの値</param>
        /// <returns>見つけた場合True</returns>
        private bool SearchFunctionBlockType(SyntaxEditor syntaxEditor, int offset, out FBStructDeclaration fbDeclare)
        {
            // Uses the nearest enclosing '(' within 500 characters. The identifier before it must
            // be a function name declared as a variable whose type is a function block in
            // FbStructs.
            fbDeclare = null;
            int openParenthesis = SearchFunctionAccessOpenParentheses(syntaxEditor, offset);
            if (openParenthesis == -1)
                return false;
            TextStream stream = syntaxEditor.Document.GetTextStream(openParenthesis - 1);
            if (!(stream.GoToPreviousNonWhitespaceOrCommentToken() && ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FunctionName)))
                return false;

            STContext context = syntaxEditor.Document.Tag as STContext;
            IntelliPromptMemberListItem item = null;
            if (context.Variables.TryGetValue(stream.TokenText, out item))
            {
                string fbName = (item.Tag as Variable).Type;
                if (context.FbStructs.TryGetValue(fbName, out fbDeclare) && fbDeclare.IsFBType)
                    return true;
            }
            return false;
        }

		private int SearchFunctionAccessOpenParentheses(SyntaxEditor syntaxEditor, int offset)
        {
            // The backward scan is limited to 500 characters. Each ')' skips back to its '(', and
            // the first unmatched '(' gives its EndOffset, the position just after it. In "F(a,
            // G(b), |" the pair "G(b)" is skipped and the offset after F's '(' is returned; -1
            // means none.
            int minLimitOffset = Math.Max(0, offset - 500);

            int funcAccessParentheses = -1;

            TextStream stream = syntaxEditor.Document.GetTextStream(offset);
            stream.GoToCurrentTokenStart();
            while (stream.Offset > minLimitOffset)
            {
                IToken token = stream.ReadTokenReverse();
                if (token.ID == STTokenType.Punctuator_CP)
                {
                    stream.GoToPreviousMatchingToken(token);
                }
                else if (token.ID == STTokenType.Punctuator_OP)
                {
                    funcAccessParentheses = token.EndOffset;
                    break;
                }
            }
            return funcAccessParentheses;
        }

        private void SearchAndPromptUnknownIdentifiers(Document document, TextRange searchRange)
        {
            // Walks identifiers backward from the end of the range while they still end after the
            // range start. A smart tag offering to register the symbol is attached to an
            // identifier when it is flagged as a variable name, or as an FB mode argument that is
            // not a parameter of the enclosing FB, and the name is not in context.Variables.
            TextStream stream = document.GetTextStream(searchRange.LastOffset);

            if (!stream.GoToPreviousTokenWithID(STTokenType.Identifier))
                return;

            STContext context = (STContext)document.Tag;
            string fbName = "";
            int funcAccessParentheses = -1;
            bool found = true;
            Image smartTagImage = SyntaxEditor.ReflectionImageList.Images[9];
            while (stream.Token.EndOffset > searchRange.FirstOffset)
            {
                if (ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.FBModeArgument))
                {
                    // The enclosing call is searched again only when the scan moves left of the
                    // last '(' found; earlier arguments of the same call reuse fbName.
                    if (funcAccessParentheses == -1 || stream.Token.StartOffset < funcAccessParentheses)
                    {
                        // Mode(InOut,Input,Output)
                        funcAccessParentheses = SearchFunctionAccessOpenParentheses(context.SyntaxEditor, stream.Token.StartOffset);
                        if (funcAccessParentheses != -1)
                        {
                            //Mode(PlantF, MODE_VELOCITY) or Mode( PlantF.Inout_1)
                            TextStream nameStream = document.GetTextStream(funcAccessParentheses - 1);
                            if (nameStream.GoToPreviousNonWhitespaceOrCommentToken() && nameStream.Token.ID == STTokenType.Identifier &&
                                ValidateIdentifierTokenType(nameStream.Token, IdentifierTokenType.FunctionName))
                            {
                                IntelliPromptMemberListItem item;
                                if (context.Variables.TryGetValue(nameStream.TokenText, out item))
                                {
                                    fbName = (item.Tag as Variable).Type;
                                }
                            }
                        }
                    }

                    if (funcAccessParentheses != -1)
                    {
                        // FBModeArgument classification
                        FBStructDeclaration fbDeclare = null;
                        // A mode argument that names a parameter of the called function block is
                        // known, so it gets no tag.
                        if (context.FbStructs.TryGetValue(fbName, out fbDeclare) && fbDeclare.GetParameterByName(stream.TokenText) != null)
                        {
                            found = false;
                        }
                    }
                }
                else if (!ValidateIdentifierTokenType(stream.Token, IdentifierTokenType.VariableName))
                {
                    found = false;
                }

                // Add Smart Tag
                if (found && stream.Token.ID == STTokenType.Identifier && !context.Variables.ContainsKey(stream.TokenText))
                {
                    SmartTag sTag = null;
                    // A cached tag for the same name is taken off the editor. It keeps its old
                    // range only if that position still holds the same identifier, ending at or
                    // after this token and not past the caret; otherwise it moves to this
                    // occurrence.
                    if (context.ExistingTag.TryGetValue(stream.TokenText, out sTag))
                    {
                        // Case-1: 捕获到已经重命名了的SmartTag.
                        TextRange tagTextRange = (TextRange)sTag.Tag;
                        context.SyntaxEditor.IntelliPrompt.SmartTag.Remove(sTag);
                        TextStream tagStream = document.GetTextStream(tagTextRange.FirstOffset);
                        if (tagStream.Token == null)
                        {
                            sTag.Tag = stream.Token.TextRange;
                        }
                        else
                        {
                            tagTextRange = tagStream.Token.TextRange;
                            if (!(tagStream.TokenText == stream.TokenText && tagStream.Token.ID == STTokenType.Identifier 
                                    && tagTextRange.LastOffset <= context.SyntaxEditor.Caret.Offset 
                                    && tagTextRange.LastOffset >= stream.Token.EndOffset))
                            {
                                sTag.Tag = stream.Token.TextRange;
                            }
                        }
                    }

                    // New tags start at this occurrence and are cached by name in ExistingTag for
                    // later passes.
                    if (sTag == null)
                    {
                        sTag = new SmartTag(stream.TokenText, smartTagImage,
                                string.Format(ResourceTools.GetResourceString("RegisterSymbolPromptText"), stream.TokenText));
                        sTag.Tag = stream.Token.TextRange;
                        context.ExistingTag[stream.TokenText] = sTag;
                    }
                    // The tag is added again over its stored range with an indigo span indicator.
                    context.SyntaxEditor.IntelliPrompt.SmartTag.Add(sTag, (TextRange)sTag.Tag,
                        new SmartTagSpanIndicator(sTag, Color.Indigo));
                }
                if (!stream.GoToPreviousTokenWithID(STTokenType.Identifier))
                    return;
                // found is reset so each identifier is judged on its own.
                found = true;
            }
        }

        #endregion Private Methods
    }
}
