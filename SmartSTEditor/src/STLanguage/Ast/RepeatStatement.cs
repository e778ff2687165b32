/*
 * Tree node for a REPEAT loop. The body statements are a list of children in slot 5, and the UNTIL
 * condition is a separate UntilStatement child in slot 6. The parser adds the body first and sets
 * UntilStatement only when it finds the UNTIL keyword.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a repeat statement: REPEAT ... UNTIL condition END_REPEAT
    /// </summary>
    public class RepeatStatement : CompoundStatement
    {
        /// <summary>
        /// The statements (many nodes) live in slot 5 and the UNTIL part in slot 6; subclasses start
        /// at 7.
        /// </summary>
        public const byte ExeStatementContextID = CompoundStatement.CompoundStatementContextIDBase; // == 5
        public const byte UntilStatementContextID = 6;
        protected const byte RepeatStatementContextIDBase = 7;

        public RepeatStatement() { }
        public RepeatStatement(TextRange textRange) : base(textRange) { }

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
                return STNodeType.RepeatStatement;
            }
        }

        public IAstNodeList ExeStatements {
            get {
                // A new wrapper is made on every read, over the children in slot 5.
                return new AstNodeListWrapper(this, ExeStatementContextID);
            }
        }

        public UntilStatement UntilStatement {
            get {
                // Null when the source had no UNTIL; the loop condition itself is this node's
                // Expression.
                return base.GetChildNode(UntilStatementContextID) as UntilStatement;
            }
            set {
                base.ChildNodes.Replace(value, UntilStatementContextID);
            }
        }

        public override string DisplayText {
            get {
                return "REPEAT...END_REPEAT";
            }
        }
    }
}
