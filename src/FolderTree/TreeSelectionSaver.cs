/*
 * Remembers which folder node was selected and reselects it later by key. StoreSelection records
 * the selected node's key and the key of its ancestor directly under the top node.
 * RestoreSelection does nothing unless a selection was stored; otherwise it searches the visible
 * nodes under the top node for the stored key and selects the match. If no visible node matches,
 * it falls back to the performer's legacy restore. ClearSelection drops the stored state, so the
 * next restore does nothing.
 */
using System;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    public class TreeSelectionSaver
    {
        /// <summary>
        /// Null means there is nothing to restore; only StoreSelection sets it and ClearSelection
        /// resets it.
        /// </summary>
        private TreeSelection StoredSelection { get; set; }
        private SELiveFoldersTopNode _SELiveTopNode;
        private IFolderTreeNodeOperationPerformer _folderTreeNodeOperationPerformer;

        public TreeSelectionSaver(SELiveFoldersTopNode SELiveTopNode, IFolderTreeNodeOperationPerformer folderTreeNodeOperationPerformer)
        {
            Trace.LogEnter("TreeSelectionSaver", "TreeSelectionSaver");

            if (SELiveTopNode == null)
                throw new ArgumentNullException("SELiveTopNode");

            if (folderTreeNodeOperationPerformer == null)
                throw new ArgumentNullException("folderTreeNodeOperationPerformer");

            _folderTreeNodeOperationPerformer = folderTreeNodeOperationPerformer;
            _SELiveTopNode = SELiveTopNode;
        }

        internal void ClearSelection()
        {
            Trace.LogEnter("TreeSelectionSaver", "ClearSelection");

            StoredSelection = null;
        }

        /// <summary>
        /// Climbs parent links until it reaches the node whose parent is the top node, then returns
        /// that node's key; for top &gt; A &gt; B &gt; C, calling it on C returns A's key.
        /// </summary>
        private string GetTopLevelNodeKey(UltraTreeNode node)
        {
            Trace.LogEnter("TreeSelectionSaver", "GetTopLevelNodeKey");

            //use key vs. index since the tree recreates the entire index

            if (node.Parent != _SELiveTopNode)
                return GetTopLevelNodeKey(node.Parent);
            else
                return node.Key;
        }

        internal void StoreSelection()
        {
            Trace.LogEnter("TreeSelectionSaver", "StoreSelection");

            // get the current state of the Folder Tree
            TreeNodeBase selectedNode = null;
            try
            {
                // If the control is not an ExecUltraTree, the cast yields null and the dereference
                // throws; the empty catch then leaves selectedNode null, which clears the stored
                // selection below.
                selectedNode = (_SELiveTopNode.Control as ExecUltraTree).SelectedNode;
            }
            catch { }

            IOnlineOfflineTreenode treeNode = selectedNode as IOnlineOfflineTreenode;
            // Neither the top node itself nor a node that is not an online/offline node is stored,
            // so a later restore does nothing.
            if (treeNode != null && treeNode != _SELiveTopNode)
            {
                // initialize the currentTreeViewState
                StoredSelection = new TreeSelection();
                StoredSelection.SelectedNodeKey = selectedNode.Key;
                StoredSelection.TopLevelParentNodeKey = GetTopLevelNodeKey(selectedNode);
            }
            else
                ClearSelection();
        }

        private UltraTreeNode GetNodeToReselect(UltraTreeNode parentNode)
        {
            Trace.LogEnter("TreeSelectionSaver", "GetNodeToReselect");

            if (parentNode == null || parentNode.Nodes.Count == 0)
                return null;

            // Only visible children are checked and descended into, so a match that sits under a
            // hidden node is never found.
            var visibleNodes = parentNode.Nodes.VisibleNodes();

            foreach (var node in visibleNodes)
            {
                if (IsNodeValidForSelectionRestore(node))
                {
                    return node;
                }
            }

            // Every visible child at this level is checked before any subtree is searched, so a
            // direct child wins over a deeper node; subtrees are then searched in order, and the
            // first one with a match wins.
            foreach (var node in visibleNodes)
            {
                var nodeToReselect = GetNodeToReselect(node);

                if (nodeToReselect != null)
                {
                    return nodeToReselect;
                }
            }

            return null;
        }

        internal void RestoreSelection()
        {
            Trace.LogEnter("TreeSelectionSaver", "RestoreSelection");

            // check the currentTreeViewState
            if (StoredSelection == null)
                return;

            //So, we traverse the tree looking for the best match, not just a match:

            UltraTreeNode selectMe = GetNodeToReselect(_SELiveTopNode);

            if (selectMe != null)
            {
                // A found node ends the restore here; the legacy fallback runs only when no
                // visible node with the stored key exists.
                MakeNodeSelectedSafe(selectMe);
                return;
            }

            LegacyRestorePreviouslySelectedNodeSafe();
        }

        protected virtual void LegacyRestorePreviouslySelectedNodeSafe()
        {
            Trace.LogEnter("TreeSelectionSaver", "LegacyRestorePreviouslySelectedNodeSafe");

            try
            {
                // Failures of the fallback are logged, not thrown, so restoring a selection never
                // aborts the caller.
                _folderTreeNodeOperationPerformer.LegacyRestorePreviouslySelectedNode();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        private void MakeNodeSelectedSafe(UltraTreeNode node)
        {
            Trace.LogEnter("TreeSelectionSaver", "MakeNodeSelectedSafe");

            if (node != null)
            {
                try
                {
                    // Any exception raised while selecting is swallowed without logging.
                    node.Selected = true;
                }
                catch (Exception)
                {}
            }
        }

        private bool IsNodeValidForSelectionRestore(UltraTreeNode node)
        {
            Trace.LogEnter("TreeSelectionSaver", "IsNodeValidForSelectionRestore");

            if (node == null)
                return false;

            if (!node.Visible)
                return false;

            // Matching is by key only, using ordinal string equality; the first visible node found
            // with an equal key is the one chosen.
            if (node.Key != StoredSelection.SelectedNodeKey)
                return false;

            return true;
        }
    }

    public class TreeSelection
    {
        public string TopLevelParentNodeKey { get; set; }
        public string SelectedNodeKey { get; set; }
    }
}
