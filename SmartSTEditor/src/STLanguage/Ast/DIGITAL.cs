using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// A literal value kept as its text: a number, a typed or based constant, or a string.
    /// </summary>
    public class DIGITAL : Expression
    {
        #region Constants
        /// <summary>
        /// The text is a plain field, so the node has no child slots.
        /// </summary>
        protected const byte DIGITALContextIDBase = Expression.ExpressionContextIDBase; // == 5
        #endregion //Constants

        #region Fields
        private string text;
        #endregion //Fields

        #region Constructors
        public DIGITAL(string text, TextRange textRange)
            : this(textRange)
        {
            this.text = text;
        }

        public DIGITAL() { }
        public DIGITAL(TextRange textRange) : base(textRange) { }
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
                return STNodeType.DIGITAL;
            }
        }

        public string Text { get => text; set => text = value; }

        public override string DisplayText {
            get {
                return "DIGITAL " + this.text;
            }
        }
    }
}
