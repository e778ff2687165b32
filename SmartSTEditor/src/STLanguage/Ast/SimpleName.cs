using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// A name used in an expression: a variable, a constant or a parameter name.
    /// </summary>
    public class SimpleName : Expression
    {
        #region Constants
        /// <summary>
        /// The text is a plain field, so the node has no child slots.
        /// </summary>
        protected const byte SimpleNameContextIDBase = Expression.ExpressionContextIDBase; // == 5
        #endregion //Constants

        #region Fields
        private string text;
        #endregion //Fields

        #region Constructors
        public SimpleName(string text, TextRange textRange)
            : this(textRange)
        {
            this.text = text;
        }

        public SimpleName() { }
        public SimpleName(TextRange textRange) : base(textRange) { }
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
                return STNodeType.SimpleName;
            }
        }

        public string Text { get => text; set => text = value; }

        public override string DisplayText {
            get {
                return "SimpleName " + this.text;
            }
        }
    }
}
