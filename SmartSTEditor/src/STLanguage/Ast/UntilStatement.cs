/*
 * Tree node for the UNTIL part of a REPEAT loop, holding its condition as the single child in slot
 * 5. ParseRepeat gives it a range from the UNTIL keyword through the optional ';' after the
 * condition.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents the UNTIL part of a REPEAT statement.
    /// </summary>
    public class UntilStatement : Statement
    {
        #region Constants
        /// <summary>
        /// The condition lives in slot 5; subclasses start at 6.
        /// </summary>
        public const byte ExpressionContextID = Statement.StatementContextIDBase; // == 5
        protected const byte UntilStatementContextIDBase = 6;
        #endregion //Constants

        #region Constructors
        /// <summary>
        /// The parser passes a range covering only the keyword position and extends EndOffset once
        /// the condition is read.
        /// </summary>
        public UntilStatement(Expression expression, TextRange textRange)
            : this(textRange)
        {
            this.Expression = expression;
        }

        public UntilStatement() { }
        public UntilStatement(TextRange textRange) : base(textRange) { }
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
                return STNodeType.UntilStatement;
            }
        }

        public Expression Expression {
            get {
                // Null when no condition could be parsed after UNTIL.
                return base.GetChildNode(ExpressionContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, ExpressionContextID);
            }
        }

        public override string DisplayText {
            get {
                return "UNTIL";
            }
        }
    }
}
