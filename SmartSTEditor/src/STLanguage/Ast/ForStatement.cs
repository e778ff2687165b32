/*
 * Tree node for a FOR loop. The control variable, start, end and optional step are single children
 * in slots 5 to 8, and the loop body is a list of children in slot 9. No constructor takes the
 * parts: the parser sets them one by one as it reads FOR, :=, TO, BY and DO, so any part it could
 * not read stays unset.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a for statement: FOR i := from TO to [BY step] DO ... END_FOR
    /// </summary>
    public class ForStatement : CompoundStatement
    {
        /// <summary>
        /// Slot layout: 5 the control variable, 6 the start value, 7 the end value, 8 the step and
        /// 9 the statements (many nodes). Subclasses start at 10.
        /// </summary>
        public const byte VariableContextID = CompoundStatement.CompoundStatementContextIDBase; // == 5
        public const byte FromExpressionContextID = 6;
        public const byte ToExpressionContextID = 7;
        public const byte ByExpressionContextID = 8;
        public const byte ExeStatementContextID = 9;
        protected const byte ForStatementContextIDBase = 10;

        public ForStatement() { }
        public ForStatement(TextRange textRange) : base(textRange) { }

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
                return STNodeType.ForStatement;
            }
        }

        /// <summary>
        /// Typed Expression, although the parser only ever stores a SimpleName here. Null when no
        /// identifier followed FOR.
        /// </summary>
        public Expression Variable {
            get {
                return base.GetChildNode(VariableContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, VariableContextID);
            }
        }

        /// <summary>
        /// Null when no start expression could be parsed after ':='.
        /// </summary>
        public Expression FromExpression {
            get {
                return base.GetChildNode(FromExpressionContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, FromExpressionContextID);
            }
        }

        public Expression ToExpression {
            get {
                return base.GetChildNode(ToExpressionContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, ToExpressionContextID);
            }
        }

        /// <summary>
        /// Null when the statement has no BY part.
        /// </summary>
        public Expression ByExpression {
            get {
                return base.GetChildNode(ByExpressionContextID) as Expression;
            }
            set {
                base.ChildNodes.Replace(value, ByExpressionContextID);
            }
        }

        public IAstNodeList ExeStatements {
            get {
                // A new wrapper is made on each read, over the children in slot 9.
                return new AstNodeListWrapper(this, ExeStatementContextID);
            }
        }

        public override string DisplayText {
            get {
                return "FOR...END_FOR";
            }
        }
    }
}
