using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a comment; it folds over its whole text.
    /// </summary>
    public class CommentStatement : CompoundStatement
    {
        #region Constants
        protected const byte CommentStatementContextIDBase = CompoundStatement.CompoundStatementContextIDBase; // == 5
        #endregion //Constants

        #region Constructors
        /// <summary>
        /// The block runs from the comment's first character to just after its last.
        /// </summary>
        public CommentStatement(TextRange textRange) : base(textRange)
        {
            this.BlockStartOffset = textRange.FirstOffset;
            this.BlockEndOffset = textRange.LastOffset;
        }

        public CommentStatement() { }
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
                return STNodeType.CommentStatement;
            }
        }

        public override string DisplayText {
            get {
                return "(* *)";
            }
        }
    }
}
