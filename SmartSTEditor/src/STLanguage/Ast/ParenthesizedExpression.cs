/*
 * Tree node for an expression written in parentheses. The inner expression is its only child, in
 * slot 5, and ParsePrimary gives the node a text range that runs from the '('.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents an expression contained within parentheses.
    /// </summary>
    public class ParenthesizedExpression : Expression
    {
        #region Constants
        /// <summary>
        /// The inner expression lives in slot 5; subclasses start at 6.
        /// </summary>
        public const byte ExpressionContextID = Expression.ExpressionContextIDBase; // == 5
        protected const byte ParenthesizedExpressionContextIDBase = 6;
        #endregion //Constants

        #region Constructors
        public ParenthesizedExpression(Expression expression, TextRange textRange)
            : this(textRange)
        {
            // Set through the property so the inner expression becomes the slot-5 child a visitor
            // reaches. It may be null when the parser found no expression between the brackets.
            this.Expression = expression;
        }

        public ParenthesizedExpression() { }
        public ParenthesizedExpression(TextRange textRange) : base(textRange) { }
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
                return STNodeType.ParenthesizedExpression;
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

        public override string DisplayText {
            get {
                // The inner expression is not part of the display text.
                return "( )";
            }
        }
    }
}
