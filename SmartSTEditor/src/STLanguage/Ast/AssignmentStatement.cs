/*
 * AST node for an assignment that keeps both sides as child nodes tagged with context IDs. This
 * lets the generic child-node machinery and visitors see them, while the two properties give typed
 * access.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents an assignment statement: variable := expression;
    /// </summary>
    public class AssignmentStatement : Statement
    {
        #region Constants
        /// <summary>
        /// The assigned variable lives in slot 5 and the value in slot 6; subclasses start at 7.
        /// </summary>
        public const byte LeftExpressionContextID = Statement.StatementContextIDBase; // == 5
        public const byte RightExpressionContextID = 6;
        protected const byte AssignmentStatementContextIDBase = 7;
        #endregion //Constants

        #region Constructors
        /// <summary>
        /// Chains to the TextRange constructor first, then fills both child slots through the
        /// property setters.
        /// </summary>
        public AssignmentStatement(Expression leftExpression, Expression rightExpression, TextRange textRange)
            : this(textRange)
        {
            this.LeftExpression = leftExpression;
            this.RightExpression = rightExpression;
        }

        public AssignmentStatement() { }
        public AssignmentStatement(TextRange textRange) : base(textRange) { }
        #endregion //Constructors

        protected override void AcceptCore(AstVisitor visitor)
        {
            // If OnVisiting returns false the children are skipped, but OnVisited is still called.
            if (visitor.OnVisiting(this)) {
                // Visit Children
                if (this.ChildNodeCount > 0)
                    this.AcceptChildren(visitor, this.ChildNodes);
            }
            visitor.OnVisited(this);
        }

        public override STNodeType NodeType {
            get {
                return STNodeType.AssignmentStatement;
            }
        }

        public Expression LeftExpression {
            get {
                // The as cast yields null if the node found is missing or is not an Expression.
                return base.GetChildNode(LeftExpressionContextID) as Expression;
            }
            set {
                // Stores under the same ID the getter reads, so a subclass must not reuse 5 or 6
                // for other children.
                base.ChildNodes.Replace(value, LeftExpressionContextID);
            }
        }

        public Expression RightExpression {
            get {
                return base.GetChildNode(RightExpressionContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, RightExpressionContextID);
            }
        }

        public override string DisplayText {
            get {
                // Only the operator is shown, not the assigned variable.
                return ":=";
            }
        }
    }
}
