/*
 * Base class for passes over the ST syntax tree; a pass derives from it and overrides the pair for
 * each node type it handles. Every node class's AcceptCore passes itself to the overload of its
 * own type. It asks OnVisiting whether to enter its children, visits them in ChildNodes order, and
 * then always calls OnVisited, so the OnVisited calls come in post-order. Without its own pair
 * here, a new node subclass's calls would bind to the overload of a base class declared here, such
 * as CompoundStatement.
 */
namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Walks an AST. Each node type has an OnVisiting/OnVisited pair; OnVisiting returns whether the
    /// node's children are visited. By default every node is entered and nothing else happens.
    /// </summary>
    public abstract class AstVisitor
    {
        /// <summary>
        /// Called before any node; false skips the node and its subtree (OnPostVisited still runs).
        /// </summary>
        public virtual bool OnPreVisiting(AstNode node) { return true; }

        /// <summary>
        /// Called after any node.
        /// </summary>
        public virtual void OnPostVisited(AstNode node) { }

        /// <summary>
        /// CompilationUnit is the root the parser builds. Returning false from any OnVisiting skips
        /// only that node's children; the node classes' AcceptCore still calls its OnVisited.
        /// </summary>
        public virtual bool OnVisiting(CompilationUnit node) { return true; }
        public virtual void OnVisited(CompilationUnit node) { }
        public virtual bool OnVisiting(BinaryExpression node) { return true; }
        public virtual void OnVisited(BinaryExpression node) { }
        public virtual bool OnVisiting(UnaryExpression node) { return true; }
        public virtual void OnVisited(UnaryExpression node) { }
        public virtual bool OnVisiting(SIGN node) { return true; }
        public virtual void OnVisited(SIGN node) { }
        /// <summary>
        /// FunctionAccessExpression covers names joined by '.', array indexes, bit access and
        /// calls, as ParseAccess builds it.
        /// </summary>
        public virtual bool OnVisiting(FunctionAccessExpression node) { return true; }
        public virtual void OnVisited(FunctionAccessExpression node) { }
        public virtual bool OnVisiting(Identifier node) { return true; }
        public virtual void OnVisited(Identifier node) { }
        /// <summary>
        /// NumberArea is a case-label range such as 1..5, with an optional sign for each bound.
        /// </summary>
        public virtual bool OnVisiting(NumberArea node) { return true; }
        public virtual void OnVisited(NumberArea node) { }
        public virtual bool OnVisiting(BoolValue node) { return true; }
        public virtual void OnVisited(BoolValue node) { }
        /// <summary>
        /// DIGITAL holds a number, typed constant or string literal as its source text.
        /// </summary>
        public virtual bool OnVisiting(DIGITAL node) { return true; }
        public virtual void OnVisited(DIGITAL node) { }
        public virtual bool OnVisiting(ParenthesizedExpression node) { return true; }
        public virtual void OnVisited(ParenthesizedExpression node) { }
        public virtual bool OnVisiting(ArgumentExpression node) { return true; }
        public virtual void OnVisited(ArgumentExpression node) { }
        public virtual bool OnVisiting(SimpleName node) { return true; }
        public virtual void OnVisited(SimpleName node) { }
        /// <summary>
        /// EmptyStatement nodes come from a lone ';' as well as from EXIT, and both reach this one
        /// overload.
        /// </summary>
        public virtual bool OnVisiting(EmptyStatement node) { return true; }
        public virtual void OnVisited(EmptyStatement node) { }
        public virtual bool OnVisiting(ReturnStatement node) { return true; }
        public virtual void OnVisited(ReturnStatement node) { }
        public virtual bool OnVisiting(CommentStatement node) { return true; }
        public virtual void OnVisited(CommentStatement node) { }
        public virtual bool OnVisiting(CompoundStatement node) { return true; }
        public virtual void OnVisited(CompoundStatement node) { }
        public virtual bool OnVisiting(AssignmentStatement node) { return true; }
        public virtual void OnVisited(AssignmentStatement node) { }
        public virtual bool OnVisiting(ForStatement node) { return true; }
        public virtual void OnVisited(ForStatement node) { }
        public virtual bool OnVisiting(WhileStatement node) { return true; }
        public virtual void OnVisited(WhileStatement node) { }
        public virtual bool OnVisiting(IfStatement node) { return true; }
        public virtual void OnVisited(IfStatement node) { }
        /// <summary>
        /// ElseIfStatement, ElseStatement and CaseLabelStatement are built as parts of an IF or
        /// CASE node, not as entries of an ordinary statement list.
        /// </summary>
        public virtual bool OnVisiting(ElseIfStatement node) { return true; }
        public virtual void OnVisited(ElseIfStatement node) { }
        public virtual bool OnVisiting(ElseStatement node) { return true; }
        public virtual void OnVisited(ElseStatement node) { }
        public virtual bool OnVisiting(RepeatStatement node) { return true; }
        public virtual void OnVisited(RepeatStatement node) { }
        /// <summary>
        /// UntilStatement is the UNTIL part held by a RepeatStatement.
        /// </summary>
        public virtual bool OnVisiting(UntilStatement node) { return true; }
        public virtual void OnVisited(UntilStatement node) { }
        public virtual bool OnVisiting(CaseStatement node) { return true; }
        public virtual void OnVisited(CaseStatement node) { }
        public virtual bool OnVisiting(CaseLabelStatement node) { return true; }
        public virtual void OnVisited(CaseLabelStatement node) { }
    }
}
