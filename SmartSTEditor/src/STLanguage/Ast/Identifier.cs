using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// A single name token that is no expression of its own: a declared name, a type name or the keyword opening a section.
    /// </summary>
    public class Identifier : Expression
    {
        #region Constants
        /// <summary>
        /// The text is a plain field, so the node has no child slots.
        /// </summary>
        protected const byte IdentifierContextIDBase = Expression.ExpressionContextIDBase; // == 5
        #endregion //Constants

        #region Fields
        private string text;
        #endregion //Fields

        #region Constructors
        public Identifier(string text, TextRange textRange)
            : this(textRange)
        {
            this.text = text;
        }

        public Identifier() { }
        public Identifier(TextRange textRange) : base(textRange) { }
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
                return STNodeType.Identifier;
            }
        }

        public string Text { get => text; set => text = value; }

        public override string DisplayText {
            get {
                return "Identifier " + this.text;
            }
        }
    }
}
