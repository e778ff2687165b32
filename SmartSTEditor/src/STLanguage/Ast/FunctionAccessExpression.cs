using System.Text;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
    /// <summary>
    /// Represents data identifiers joined by '.', with their array indexes, and the arguments of a
    /// call when it is one: a.b[i].c or fb1(Execute := TRUE).
    /// </summary>
    public class FunctionAccessExpression : Expression
    {
        #region Constants
        /// <summary>
        /// Slot 5 holds the names (SimpleName) in order, 6 the index expressions and 7 the call's
        /// arguments (ArgumentExpression); each may hold many nodes. Subclasses start at 8.
        /// </summary>
        public const byte NameContextID = Expression.ExpressionContextIDBase; // == 5
        public const byte IndexContextID = 6;
        public const byte ArgumentContextID = 7;
        protected const byte FunctionAccessExpressionContextIDBase = 8;
        #endregion //Constants

        #region Fields
        private bool isCall;
        #endregion //Fields

        #region Constructors
        public FunctionAccessExpression() { }
        public FunctionAccessExpression(TextRange textRange) : base(textRange) { }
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
                return STNodeType.FunctionAccessExpression;
            }
        }

        public IAstNodeList Names {
            get {
                return new AstNodeListWrapper(this, NameContextID);
            }
        }

        public IAstNodeList Indexes {
            get {
                return new AstNodeListWrapper(this, IndexContextID);
            }
        }

        public IAstNodeList Arguments {
            get {
                return new AstNodeListWrapper(this, ArgumentContextID);
            }
        }

        /// <summary>
        /// True when the names are followed by a parenthesized argument list.
        /// </summary>
        public bool IsCall { get => isCall; set => isCall = value; }

        public override string DisplayText {
            get {
                StringBuilder sb = new StringBuilder();
                IAstNodeList names = this.Names;
                for (int i = 0; i < names.Count; i++) {
                    if (i > 0)
                        sb.Append('.');
                    sb.Append(((SimpleName)names[i]).Text);
                }
                if (this.IsCall)
                    sb.Append("(...)");
                return sb.ToString();
            }
        }
    }
}
