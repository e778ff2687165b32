using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// The root of a parsed program: its statements, its identifier tokens with the class the parser
    /// gave them, and its syntax errors.
    /// </summary>
    public class CompilationUnit : AstNode, ISemanticParseData
    {
        #region Constants
        /// <summary>
        /// The top-level statements (many nodes) live in slot 5; subclasses start at 6.
        /// </summary>
        public const byte StatementContextID = AstNode.AstNodeContextIDBase; // == 5
        protected const byte CompilationUnitContextIDBase = 6;
        #endregion //Constants

        #region Fields
        private readonly List<IToken> idTokens = new List<IToken>();
        private readonly List<SyntaxError> syntaxErrors = new List<SyntaxError>();
        #endregion //Fields

        #region Constructors
        public CompilationUnit() { }
        public CompilationUnit(TextRange textRange) : base(textRange) { }
        #endregion //Constructors

        protected override void AcceptCore(AstVisitor visitor)
        {
            if (visitor.OnVisiting(this)) {
                // Visit Children
                if (this.ChildNodeCount > 0)
                    this.AcceptChildren(visitor, this.ChildNodes);
            }
            visitor.OnVisited(this);
        }

        public override STNodeType NodeType {
            get {
                return STNodeType.CompilationUnit;
            }
        }

        public IAstNodeList Statements {
            get {
                return new AstNodeListWrapper(this, StatementContextID);
            }
        }

        /// <summary>
        /// Every identifier token of the parsed text (STToken with RealIdType set), in text order.
        /// </summary>
        public List<IToken> IdTokens { get => idTokens; }

        public List<SyntaxError> SyntaxErrors { get => syntaxErrors; }

        /// <summary>
        /// Returns the deepest node containing offset (this node for an offset up to the end of the
        /// text that no statement contains), or null when offset lies outside the text.
        /// </summary>
        public AstNode FindNodeRecursive(int offset)
        {
            if (offset < this.StartOffset || offset > this.EndOffset)
                return null;
            return FindChildNode(this, offset) ?? this;
        }

        private static AstNode FindChildNode(AstNode node, int offset)
        {
            for (int i = 0; i < node.ChildNodeCount; i++) {
                AstNode child = node.ChildNodes[i] as AstNode;
                if (child != null && offset >= child.StartOffset && offset < child.EndOffset)
                    return FindChildNode(child, offset) ?? child;
            }
            return null;
        }

        public override string DisplayText {
            get {
                return "Compilation Unit";
            }
        }
    }
}
