/*
 * Represents a syntax-tree node with two expressions, each paired with a sign expression.
 * Expression1 and Expression2 are stored in ChildNodes under their context IDs, so visitors that
 * walk children reach them. SIGN1 and SIGN2 are held in plain fields outside ChildNodes.
 */
using System;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
	public class NumberArea : Expression
	{
		/// <summary>
		/// NumberAreaContextIDBase (7) comes right after the two IDs used here.
		/// </summary>
		public const byte Expression1ContextID = Expression.ExpressionContextIDBase; // == 5
		public const byte Expression2ContextID = 6;
		protected const byte NumberAreaContextIDBase = 7;
        private Expression sign1;

        private Expression sign2;

		/// <summary>
		/// Chains to the TextRange constructor, so the base is set up before the children are
		/// stored.
		/// </summary>
		public NumberArea(Expression sign1, Expression expression1, Expression sign2, Expression expression2,TextRange textRange) : this(textRange)
		{
            SIGN1 = sign1;
            SIGN2 = sign2;
			Expression1 = expression1;
			Expression2 = expression2;
		}

        public NumberArea()
        {
        }
        public NumberArea(TextRange textRange)
			: base(textRange)
		{
		}
		
		protected override void AcceptCore(AstVisitor visitor)
		{
			// OnVisited runs even when OnVisiting returns false. Children are walked only when
			// OnVisiting allows it and at least one child exists.
			if (visitor.OnVisiting(this))
				if (ChildNodeCount > 0)
					this.AcceptChildren(visitor, ChildNodes);
			visitor.OnVisited(this);
		}
		
		public override STNodeType NodeType
		{
			get { return STNodeType.NumberArea; }
		}

		public Expression Expression1
		{
			// The as cast yields null if the child in this slot is not an Expression.
			get { return this.GetChildNode(Expression1ContextID) as Expression; }
			set { ChildNodes.Replace(value, Expression1ContextID); }
		}

		public Expression Expression2
		{
			get { return this.GetChildNode(Expression2ContextID) as Expression; }
			set { ChildNodes.Replace(value, Expression2ContextID); }
		}

        public Expression SIGN1
        {
            get
            {
                return sign1;
            }
            set
            {
                sign1 = value;
            }
        }

        public Expression SIGN2
        {
            get
            {
                return sign2;
            }
            set
            {
                sign2 = value;
            }
        }

		public override string DisplayText
		{
			get
			{
				return "NumberArea ";
			}
		}
	}
}
