using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents an AST node.
    /// </summary>
    /// <exclude/>
    public abstract class AstNode : AstNodeBase
    {
        #region Constants

        /// <summary>
        /// Derived node types number their child slots upward from this value, and each subclass's
        /// own base constant is the next free ID.
        /// </summary>
        protected const byte AstNodeContextIDBase = 5;
        #endregion //Constants

        #region Fields

        private byte contextID;
        #endregion //Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of AstNode.
        /// </summary>
        public AstNode() { }

        /// <summary>
        /// Initializes a new instance of AstNode.
        /// </summary>
        public AstNode(TextRange textRange) : base(textRange) { }
        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Called when the node is visited.
        /// </summary>
        /// <param name="visitor">The visitor accepting this node.</param>
        protected abstract void AcceptCore(AstVisitor visitor);

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor to accept.</param>
        public void Accept(AstVisitor visitor)
        {
            // A false return from OnPreVisiting skips AcceptCore and so the whole subtree, but
            // OnPostVisited still runs, keeping pre and post calls paired.
            if (visitor.OnPreVisiting(this))
                AcceptCore(visitor);
            visitor.OnPostVisited(this);
        }

        /// <summary>
        /// Accepts the specified visitor for a child node.
        /// </summary>
        /// <param name="visitor">The visitor to accept.</param>
        /// <param name="childNode">The child node to accept.</param>
        public void AcceptChild(AstVisitor visitor, AstNode childNode)
        {
            // A null child is skipped, so callers need not check optional slots.
            if (childNode != null)
                childNode.Accept(visitor);
        }

        /// <summary>
        /// Accepts the specified visitor for an <see cref="IAstNodeList"/>.
        /// </summary>
        /// <param name="visitor">The visitor to accept.</param>
        /// <param name="nodeList">The <see cref="IAstNodeList"/> of children for which to accept the visitor.</param>
        public void AcceptChildren(AstVisitor visitor, IAstNodeList nodeList)
        {
            if (nodeList != null) {
                int count = nodeList.Count;
                // Entries that are not AstNode cannot accept a visitor and are skipped.
                for (int index = 0; index < count; index++) {
                    if (nodeList[index] is AstNode)
                        ((AstNode)nodeList[index]).Accept(visitor);
                }
            }
        }
        #endregion //Methods

        #region Properties

        /// <summary>
        /// Gets or sets the context identifier.
        /// </summary>
        /// <value>The context identifier.</value>
        public override int ContextID {
            get {
                return contextID;
            }
            set {
                // The value is stored as a byte, so the int is truncated to its low 8 bits and 261
                // reads back as 5. Keep IDs within 0 to 255.
                contextID = (byte)value;
            }
        }

        /// <summary>
        /// Gets the node type of this node.
        /// </summary>
        public abstract STNodeType NodeType { get; }

        /// <summary>
        /// This is the default icon; UnaryExpression overrides it.
        /// </summary>
        public override int ImageIndex {
            get {
                return 51;
            }
        }
        #endregion //Properties
    }
}
