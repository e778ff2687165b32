using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents one argument of a call: a value, "name := value" for an input, or "name => variable"
    /// for an output.
    /// </summary>
    public class ArgumentExpression : Expression
    {
        #region Constants
        /// <summary>
        /// The parameter name (a SimpleName, absent for a positional argument) lives in slot 5 and
        /// the value in slot 6; subclasses start at 7.
        /// </summary>
        public const byte NameContextID = Expression.ExpressionContextIDBase; // == 5
        public const byte ExpressionContextID = 6;
        protected const byte ArgumentExpressionContextIDBase = 7;
        #endregion //Constants

        #region Fields
        /// <summary>
        /// Assignment for ":=", Out for "=>", None for a positional argument.
        /// </summary>
        private OperatorType operatorType;
        #endregion //Fields

        #region Constructors
        public ArgumentExpression(SimpleName name, OperatorType operatorType, Expression expression, TextRange textRange)
            : this(textRange)
        {
            this.Name = name;
            this.OperatorType = operatorType;
            this.Expression = expression;
        }

        public ArgumentExpression() { }
        public ArgumentExpression(TextRange textRange) : base(textRange) { }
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
                return STNodeType.ArgumentExpression;
            }
        }

        public SimpleName Name {
            get {
                return base.GetChildNode(NameContextID) as SimpleName;
            }
            set {
                base.ChildNodes.Replace(value, NameContextID);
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

        public OperatorType OperatorType { get => operatorType; set => operatorType = value; }

        public override string DisplayText {
            get {
                return (this.Name != null) ? "Argument " + this.Name.Text : "Argument";
            }
        }
    }
}
