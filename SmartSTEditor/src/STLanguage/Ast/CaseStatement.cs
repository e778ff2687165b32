/*
 * Tree node for a CASE block. The selector expression, each labelled branch and the optional ELSE
 * branch are child nodes under their own context IDs, and the block offsets come from
 * CompoundStatement. The parser creates it with the selector, then adds one CaseLabelStatement per
 * label line and sets ElseStatement if an ELSE follows.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a case statement: CASE selector OF labels: ... [ELSE ...] END_CASE
    /// </summary>
    public class CaseStatement : CompoundStatement
    {
        /// <summary>
        /// Slot layout: 5 the selector, 6 the labelled branches (many nodes), 7 the ELSE branch.
        /// Subclasses start at 8.
        /// </summary>
        public const byte ExpressionContextID = CompoundStatement.CompoundStatementContextIDBase; // == 5
        public const byte CaseLabelStatementContextID = 6;
        public const byte ElseStatementContextID = 7;
        protected const byte CaseStatementContextIDBase = 8;

        /// <summary>
        /// Only the selector is given here; branches are added afterwards through
        /// CaseLabelStatements and ElseStatement.
        /// </summary>
        public CaseStatement(Expression expression, TextRange textRange) : this(textRange)
        {
            this.Expression = expression;
        }

        public CaseStatement() { }
        public CaseStatement(TextRange textRange) : base(textRange) { }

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
                return STNodeType.CaseStatement;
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

        public IAstNodeList CaseLabelStatements {
            get {
                // A new wrapper is made on every read, over the children in slot 6; the parser
                // adds each branch through it.
                return new AstNodeListWrapper(this, CaseLabelStatementContextID);
            }
        }

        public ElseStatement ElseStatement {
            get {
                // Null when the CASE has no ELSE part.
                return base.GetChildNode(ElseStatementContextID) as ElseStatement;
            }
            set {
                base.ChildNodes.Replace(value, ElseStatementContextID);
            }
        }

        public override string DisplayText {
            get {
                return "CASE...END_CASE";
            }
        }
    }
}
