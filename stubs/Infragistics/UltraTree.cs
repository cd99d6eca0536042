// Stand-in for the commercial Infragistics UltraWinTree control: only the members the folder tree
// calls. The tree keeps its nodes and selection, raises BeforeSelect and BeforeCollapse and honours
// a cancel; it draws nothing.
using System;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    public enum ShowExpansionIndicator
    {
        Default,
        Always,
        Never,
        CheckOnExpand,
        CheckOnDisplay
    }

    /// <summary>
    /// Display settings of one node.
    /// </summary>
    public class Override
    {
        private readonly Appearance _nodeAppearance = new Appearance();

        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }

        public DefaultableBoolean Multiline { get; set; }

        public DefaultableBoolean HotTracking { get; set; }

        public Appearance NodeAppearance
        {
            get { return _nodeAppearance; }
        }
    }

    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection newSelections)
        {
            NewSelections = newSelections;
        }

        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode treeNode)
        {
            TreeNode = treeNode;
        }

        public UltraTreeNode TreeNode { get; private set; }
    }

    /// <summary>
    /// The tree control: its root nodes, its selection and the events raised before a node is
    /// selected or collapsed.
    /// </summary>
    public class UltraTree : System.Windows.Forms.Control
    {
        private readonly TreeNodesCollection _nodes;
        private readonly SelectedNodesCollection _selectedNodes = new SelectedNodesCollection();

        public UltraTree()
        {
            _nodes = new TreeNodesCollection(null, this);
        }

        public event EventHandler<BeforeSelectEventArgs> BeforeSelect;

        public event EventHandler<CancelableNodeEventArgs> BeforeCollapse;

        public TreeNodesCollection Nodes
        {
            get { return _nodes; }
        }

        public SelectedNodesCollection SelectedNodes
        {
            get { return _selectedNodes; }
        }

        /// <summary>
        /// Makes the node the one selection, unless a BeforeSelect handler cancels.
        /// </summary>
        internal void SelectNode(UltraTreeNode node)
        {
            var newSelections = new SelectedNodesCollection();
            newSelections.Set(node);
            var e = new BeforeSelectEventArgs(newSelections);
            if (BeforeSelect != null)
                BeforeSelect(this, e);
            if (!e.Cancel)
                _selectedNodes.Set(node);
        }

        /// <summary>
        /// Returns false when a BeforeCollapse handler cancels the collapse.
        /// </summary>
        internal bool MayCollapse(UltraTreeNode node)
        {
            var e = new CancelableNodeEventArgs(node);
            if (BeforeCollapse != null)
                BeforeCollapse(this, e);
            return !e.Cancel;
        }
    }
}
