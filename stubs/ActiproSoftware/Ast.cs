// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// AST base classes. A node keeps its children in one list; each child carries a ContextID naming its
// slot in the parent. GetChildNode, AstNodeList.Replace and AstNodeListWrapper work on those slots.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public interface IAstNode
    {
        int StartOffset { get; }
    }

    public interface IAstNodeList
    {
        int Count { get; }
        IAstNode this[int index] { get; }
        void Add(IAstNode node);
    }

    public abstract class AstNodeBase : IAstNode
    {
        private readonly AstNodeList childNodes;

        protected AstNodeBase()
        {
            childNodes = new AstNodeList(this);
        }

        protected AstNodeBase(TextRange textRange) : this()
        {
            StartOffset = textRange.FirstOffset;
            EndOffset = textRange.LastOffset;
        }

        /// <summary>Offset of the node's first character.</summary>
        public int StartOffset { get; private set; }
        /// <summary>Offset just after the node's last character.</summary>
        public int EndOffset { get; set; }

        /// <summary>Slot of the node in its parent.</summary>
        public virtual int ContextID { get; set; }
        public abstract int ImageIndex { get; }

        /// <summary>Text describing the node; by default the name of its class.</summary>
        public virtual string DisplayText
        {
            get { return GetType().Name; }
        }

        public IAstNode ParentNode { get; internal set; }
        public AstNodeList ChildNodes { get { return childNodes; } }
        public int ChildNodeCount { get { return childNodes.Count; } }

        /// <summary>The first child in slot contextID, or null.</summary>
        public IAstNode GetChildNode(int contextID)
        {
            return childNodes.Find(contextID);
        }
    }

    /// <summary>The children of a node, in order.</summary>
    public class AstNodeList : IAstNodeList
    {
        private readonly AstNodeBase owner;
        private readonly List<IAstNode> nodes = new List<IAstNode>();

        internal AstNodeList(AstNodeBase owner)
        {
            this.owner = owner;
        }

        public int Count { get { return nodes.Count; } }

        public IAstNode this[int index] { get { return nodes[index]; } }

        /// <summary>Appends node, keeping its ContextID.</summary>
        public void Add(IAstNode node)
        {
            Insert(nodes.Count, node);
        }

        /// <summary>Puts node (null: none) in slot contextID in place of the children there.</summary>
        public void Replace(IAstNode node, int contextID)
        {
            int position = nodes.Count;
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                AstNodeBase child = nodes[i] as AstNodeBase;
                if (child != null && child.ContextID == contextID)
                {
                    child.ParentNode = null;
                    nodes.RemoveAt(i);
                    position = i;
                }
            }
            AstNodeBase nodeBase = node as AstNodeBase;
            if (nodeBase != null)
                nodeBase.ContextID = contextID;
            if (node != null)
                Insert(position, node);
        }

        internal IAstNode Find(int contextID)
        {
            return nodes.Find(n => n is AstNodeBase && ((AstNodeBase)n).ContextID == contextID);
        }

        private void Insert(int position, IAstNode node)
        {
            AstNodeBase nodeBase = node as AstNodeBase;
            if (nodeBase != null)
                nodeBase.ParentNode = owner;
            nodes.Insert(position, node);
        }
    }

    /// <summary>A live view of the children of a node that sit in one slot; Add puts a node in that slot.</summary>
    public class AstNodeListWrapper : IAstNodeList
    {
        private readonly AstNodeBase node;
        private readonly int contextID;

        public AstNodeListWrapper(IAstNode node, int contextID)
        {
            this.node = (AstNodeBase)node;
            this.contextID = contextID;
        }

        private List<IAstNode> Items
        {
            get
            {
                List<IAstNode> items = new List<IAstNode>();
                AstNodeList children = node.ChildNodes;
                for (int i = 0; i < children.Count; i++)
                {
                    AstNodeBase child = children[i] as AstNodeBase;
                    if (child != null && child.ContextID == contextID)
                        items.Add(child);
                }
                return items;
            }
        }

        public int Count { get { return Items.Count; } }

        public IAstNode this[int index] { get { return Items[index]; } }

        public void Add(IAstNode item)
        {
            AstNodeBase nodeBase = item as AstNodeBase;
            if (nodeBase != null)
                nodeBase.ContextID = contextID;
            node.ChildNodes.Add(item);
        }
    }
}
