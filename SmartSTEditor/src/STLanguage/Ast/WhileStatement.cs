/*
 * Tree node for a WHILE loop: the condition is one child in slot 5 and the loop body a list of
 * children in slot 6. The parser builds it with the condition, then adds each body statement
 * through ExeStatements before closing the block at END_WHILE.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a while statement: WHILE condition DO ... END_WHILE
    /// </summary>
    public class WhileStatement : CompoundStatement
    {
        /// <summary>
        /// The condition lives in slot 5 and the statements (many nodes) in slot 6; subclasses start
        /// at 7.
        /// </summary>
        public const byte ExpressionContextID = CompoundStatement.CompoundStatementContextIDBase; // == 5
        public const byte ExeStatementContextID = 6;
        protected const byte WhileStatementContextIDBase = 7;

        public WhileStatement(Expression expression, TextRange textRange) : this(textRange)
        {
            // Stored through the property so the condition becomes the slot-5 child; it is null if
            // the parser found no condition after WHILE.
            this.Expression = expression;
        }

        public WhileStatement() { }
        public WhileStatement(TextRange textRange) : base(textRange) { }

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
                return STNodeType.WhileStatement;
            }
        }

        public Expression Expression {
            get {
                return base.GetChildNode(ExpressionContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, ExpressionContextID);
            }
        }

        public IAstNodeList ExeStatements {
            get {
                // A new wrapper is made on each read, over the children in slot 6.
                return new AstNodeListWrapper(this, ExeStatementContextID);
            }
        }

        public override string DisplayText {
            get {
                return "WHILE...END_WHILE";
            }
        }
    }
}
