/*
 * Switches an already built folder tree between online and offline display. Run walks every node
 * below the top node recursively, copying the display mode's online and to-do visibility flags
 * into each node's online/offline behavior. It then sets the top node's online flag, caption,
 * expansion indicator and hot tracking, and logs the elapsed time.
 */
using System;
using System.Diagnostics;
using Zentevik.GALNENIA.SpeechExec.Core;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Properties;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    class TreeOnlineStateChanger
    {
        internal void ChangeNodesCollectionOnlineState(TreeNodesCollection treeNodesCollection, TreeDisplayMode treeDisplayMode)
        {
            Trace.LogEnter("TreeOnlineStateChanger", "ChangeNodesCollectionOnlineState");

            // Each node is updated before its children, depth first. A node that is not an
            // IOnlineOfflineTreenode throws and stops the walk, leaving the nodes already visited
            // in the new state.
            foreach (UltraTreeNode item in treeNodesCollection)
            {
                IOnlineOfflineTreenode onlineOfflineTreeItem = item as IOnlineOfflineTreenode;

                if (onlineOfflineTreeItem == null)
                    throw new InvalidCastException("Node with key:" + item.Key + "is not " + typeof(IOnlineOfflineTreenode).Name);

                ChangeNodeOnlineState(onlineOfflineTreeItem, treeDisplayMode);

                var childNodes = item.Nodes;
                if (childNodes != null && childNodes.Count > 0)
                    ChangeNodesCollectionOnlineState(childNodes, treeDisplayMode);
            }
        }

        internal void ChangeNodeOnlineState(IOnlineOfflineTreenode node, TreeDisplayMode treeDisplayMode)
        {
            Trace.LogEnter("TreeOnlineStateChanger", "ChangeNodeOnlineState");

            node.OnlineOfflineBehavior.IsTodoVisible = treeDisplayMode.IsTodoVisible;
            node.OnlineOfflineBehavior.IsOnline = treeDisplayMode.IsOnline;
        }

        internal void Run(SELiveFoldersTopNode seLiveTopNode, TreeDisplayMode treeDisplayMode)
        {
            Trace.LogEnter("TreeOnlineStateChanger", "Run");

            Stopwatch stopwatch = Stopwatch.StartNew();
            ChangeNodesCollectionOnlineState(seLiveTopNode.Nodes, treeDisplayMode);

            // The top node gets only the online flag here, not the to-do visibility.
            seLiveTopNode.OnlineOfflineBehavior.IsOnline = treeDisplayMode.IsOnline;

            var wds = ObjectFactory.GetInstance<WebDriveSettingsController>(false);
            // Stays empty when no settings are loaded, which selects the default online caption
            // below.
            string subscriptionName = "";
            if (wds.Settings != null)
                subscriptionName = wds.Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionName", null);

            // Online with a subscription name gives the formatted online caption, and online with
            // a null or empty name gives the default caption; offline always gives the offline
            // caption, whatever the name.
            seLiveTopNode.Text = treeDisplayMode.IsOnline ? 
                (string.IsNullOrEmpty(subscriptionName) ? Properties.Resources.WebDriveTreeNode_Top_Default : string.Format(Properties.Resources.WebDriveTreeNode_Top_Online, subscriptionName)) 
                : Properties.Resources.WebDriveTreeNode_Top_Offline;

            seLiveTopNode.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            seLiveTopNode.Override.HotTracking = Infragistics.Win.DefaultableBoolean.True;
            stopwatch.Stop();
            Trace.Log(string.Format("TreeOnlineStateChanger.Run for isOnline:{0} took {1} ms", treeDisplayMode.IsOnline, stopwatch.ElapsedMilliseconds));
        }
    }
}
