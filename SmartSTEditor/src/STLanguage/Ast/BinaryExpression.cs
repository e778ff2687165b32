/*
 * Tree node for an operation on two operands, such as a + b or x AND y. The operator is kept in a
 * field, while both operands are child nodes stored under their own context IDs and read back
 * through LeftExpression and RightExpression.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a binary expression: an operation on two values.
    /// </summary>
    public class BinaryExpression : Expression
    {
        #region Constants
        /// <summary>
        /// The left operand lives in slot 5 and the right one in slot 6; subclasses start at 7.
        /// </summary>
        public const byte LeftExpressionContextID = Expression.ExpressionContextIDBase; // == 5
        /// <summary>
        /// Each class numbers its slots from its parent's base and publishes the next free number
        /// as its own base, so the slot IDs of a class and its subclasses never clash.
        /// </summary>
        public const byte RightExpressionContextID = 6;
        protected const byte BinaryExpressionContextIDBase = 7;
        #endregion //Constants

        #region Fields
        private OperatorType operatorType;
        #endregion //Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of BinaryExpression class.
        /// </summary>
        public BinaryExpression(OperatorType operatorType, Expression leftExpression, Expression rightExpression, TextRange textRange)
            : this(textRange)
        {
            // The operands go through the property setters so they are stored as children in slots
            // 5 and 6, where a visitor walking ChildNodes reaches them.
            this.OperatorType = operatorType;
            this.LeftExpression = leftExpression;
            this.RightExpression = rightExpression;
        }

        public BinaryExpression() { }
        public BinaryExpression(TextRange textRange) : base(textRange) { }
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
                return STNodeType.BinaryExpression;
            }
        }

        public Expression LeftExpression {
            get {
                // Null whenever the slot holds no Expression, for instance when the parser could
                // not read an operand.
                return base.GetChildNode(LeftExpressionContextID) as Expression;
            }
            set {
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

        public OperatorType OperatorType { get => operatorType; set => operatorType = value; }

        public override string DisplayText {
            get {
                // The enum member name is appended, e.g. "Binary Expression Addition".
                return "Binary Expression " + this.OperatorType;
            }
        }
    }
}
