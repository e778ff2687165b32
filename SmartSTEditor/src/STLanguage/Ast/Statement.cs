using System;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a base node in an AST.
    /// </summary>
    /// <exclude/>
    public abstract class Statement : AstNode
    {
        #region Constants
        /// <summary>
        /// Statement defines no child slots; subclasses number theirs from the same value as
        /// AstNode.
        /// </summary>
        protected const byte StatementContextIDBase = AstNode.AstNodeContextIDBase; // == 5
        #endregion //Constants

        /// <summary>
        /// Initializes a new instance of Statement..
        /// </summary>
        public Statement() { }

        /// <summary>
        /// Initializes a new instance of Statement.
        /// </summary>
        public Statement(TextRange textRange) : base(textRange) { }

    }

    /// <summary>
    /// Represents a compound statement.
    /// </summary>
    /// <exclude/>

    public class CompoundStatement : Statement, ICollapsibleNode, IOutliningNodeParseData
    {
        #region Constants
        protected const byte CompoundStatementContextIDBase = Statement.StatementContextIDBase; // == 5;
        #endregion //Constants

        #region Fields
        /// <summary>
        /// -1 marks an offset that has not been set. IsCollapsible treats an unset start as no
        /// region.
        /// </summary>
        private int blockEndOffset = -1;
        private int blockStartOffset = -1;
        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of CompoundStatement class.
        /// </summary>
        public CompoundStatement() { }

        /// <summary>
        /// Initializes a new instance of CompoundStatement class.
        /// </summary>
        public CompoundStatement(TextRange textRange) : base(textRange) { }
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

        /// <summary>
        /// Gets the node type of this node.
        /// </summary>
        public override STNodeType NodeType {
            get {
                return STNodeType.CompoundStatement;
            }
        }

        /// <summary>
        /// Gets the ending offset of the node's contents.
        /// </summary>
        /// <value>A numeric character offset or -1 if doesn't have contents.</value>
        /// <remarks>The ending offset is meant to be exclusive.  Therefore content offset "bounds" are
        /// specified as OffsetStart to OffsetEnd - 1 inclusive.</remarks>
        int ICollapsibleNode.EndOffset {
            // The end offset is exclusive, and -1 when unset.
            get {
                return this.blockEndOffset;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this node is collapsible.
        /// </summary>
        /// <value><c>true</c> if this node is collapsible; otherwise, <c>false</c>.</value>
        bool ICollapsibleNode.IsCollapsible {
            get {
                // A block is collapsible when the start is set and the end either lies after it or
                // is still unset. Start 10 and end 40 gives true, start 10 and end 10 gives false,
                // and start 10 and end -1 gives true. A start of -1 always gives false.
                return ((this.blockStartOffset != -1) && ((this.blockStartOffset < this.blockEndOffset) || (this.blockEndOffset == -1)));
            }
        }

        /// <summary>
        /// Gets the starting offset of the node's contents.
        /// </summary>
        /// <value>A numeric character offset or -1 if doesn't have contents.</value>
        /// <remarks>The ending offset is meant to be exclusive.  Therefore content offset "bounds" are
        /// specified as OffsetStart to OffsetEnd - 1 inclusive.</remarks>
        int ICollapsibleNode.StartOffset {
            get {
                return this.blockStartOffset;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the indicator is visible in the outlining margin.
        /// </summary>
        /// <value><c>true</c> if the indicator is visible in the outlining margin; otherwise, <c>false</c>.</value>
        bool IOutliningNodeParseData.IndicatorVisible {
            // Every block shows its outlining indicator.
            get {
                return true;
            }
        }

        /// <summary>
        /// A block never switches to another language.
        /// </summary>
        bool IOutliningNodeParseData.IsLanguageTransition {
            get {
                return false;
            }
        }

        /// <summary>
        /// The setters do not validate. The end must stay greater than the start, or be -1, for the
        /// block to remain collapsible.
        /// </summary>
        public int BlockEndOffset { get => blockEndOffset; set => blockEndOffset = value; }
        public int BlockStartOffset { get => blockStartOffset; set => blockStartOffset = value; }
    }

    /// <summary>
    /// Represents an if statement node in an AST.
    /// </summary>
    public class IfStatement : CompoundStatement
    {
        /// <summary>
        /// Slot layout: 5 holds the condition, 6 the THEN statements, 7 the ELSIF branches and 8
        /// the ELSE branch. 9 is the first ID free for subclasses. Slots 6 and 7 may each hold many
        /// nodes.
        /// </summary>
        public const byte ExpressionContextID = CompoundStatement.CompoundStatementContextIDBase; // == 5
        public const byte ExeStatementContextID = 6;
        public const byte ElseIfStatementContextID = 7;
        public const byte ElseStatementContextID = 8;
        protected const byte IfStatementContextIDBase = 9;
        public IfStatement(Expression expression, ActiproSoftware.SyntaxEditor.TextRange textRange) : this(textRange)
        {
            this.Expression = expression;
        }

        public IfStatement() { }
        public IfStatement(ActiproSoftware.SyntaxEditor.TextRange textRange) : base(textRange) { }

        /// <summary>
        /// All slots are walked through the single ChildNodes list. Condition, THEN statements,
        /// ELSIF and ELSE branches are therefore visited in one pass, in the order ChildNodes holds
        /// them.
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

        public override STNodeType NodeType {
            get {
                return STNodeType.IfStatement;
            }
        }

        /// <summary>
        /// Gets the expression.
        /// </summary>
        /// <value>The expression.</value>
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
                // Each call creates a new wrapper over this node's children with context ID 6;
                // nothing is cached.
                return new ActiproSoftware.SyntaxEditor.AstNodeListWrapper(this, ExeStatementContextID);
            }
        }
        public IAstNodeList ElseIfStatements {
            get {
                return new ActiproSoftware.SyntaxEditor.AstNodeListWrapper(this, ElseIfStatementContextID);
            }
        }

        /// <summary>
        /// Returns null when no ELSE branch is attached or the slot holds another node type.
        /// </summary>
        public ElseStatement ElseStatement {
            get {
                return base.GetChildNode(ElseStatementContextID) as ElseStatement;
            }
            set {
                base.ChildNodes.Replace(value, ElseStatementContextID);
            }
        }
        public override string DisplayText {
            get {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("IF ");
                // Append(object) uses the expression's ToString, not its DisplayText. With no
                // condition the result is "IF  THEN...END_IF ".
                if (this.Expression != null)
                    sb.Append(this.Expression);
                sb.Append(" THEN...END_IF ");

                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// Represents an empty statement node in an AST.
    /// </summary>
    /// <remarks>
    /// This class indicates an empty statement block, such as the ones in "(;;;;);".
    /// </remarks>
    /// <exclude/>

    public class EmptyStatement : Statement
    {
        #region Constants
        /// <summary>
        /// No child slots are defined here; the constant only seeds subclasses.
        /// </summary>
        protected const byte EmptyStatementContextIDBase = Statement.StatementContextIDBase; // == 5;
        #endregion //Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of EmptyStatement class.
        /// </summary>
        public EmptyStatement() { }

        /// <summary>
        /// Initializes a new instance of EmptyStatement class.
        /// </summary>
        public EmptyStatement(ActiproSoftware.SyntaxEditor.TextRange textRange) : base(textRange) { }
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

        /// <summary>
        /// Gets the node type of this node.
        /// </summary>
        public override STNodeType NodeType {
            get {
                return STNodeType.EmptyStatement;
            }
        }
    }

    /// <summary>
    /// Represents an else statement node in an AST.
    /// </summary>
    public class ElseStatement : Statement
    {
        /// <summary>
        /// Context IDs are per parent, so these reuse 5 and 6 without clashing with IfStatement's
        /// slots. The condition is in 5, statements in 6, and subclasses start from 7.
        /// </summary>
        public const byte ExpressionContextID = Statement.StatementContextIDBase;   // == 5
        public const byte ExeStatementContextID = 6;
        protected const byte ElseStatementContextIDBase = 7;
        public ElseStatement(Expression expression, ActiproSoftware.SyntaxEditor.TextRange textRange) : this(textRange)
        {
            this.Expression = expression;
        }

        public ElseStatement() { }
        public ElseStatement(ActiproSoftware.SyntaxEditor.TextRange textRange) : base(textRange) { }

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
                return STNodeType.ElseStatement;
            }
        }

        /// <summary>
        /// Gets the expression.
        /// </summary>
        /// <value>The expression.</value>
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
                return new ActiproSoftware.SyntaxEditor.AstNodeListWrapper(this, ExeStatementContextID);
            }
        }
    }


    /// <summary>
    /// Represents an elseif statement node in an AST.
    /// </summary>
    public class ElseIfStatement : Statement
    {
        /// <summary>
        /// Same slot layout as ElseStatement: the condition is in 5, statements in 6, and
        /// subclasses start from 7.
        /// </summary>
        public const byte ExpressionContextID = Statement.StatementContextIDBase;   // == 5
        public const byte ExeStatementContextID = 6;
        protected const byte ElseIfStatementContextIDBase = 7;
        public ElseIfStatement(Expression expression,  TextRange textRange) : this(textRange)
        {
            this.Expression = expression;
        }

        public ElseIfStatement() { }
        public ElseIfStatement(TextRange textRange) : base(textRange) { }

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
                return STNodeType.ElseIfStatement;
            }
        }

        /// <summary>
        /// Gets the expression.
        /// </summary>
        /// <value>The expression.</value>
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
                return new ActiproSoftware.SyntaxEditor.AstNodeListWrapper(this, ExeStatementContextID);
            }
        }
    }
}
