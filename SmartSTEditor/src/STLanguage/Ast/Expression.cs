using System;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a node in an AST.
    /// </summary>
    /// <exclude/>
    public abstract class Expression : AstNode
    {
        #region Constants
        /// <summary>
        /// Expression defines no child slots, so its subclasses start numbering at the same ID as
        /// AstNode.
        /// </summary>
        protected const byte ExpressionContextIDBase = AstNode.AstNodeContextIDBase; // == 5
        #endregion //Constants

        /// <summary>
        /// Initializes a new instance of Expression.
        /// </summary>
        public Expression() { }

        /// <summary>
        /// Initializes a new instance of Expression.
        /// </summary>
        public Expression(TextRange textRange) : base(textRange) { }

    }

    /// <summary>
    /// Represents a SIGN.
    /// </summary>
    public class SIGN : Expression
    {
        #region Constants
        /// <summary>
        /// SIGN defines no child slots either; the constant only seeds subclasses.
        /// </summary>
        protected const byte SIGNContextIDBase = Expression.ExpressionContextIDBase; // == 5
        #endregion //Constants

        /// <summary>
        /// The sign text is a plain field, not a child node, so visitors never reach it; it shows
        /// only in DisplayText.
        /// </summary>
        private string text;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of SIGN class.
        /// </summary>
        public SIGN(string text, TextRange textRange)
            : this(textRange)
        {
            Text = text;
        }

        /// <summary>
        /// Initializes a new instance of SIGN class.
        /// </summary>
        public SIGN() { }

        /// <summary>
        /// Initializes a new instance of SIGN class.
        /// </summary>
        public SIGN(TextRange textRange) : base(textRange) { }
        #endregion //Constructors

        /// <summary>
        /// Called when the node is visited.
        /// </summary>
        protected override void AcceptCore(AstVisitor visitor)
        {
            // Children are visited only when OnVisiting returns true, but OnVisited always runs,
            // so a visitor can prune a subtree and still get the exit call.
            if (visitor.OnVisiting(this)) {
                // Visit Children
                if (this.ChildNodeCount > 0)
                    this.AcceptChildren(visitor, this.ChildNodes);
            }
            visitor.OnVisited(this);
        }

        /// <summary>
        /// Gets the node type of this node.
        /// </summary>
        public override STNodeType NodeType {
            get {
                return STNodeType.SIGN;
            }
        }
        public string Text { get => text; set => text = value; }

        public override string DisplayText {
            get {
                // A null text yields "SIGN " because string concatenation treats null as empty.
                return "SIGN " + this.text;
            }
        }
    }




    /// <summary>
    /// Represents a unary expression.
    /// </summary>
    public class UnaryExpression : Expression
    {
        #region Constants
        /// <summary>
        /// The operand lives in child slot 5. A subclass adding slots must start at
        /// UnaryExpressionContextIDBase (6) so it does not overwrite the operand.
        /// </summary>
        public const byte RightExpressionContextID = Expression.ExpressionContextIDBase; // == 5
        protected const byte UnaryExpressionContextIDBase = 6;
        #endregion //Constants

        #region Fields
        /// <summary>
        /// The operator is held as a field, not a child node, so it is not part of the visited
        /// tree.
        /// </summary>
        private OperatorType operatorType;
        #endregion //Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of UnaryExpression class.
        /// </summary>
        public UnaryExpression(OperatorType operatorType, Expression rightExpression, TextRange textRange)
            : this(textRange)
        {
            this.OperatorType = operatorType;
            this.RightExpression = rightExpression;
        }

        /// <summary>
        /// Initializes a new instance of UnaryExpression class.
        /// </summary>
        public UnaryExpression() { }

        /// <summary>
        /// Initializes a new instance of UnaryExpression class.
        /// </summary>
        public UnaryExpression(TextRange textRange) : base(textRange) { }
        #endregion //Constructors

        /// <summary>
        /// Called when the node is visited.
        /// </summary>

        protected override void AcceptCore(AstVisitor visitor)
        {
            if (visitor.OnVisiting(this)) {
                // Visit Children
                if (this.ChildNodeCount > 0)
                    this.AcceptChildren(visitor, this.ChildNodes);
            }
            visitor.OnVisited(this);
        }

        public override int ImageIndex {
            get {
                return 20;
            }
        }

        /// <summary>
        /// Gets the node type of this node.
        /// </summary>
        public override STNodeType NodeType {
            get {
                return Ast.STNodeType.UnaryExpression;
            }
        }

        /// <summary>
        /// Gets or sets the right expression.
        /// </summary>
        /// <value>The right expression.</value>
        public Expression RightExpression {
            get {
                // Returns null when the slot is empty or holds a node that is not an Expression.
                return base.GetChildNode(RightExpressionContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, RightExpressionContextID);
            }
        }

        /// <summary>
        /// Gets or sets the operator type.
        /// </summary>
        /// <value>The operator type.</value>
        public OperatorType OperatorType { get => operatorType; set => operatorType = value; }

        public override string DisplayText {
            get {
                // The enum is formatted by its member name.
                return "Unary Expression " + this.OperatorType;
            }
        }
    }
}
