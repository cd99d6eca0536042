using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// Helper methods for UltraWinTree node collections.
    /// </summary>
    public static class UltraTreeExtensions
    {
        /// <summary>
        /// Gives a one-level sequence that consists of only the visible nodes in a TreeNodesCollection.
        /// Null-safe; produces an empty list if called on a null TreeNodesCollection.
        /// </summary>
        public static List<UltraTreeNode> VisibleNodes(this TreeNodesCollection nodes)
        {
            //iterator reenterance is expensive, do it in a slightly more naive way to maintain performance.
            var visibleNodes = new List<UltraTreeNode>();

            if (nodes != null && nodes.Count > 0)
            { 
                // Builds a List in one pass so callers can walk the result twice without
                // enumerating the collection again.
                foreach (var item in nodes)
                {
                    if (item.Visible)
                        visibleNodes.Add(item);
                }
            }
            return visibleNodes;
        }
    }
}
