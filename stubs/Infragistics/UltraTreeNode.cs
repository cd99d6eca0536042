// Stand-in for the commercial Infragistics UltraWinTree control: only the members the folder tree
// calls. Nodes know their parent and tree; selection and collapse go through the tree's events.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTreeNode
    {
        private readonly TreeNodesCollection _nodes;
        private readonly Override _override = new Override();
        private bool _expanded;

        public UltraTreeNode(string key)
        {
            Key = key;
            Visible = true;
            Enabled = true;
            _nodes = new TreeNodesCollection(this, null);
        }

        public string Key { get; private set; }

        public virtual string Text { get; set; }

        public TreeNodesCollection Nodes
        {
            get { return _nodes; }
        }

        public UltraTreeNode Parent { get; internal set; }

        /// <summary>
        /// The tree the node is in; null while it is in none.
        /// </summary>
        public UltraTree Control { get; internal set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public Override Override
        {
            get { return _override; }
        }

        /// <summary>
        /// Collapsing a node in a tree raises the tree's BeforeCollapse; a cancel keeps it expanded.
        /// </summary>
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded && !value && Control != null && !Control.MayCollapse(this))
                    return;
                _expanded = value;
            }
        }

        /// <summary>
        /// Selecting a node in a tree raises the tree's BeforeSelect; unless cancelled the node becomes
        /// the tree's selection.
        /// </summary>
        public bool Selected
        {
            get { return Control != null && Control.SelectedNodes.Contains(this); }
            set
            {
                if (Control == null)
                    return;
                if (value)
                    Control.SelectNode(this);
                else
                    Control.SelectedNodes.Remove(this);
            }
        }
    }

    /// <summary>
    /// The child nodes of a node, or the root nodes of a tree.
    /// </summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly List<UltraTreeNode> _nodes = new List<UltraTreeNode>();
        private readonly UltraTreeNode _parentNode;
        private readonly UltraTree _tree;

        internal TreeNodesCollection(UltraTreeNode parentNode, UltraTree tree)
        {
            _parentNode = parentNode;
            _tree = tree;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public UltraTreeNode this[int index]
        {
            get { return _nodes[index]; }
        }

        public void Add(UltraTreeNode node)
        {
            _nodes.Add(node);
            node.Parent = _parentNode;
            SetControl(node, _tree ?? _parentNode.Control);
        }

        public void Remove(UltraTreeNode node)
        {
            if (!_nodes.Remove(node))
                return;
            node.Parent = null;
            SetControl(node, null);
        }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // A node taken out of its tree leaves the tree's selection, and so does all below it.
        private static void SetControl(UltraTreeNode node, UltraTree tree)
        {
            if (tree == null && node.Control != null)
                node.Control.SelectedNodes.Remove(node);
            node.Control = tree;
            foreach (var child in node.Nodes)
                SetControl(child, tree);
        }
    }

    public class SelectedNodesCollection
    {
        private readonly List<UltraTreeNode> _nodes = new List<UltraTreeNode>();

        public int Count
        {
            get { return _nodes.Count; }
        }

        public UltraTreeNode this[int index]
        {
            get { return _nodes[index]; }
        }

        internal bool Contains(UltraTreeNode node)
        {
            return _nodes.Contains(node);
        }

        internal void Set(UltraTreeNode node)
        {
            _nodes.Clear();
            _nodes.Add(node);
        }

        internal void Remove(UltraTreeNode node)
        {
            _nodes.Remove(node);
        }
    }
}
