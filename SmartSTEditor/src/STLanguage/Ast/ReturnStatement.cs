using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
	/// <summary>
	/// Syntax tree node for a RETURN statement; any child nodes it holds are visited in order
	/// between OnVisiting and OnVisited.
	/// </summary>
	public class ReturnStatement : Statement
	{
		/// <summary>
		/// Context IDs for this node type start at 5; derived node types offset from this base.
		/// </summary>
		protected const byte ReturnStatementContextIDBase = Statement.StatementContextIDBase; // == 5

		/// <summary>
		/// Initializes a new instance of the <see cref="ReturnStatement"/> class.
		/// </summary>
		public ReturnStatement()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReturnStatement"/> class.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> for the language entity being parsed.</param>
		public ReturnStatement(TextRange textRange) : base(textRange)
		{
		}

		/// <summary>
		/// Called when the object is accepting an <see cref="AstVisitor"/>.
		/// </summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> instance.</param>
		protected override void AcceptCore(AstVisitor visitor)
		{
			// Returning false from OnVisiting skips the children but still reaches OnVisited
			// below.
			if(visitor.OnVisiting(this))
			{
				// Accept the visitor into the children (base AST node implements common logic)
				if(this.ChildNodeCount > 0) AcceptChildren(visitor, this.ChildNodes);
			}
			// Always called, even when the children were skipped, so every visit is paired with a
			// closing call.
			visitor.OnVisited(this);
		}

		/// <summary>
		/// Gets the <see cref="STNodeType"/> for the node.
		/// </summary>
		/// <value>The <see cref="STNodeType"/> for the node.</value>
		public override STNodeType NodeType
		{
			// Fixed to STNodeType.ReturnStatement (13); code that switches on NodeType relies on
			// this value.
			get { return STNodeType.ReturnStatement; }
		}
	}
}
