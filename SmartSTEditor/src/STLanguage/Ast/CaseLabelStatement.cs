using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents one branch of a case statement: its labels (values or NumberArea ranges) and the
    /// statements run for them.
    /// </summary>
    public class CaseLabelStatement : Statement
    {
        /// <summary>
        /// The labels (many nodes) live in slot 5 and the statements (many nodes) in slot 6;
        /// subclasses start at 7.
        /// </summary>
        public const byte LabelContextID = Statement.StatementContextIDBase; // == 5
        public const byte ExeStatementContextID = 6;
        protected const byte CaseLabelStatementContextIDBase = 7;

        public CaseLabelStatement() { }
        public CaseLabelStatement(TextRange textRange) : base(textRange) { }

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
                return STNodeType.CaseLabelStatement;
            }
        }

        public IAstNodeList Labels {
            get {
                return new AstNodeListWrapper(this, LabelContextID);
            }
        }

        public IAstNodeList ExeStatements {
            get {
                return new AstNodeListWrapper(this, ExeStatementContextID);
            }
        }

        public override string DisplayText {
            get {
                return "Case Label";
            }
        }
    }
}
