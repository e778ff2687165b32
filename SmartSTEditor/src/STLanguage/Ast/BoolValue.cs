/*
 * Leaf node for a TRUE or FALSE literal. The value lives in a field rather than in a child node,
 * and the class itself adds no child nodes.
 */
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents a TRUE/FALSE literal.
    /// </summary>
    public class BoolValue : Expression
    {
        #region Constants
        /// <summary>
        /// Same number as Expression's base, because BoolValue claims no child slots of its own.
        /// </summary>
        protected const byte BoolValueContextIDBase = Expression.ExpressionContextIDBase; // == 5
        #endregion //Constants

        #region Fields
        private bool value;
        #endregion //Fields

        #region Constructors
        public BoolValue(bool value, TextRange textRange)
            : this(textRange)
        {
            this.value = value;
        }

        public BoolValue() { }
        public BoolValue(TextRange textRange) : base(textRange) { }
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
                return STNodeType.BoolValue;
            }
        }

        public bool Value { get => value; set => this.value = value; }

        public override string DisplayText {
            get {
                // Always shown in ST upper-case spelling, whatever the case in the source, since
                // it comes from the bool field.
                return this.value ? "TRUE" : "FALSE";
            }
        }
    }
}
