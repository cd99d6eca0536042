/*
 * Turns the settings data set into folder tree nodes. BuildFullNodeTree asks
 * CreateValidFolderItemList for folder items, has the injected node performer create a tree node
 * for each one, and returns a map from item to node. Live folder rows pass through the virtual
 * IsValidFolderForCurrentProduct filter, which product-specific subclasses override; plain folder
 * rows are not filtered. Both dependencies are checked for null and fixed in the constructor for
 * the subclasses to share.
 */
using System;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Core;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.FolderTree.TreeBuilders
{
    internal class TreeBuilder
    {
        protected DSAPPSETTINGS _appSettingsDS;
        protected IFolderTreeNodeOperationPerformer _treeNodeOperationPerformer;

        public TreeBuilder(DSAPPSETTINGS appSettingsDS, IFolderTreeNodeOperationPerformer treeNodeOperationPerformer)
        {
            Trace.LogEnter("TreeBuilder", "TreeBuilder");

            if (appSettingsDS == null)
                throw new ArgumentNullException("appSettingsDS");

            if (treeNodeOperationPerformer == null)
                throw new ArgumentNullException("treeNodeOperationPerformer");

            _appSettingsDS = appSettingsDS;
            _treeNodeOperationPerformer = treeNodeOperationPerformer;
        }

        internal Dictionary<SELiveFolderItem, IOnlineOfflineTreenode> BuildFullNodeTree()
        {
            Trace.LogEnter("TreeBuilder", "BuildFullNodeTree");

            Trace.Log("    start TreeBuilder.BuildFullTree");

            Dictionary<SELiveFolderItem, IOnlineOfflineTreenode> folderItemTreeNodeMap = new Dictionary<SELiveFolderItem, IOnlineOfflineTreenode>();

            // Items arrive in list order: all accepted live folders first, then the plain folders.
            IEnumerable<SELiveFolderItem> validFolderItems = CreateValidFolderItemList();

            foreach (SELiveFolderItem item in validFolderItems)
            {
                IOnlineOfflineTreenode folderTreeNode = null;
                // A failure is logged with the runtime type name and rethrown, so the whole build
                // stops and no partial map is returned.
                try
                {
                    folderTreeNode = _treeNodeOperationPerformer.CreateFolderTreeNode(item);
                }
                catch (Exception ex)
                {
                    Trace.LogError(GetType().Name + ".BuildFullNodeTree: error when calling CreateFolderTreeNode", ex);
                    throw;
                }

                // Items for which the performer returns no node are left out of the map;
                // Dictionary.Add throws if two items compare equal as keys.
                if (folderTreeNode != null)
                {
                    folderItemTreeNodeMap.Add(item, folderTreeNode);
                }
            }

            Trace.Log("    end TreeBuilder.BuildFullTree");
            return folderItemTreeNodeMap;
        }

        /// <summary>
        /// Translate the web data equivalent to the SELiveFolderItem-equivalent folderitem.
        /// Also, this is designed to be overriden for product-specific logic.
        /// </summary>
        protected virtual List<SELiveFolderItem> CreateValidFolderItemList()
        {
            Trace.LogEnter("TreeBuilder", "CreateValidFolderItemList");

            List<SELiveFolderItem> validFolderItems = new List<SELiveFolderItem>();

            // Rows are filtered before conversion, so a rejected row never reaches the folder item
            // factory.
            foreach (DSAPPSETTINGS.LIVEFOLDERSRow liveFolderRow in _appSettingsDS.LIVEFOLDERS)
            {
                if (!IsValidFolderForCurrentProduct(liveFolderRow))
                    continue;

                SELiveFolderItem liveFolderItem = ObjectFactory.GetInstance<FolderItemFactory>(true).CreateFolderItem(liveFolderRow);

                // A row the factory cannot convert yields null and is skipped rather than added.
                if (liveFolderItem == null)
                    continue;

                validFolderItems.Add(liveFolderItem);
            }

            // Plain folder rows skip the product check and are dropped only when the factory
            // returns null.
            foreach (DSAPPSETTINGS.FOLDERSRow folderRow in _appSettingsDS.FOLDERS)
            {
                SELiveFolderItem folderItem = ObjectFactory.GetInstance<FolderItemFactory>(true).CreateFolderItem(folderRow);

                if (folderItem == null)
                    continue;

                validFolderItems.Add(folderItem);
            }

            return validFolderItems;
        }

        protected virtual bool IsValidFolderForCurrentProduct(DSAPPSETTINGS.LIVEFOLDERSRow liveFolderRow)
        {
            Trace.LogEnter("TreeBuilder", "IsValidFolderForCurrentProduct");
            // Default rule, delegated to the row itself; the override in KisTranscribeTreeBuilder
            // starts from this result and can only turn it false.
            return liveFolderRow.IsValidFolderTypeForProduct();
        }
    }
}
