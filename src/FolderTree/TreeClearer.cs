using System;
using System.Collections.Generic;
using System.Diagnostics;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// Empties a node tree and detaches each folder node from dictation management before removing
    /// it.
    /// </summary>
    public class TreeClearer
    {
        private IFolderTreeNodeOperationPerformer _treeNodeOperationPerformer;

        public TreeClearer(IFolderTreeNodeOperationPerformer treeNodeOperationPerformer)
        {
            Trace.LogEnter("TreeClearer", "TreeClearer");

            if (treeNodeOperationPerformer == null)
                throw new ArgumentNullException("treeNodeOperationPerformer");

            _treeNodeOperationPerformer = treeNodeOperationPerformer;
        }

        public void ClearFullNodeTree(TreeNodesCollection treeNodesCollection)
        {
            Trace.LogEnter("TreeClearer", "ClearFullNodeTree");

            Stopwatch stopwatch = Stopwatch.StartNew();
            ClearNodeCollection(treeNodesCollection);
            stopwatch.Stop();
            Trace.Log(string.Format("ClearFullNodeTree took {0} ms", stopwatch.ElapsedMilliseconds));
        }

        /// <summary>
        /// Base method to clear all the tree and interact with the clean-up mechanism to free components.
        /// Gives the top-level control an additional chance to specialize.
        /// </summary>
        protected virtual void ClearNodeCollection(TreeNodesCollection treeNodesCollection)
        {
            Trace.LogEnter("TreeClearer", "ClearNodeCollection");

            // A null or empty collection is a no-op, which also ends the recursion at leaf nodes.
            if (treeNodesCollection == null || treeNodesCollection.Count == 0)
            {
                return;
            }

            //Removing items whilst enumerating causes significant slow down.

            UltraTreeNode ultraTreeNode = null;
            TreeNodeBase treeNodeBase = null;
            IOnlineOfflineTreenode onlineOfflineTreeNode = null;

            // Always takes the first node still in place, instead of a foreach that would break once
            // items are removed. A node that is not removed is stepped over, so the loop ends.
            int index = 0;
            while (treeNodesCollection.Count > index)
            {
                int count = treeNodesCollection.Count;
                ultraTreeNode = null;
                treeNodeBase = null;
                onlineOfflineTreeNode = null;

                try
                {
                    // If reading the node fails, all three references stay null; the failure is
                    // logged and the loop goes on with the next node.
                    ultraTreeNode = treeNodesCollection[index];
                    treeNodeBase = ultraTreeNode as TreeNodeBase;
                    onlineOfflineTreeNode = treeNodeBase as IOnlineOfflineTreenode;
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                }

                if (treeNodeBase != null)
                {
                    // Children are cleared depth-first before their parent is removed.
                    ClearNodeCollection(treeNodeBase.Nodes);

                    if (onlineOfflineTreeNode != null)
                    {
                        try
                        {
                            // A failure here is only logged, so the node is still removed from the
                            // tree.
                            _treeNodeOperationPerformer.RemoveFolderTreeNodeFromDictationManagement(onlineOfflineTreeNode);
                        }
                        catch (Exception ex)
                        {
                            Trace.LogError(ex);
                        }
                    }

                    RemoveNode(treeNodesCollection, treeNodeBase);
                }
                else if (ultraTreeNode != null)
                {
                    // Nodes that are not TreeNodeBase have no children to walk and nothing to
                    // detach; they are just removed.
                    treeNodesCollection.Remove(ultraTreeNode);
                }

                if (treeNodesCollection.Count == count)
                    index++;
            }
        }

        /// <summary>
        /// Null arguments and removal failures are logged, never thrown, so a clear is not stopped
        /// by one bad node.
        /// </summary>
        protected virtual void RemoveNode(TreeNodesCollection treeNodesCollection, UltraTreeNode node)
        {
            Trace.LogEnter("TreeClearer", "RemoveNode");

            if (node == null)
            {
                Trace.LogError("Null node argument for TreeBuilder.RemoveNode!");
                return;
            }

            if (treeNodesCollection == null)
            {
                Trace.LogError("Null nodecollection argument for TreeBuilder.RemoveNode!");
                return;
            }

            try
            {
                treeNodesCollection.Remove(node);
            }
            catch (Exception ex)
            {
                Trace.LogError("Exception in TreeBuilder.RemoveNode.", ex);
            }
        }
    }
}
