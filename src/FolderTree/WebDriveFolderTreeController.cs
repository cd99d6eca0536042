/*
 * Keeps the WebDrive top node of the folder tree in step with the aggregated client state.
 * Initialize checks that the top node is empty, gives it the unconfigured look, subscribes to the
 * client state controller and registers a TreeSelectionSaver. Each state change then runs on the
 * tree's UI thread. Unconfigured and Disabled show a single dummy child, while Online and Offline
 * build or update the real folder nodes. The last applied state is kept in PreviousClientState, so
 * a switch between Online and Offline with unchanged settings only swaps behaviour and icons
 * instead of rebuilding.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.Core;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using Resources_WebDrive = SpExec.WebDrive.Client.Properties.Resources;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree.TreeBuilders;
using SpExec.Common.Environment;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// Controls the creation, destruction and behaviour of the WebDrive folder tree
    ///
    /// </summary>
    public class WebDriveFolderTreeController
    {
        /// <summary>
        /// Source of AggregatedClientStateChanged events; null until Initialize runs and again
        /// after Deinitialize.
        /// </summary>
        private IClientStateController _clientStateController = null;

        /// <summary>
        /// Given to tree builders, TreeClearer and TreeSelectionSaver, and called for dictation
        /// registration and for the actions behind the dummy nodes.
        /// </summary>
        private IFolderTreeNodeOperationPerformer _folderTreeNodeOperationPerformer;

        /// <summary>
        /// State and settings last applied by the event handler. It starts as None with null
        /// settings, so the first Online or Offline event rebuilds fully.
        /// </summary>
        private ClientStateChangedEventArgs _PreviousClientState;

        public SELiveFoldersTopNode SELiveTopNode { get; private set; }

        public WebDriveFolderTreeController()
        {
            Trace.LogEnter("WebDriveFolderTreeController", "WebDriveFolderTreeController");
        }

        public ClientStateChangedEventArgs PreviousClientState
        {
            get
            {
                return _PreviousClientState;
            }
        }

        /// <summary>
        /// Set by ClearSubNodes only while TreeClearer runs.
        /// </summary>
        public bool IsClearingTree { get; private set; }

        /// <summary>
        /// True while the state-change handler works on the tree, including storing and restoring
        /// the selection.
        /// </summary>
        public bool IsRebuildingTree { get; private set; }

        /// <summary>
        /// This method is called by the form constructor to inject required dependencies.
        /// The webDriveRootNode has to be added to the folder tree by the calling code.
        /// The order of calls required: 
        /// a) add WebDriveRootNode to treeview
        /// b) call Initialize from Form constructor
        /// </summary>        
        public virtual void Initialize(SELiveFoldersTopNode seLiveTopNode, IClientStateController clientStateController, IFolderTreeNodeOperationPerformer folderTreeNodeOperationPerformer)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "Initialize");
            // All arguments are checked before any field is set, so a failing call leaves the
            // controller unchanged.
            if (clientStateController == null)
            {
                throw new ArgumentNullException("clientStateController");
            }

            if (seLiveTopNode == null)
            {
                throw new ArgumentNullException("webDriveRootNode");
            }

            if (folderTreeNodeOperationPerformer == null)
            {
                throw new ArgumentNullException("folderTreeNodeOperationPerformer");
            }

            // The top node must still be empty; otherwise an ArgumentException is thrown.
            VerifyWebDriveFolderTreeNode(seLiveTopNode);

            SELiveTopNode = seLiveTopNode;
            _folderTreeNodeOperationPerformer = folderTreeNodeOperationPerformer;

            // because webDrive root node was constructed it is in an inconsistent
            // state - we need to treat it as unconfigured.
            MakeWebDriveRootNodeUnconfigured();

            // Subscribed only after SELiveTopNode and the performer are set, because the handler
            // reads both.
            AttachClientStateController(clientStateController);

            // The state-change handler fetches this instance from ObjectFactory to store, restore
            // or clear the selection, so it must be registered before the first event is handled.
            ObjectFactory.RegisterInstance(new TreeSelectionSaver(SELiveTopNode, _folderTreeNodeOperationPerformer));
            // None marks that no state has been applied yet. IsFullTreeRebuildNecessaryByNewState
            // treats it like every other non-online state and demands a full rebuild.
            ChangePreviousClientState(AggregatedClientState.None, null);
        }

        /// <summary>
        /// Replaces the stored state with a new object rather than changing the existing one.
        /// </summary>
        private void ChangePreviousClientState(AggregatedClientState newAggregatedState, DSAPPSETTINGS newClientSettingsDS)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "ChangePreviousClientState");

            _PreviousClientState = new ClientStateChangedEventArgs(newAggregatedState, newClientSettingsDS);
        }

        /// <summary>
        /// Unsubscribes and drops the top node reference; the nodes in the tree and the registered
        /// TreeSelectionSaver are left as they are.
        /// </summary>
        public void Deinitialize()
        {
            Trace.LogEnter("WebDriveFolderTreeController", "Deinitialize");

            DetachClientStateController();
            
            SELiveTopNode = null;
        }

        private void AttachClientStateController(IClientStateController clientStateController)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "AttachClientStateController");

            // Detaching first keeps at most one handler subscribed, even when Initialize is called
            // again.
            DetachClientStateController();

            _clientStateController = clientStateController;
            _clientStateController.AggregatedClientStateChanged += OnClientStateController_AggregatedClientStateChanged;
        }

        private void DetachClientStateController()
        {
            Trace.LogEnter("WebDriveFolderTreeController", "DetachClientStateController");

            if (_clientStateController != null)
            {
                try
                {
                    // Any exception while unsubscribing is swallowed, and the field is cleared
                    // either way.
                    _clientStateController.AggregatedClientStateChanged -= OnClientStateController_AggregatedClientStateChanged;
                }
                catch
                { }

                _clientStateController = null;
            }
        }

        private void VerifyWebDriveFolderTreeNode(SELiveFoldersTopNode seLiveTopNode)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "VerifyWebDriveFolderTreeNode");

            if (seLiveTopNode.Nodes.Count != 0)
            {
                throw new ArgumentException("WebDrive root treenode must not contain any children nodes");
            }
        }

        private void OnClientStateController_AggregatedClientStateChanged(ClientStateChangedEventArgs e)
        {
            // None is reserved for the initial previous state, so receiving it as a new state
            // throws back to the event source.
            if (e.ClientState == AggregatedClientState.None)
            {
                throw new ApplicationException("Aggregated client state value cannot be AggregatedClientState." + AggregatedClientState.None.ToString());
            }

            bool isInvokeRequired = false;
            try
            {
                // With no control, or a disposed one, the handler runs on the calling thread. An
                // exception during the check is logged and also leads to running on the calling
                // thread.
                isInvokeRequired = SELiveTopNode.Control != null && !SELiveTopNode.Control.IsDisposed && SELiveTopNode.Control.InvokeRequired;
            }
            catch (Exception e1)
            {
                Trace.LogError("Error in OnClientStateController_AggregatedClientStateChanged when determining isInvokeRequired", e1);
            }

            if (isInvokeRequired)
            {
                // Control.Invoke runs this same method again on the UI thread and blocks until it
                // finishes. The nested call sees InvokeRequired as false and does the work, so
                // this call just returns.
                SELiveTopNode.Control.Invoke((Action<ClientStateChangedEventArgs>)OnClientStateController_AggregatedClientStateChanged, e);
                return;
            }
            
            DSAPPSETTINGS newSettings = e.ClientSettings;
            try
            {
                IsRebuildingTree = true;

                switch (e.ClientState)
                {
                    case AggregatedClientState.Disabled:
                    case AggregatedClientState.Unconfigured:

                        // These two states only give the top node a dummy child, so any saved
                        // selection is discarded instead of restored.
                        ObjectFactory.GetInstance<TreeSelectionSaver>().ClearSelection();

                        if (e.ClientState == AggregatedClientState.Unconfigured)
                        {
                            CreateUnconfiguredTreeState();
                        }
                        else
                        {
                            CreateDisabledTreeState();
                        }

                        // to enforce full rebuild on next round:
                        newSettings = null;
                        
                        break;

                    case AggregatedClientState.Offline:
                    case AggregatedClientState.Online:
                        // The selection is captured from the current nodes, the tree is updated,
                        // and then the saved selection is reapplied to the resulting nodes.
                        ObjectFactory.GetInstance<TreeSelectionSaver>().StoreSelection(); // need to call before Clearing nodes.

                        // try optimize rebuild when swapping online and offline, because SELive node structure is identical
                        // and only the online offline behaviour and icon need to change.
                        CreateOnlineOfflineTreeState(e, e.ClientState == AggregatedClientState.Online);
                        ObjectFactory.GetInstance<TreeSelectionSaver>().RestoreSelection();
                        break;
                    // Any other state is thrown into the catch below, which logs it and nulls the
                    // settings.
                    default:
                        throw new ApplicationException(e.ClientState.ToString() + " is still unhandled in WebDriveFolderTreeController.OnClientStateController_AggregatedClientStateChanged");
                }
            }
            catch (Exception e2)
            {
                // Errors, including those rethrown by CreateOnlineOfflineTreeState, are logged and
                // not passed on to the event source.
                Trace.LogError("Error in OnClientStateController_AggregatedClientStateChanged: ", e2);

                // to enforce full rebuild on next round:
                newSettings = null;
            }
            finally
            {
                // Runs on success and on failure. PreviousClientState therefore always names the
                // last state received, and it keeps the settings only when an Online or Offline
                // update succeeded.
                IsRebuildingTree = false;

                ChangePreviousClientState(e.ClientState, newSettings);
            }
        }

        /// <summary>
        /// Overridable; the base version only resets the top node to its unconfigured look.
        /// </summary>
        protected virtual void CreateUnconfiguredTreeState()
        {
            Trace.LogEnter("WebDriveFolderTreeController", "CreateUnconfiguredTreeState");

            MakeWebDriveRootNodeUnconfigured();
        }

        /// <summary>
        /// Overridable; the base version shows the disabled look and logs how long it took.
        /// </summary>
        protected virtual void CreateDisabledTreeState()
        {
            Trace.LogEnter("WebDriveFolderTreeController", "CreateDisabledTreeState");

            Stopwatch chrono = Stopwatch.StartNew();
            MakeWebDriveRootNodeDisabled();
            chrono.Stop();
            Trace.Log("CreateDisabledTreeState: took: " + chrono.ElapsedMilliseconds);
        }

        /// <summary>
        /// Either rebuilds all folder nodes or keeps the existing ones. In both cases it then
        /// switches every node to the online or offline display.
        /// </summary>
        protected virtual void CreateOnlineOfflineTreeState(ClientStateChangedEventArgs clientState, bool createOnline)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "CreateOnlineOfflineTreeState", "{0}", createOnline);

            Stopwatch chrono = Stopwatch.StartNew();

            // decide whether full tree rebuild is necessary:
            // do rebuild if Previous state is not an online/offline state (not already in online/offline mode) or settings have changed
            bool isFullTreeRebuildNecessary = IsFullTreeRebuildNecessaryByNewState(_PreviousClientState, clientState);

            SELiveClientSettingsCompareResult compareResult = null;

            // Example: previous Online, new Offline, and the comparer reports no change, so no
            // rebuild happens and the finally block only switches the existing nodes to offline.
            // With a previous state of Disabled, the rebuild happens without comparing.
            if (!isFullTreeRebuildNecessary)
            {
                compareResult = CompareSettingChanges(_PreviousClientState.ClientSettings, clientState.ClientSettings);
                isFullTreeRebuildNecessary = compareResult.Changed;
            }

            try
            {
                // A full rebuild clears the old nodes through TreeClearer before the builder adds
                // new ones.
                if (isFullTreeRebuildNecessary)
                {
                    ClearSubNodes(SELiveTopNode.Nodes);
                    this.BuildFullNodeTree(clientState);
                }
            }
            catch (Exception e)
            {
                Trace.LogError("Unhandled exception in WebDriveFolderTreeController:", e);
                throw;
            }
            finally
            {
                new TreeOnlineStateChanger().Run(SELiveTopNode, new TreeDisplayMode(createOnline, IsSELiveToDoFolderVisible(clientState)));
            }

            Trace.Log(String.Format("CreateOnlineOfflineTreeState: for IsOnline{0} live code took {1}: ", createOnline, chrono.ElapsedMilliseconds));

            // Reached only without an exception. The top node becomes usable again, and
            // CheckOnDisplay lets the tree decide from its children whether to show an expansion
            // indicator.
            SELiveTopNode.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnDisplay;
            SELiveTopNode.Enabled = true;

            // Expanded is set only after a rebuild, so an online/offline swap leaves the user's
            // expansion state unchanged.
            if (isFullTreeRebuildNecessary)
            {
                SELiveTopNode.Expanded = true;
            }
        }

        protected bool IsSELiveToDoFolderVisible(ClientStateChangedEventArgs clientState)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "IsSELiveToDoFolderVisible");

            bool result = false;
            try
            {
                if (ApplicationInfo.I.Role == Role.Secretary && ApplicationInfo.I.Level == ApplicationLevel.Server)
                {
                    result = clientState.ClientSettings.FOLDERS.IsSELiveToDoVisible();
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// Overridable; returning false passes the decision on to the settings comparison.
        /// </summary>
        protected virtual bool IsFullTreeRebuildNecessaryByNewState(ClientStateChangedEventArgs previousClientState, ClientStateChangedEventArgs newClientState)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "IsFullTreeRebuildNecessaryByNewState");

            // Only the previous state matters here. When called from CreateOnlineOfflineTreeState,
            // the new state is always Online or Offline.
            switch(previousClientState.ClientState)
            {
                // If we were in online/offline mode - we have to analyse whether SELive settings were changed
                case AggregatedClientState.Offline:
                case AggregatedClientState.Online:
                    return false;
                    
                // In all other cases we better rebuild everything
                default:
                    return true;
            }
        }

        private SELiveClientSettingsCompareResult CompareSettingChanges(DSAPPSETTINGS previousSELiveAppSettings, DSAPPSETTINGS newSELiveAppSettings)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "CompareSettingChanges");


            Stopwatch chrono = Stopwatch.StartNew();
            // The comparer comes from ObjectFactory and must be initialized with both settings
            // before Compare is called.
            SELiveClientSettingsChangeComparer comparer = ObjectFactory.GetInstance<SELiveClientSettingsChangeComparer>();
            comparer.Initialize(previousSELiveAppSettings, newSELiveAppSettings);
            SELiveClientSettingsCompareResult compareResult = comparer.Compare();
            chrono.Stop();
            Trace.Log(String.Format("WebDriveFolderTreeController.CompareSettingChanges took {0} ms", chrono.ElapsedMilliseconds));

            return compareResult;
        }

        /// <summary>
        /// Recursively builds the full node tree, adding all nodes configured by webdrive to the webdrive root
        /// node, which is part of the main treeview.
        /// 
        /// </summary>
        private void BuildFullNodeTree(ClientStateChangedEventArgs clientState)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "BuildFullNodeTree");

            // The builder receives the new settings and the performer, and it returns each created
            // node keyed by its folder item.
            var treeBuilder = TreeBuilderFactory.CreateTreeBuilder(clientState.ClientSettings, _folderTreeNodeOperationPerformer);

            Dictionary<SELiveFolderItem, IOnlineOfflineTreenode> treenodes = treeBuilder.BuildFullNodeTree();
            // A null or empty result adds nothing, which leaves the freshly cleared top node
            // without children.
            if (treenodes != null && treenodes.Count > 0)
            {
                // adding nodes to the main tree is separated into two iterations, because
                // the tree should be complete before registering with dictation management.
                // nodes that are not yet attached to the main tree should not be registered with dictation management.
                // otherwise an infinite recursion might occur.

                // add nodes to the tree
                foreach (KeyValuePair<SELiveFolderItem, IOnlineOfflineTreenode> item in treenodes)
                {
                    if (item.Value != null)
                    {
                        // Every node must be an UltraTreeNode, or the cast throws. Null entries
                        // are skipped in both loops.
                        SELiveTopNode.Nodes.Add((UltraTreeNode)item.Value);
                    }
                }

                // register dictation management in a separate loop.
                foreach (KeyValuePair<SELiveFolderItem, IOnlineOfflineTreenode> item in treenodes)
                {
                    if (item.Value != null)
                    {
                        // Registration happens only once every node of the dictionary is already
                        // under the top node.
                        _folderTreeNodeOperationPerformer.AddFolderTreeNodeToDictationManagement(item.Value, item.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the WebDrive top node to its initial state, which indicates that
        /// WebDrive was not configured properly.
        /// 
        /// Note: The webDriveTopNode property must have been set prior to calling this method.
        /// 
        /// </summary>
        private void MakeWebDriveRootNodeUnconfigured()
        {
            Trace.LogEnter("WebDriveFolderTreeController", "MakeWebDriveRootNodeDefault");

            // The behaviour is attached once, on the first call, and reused on every later call.
            if (SELiveTopNode.OnlineOfflineBehavior == null)
            {
                SELiveTopNode.AttachOnlineOfflineBehavior(new OnlineOfflineTreenodeBehavior(this.SELiveTopNode));
            }

            // Clearing before adding the dummy node leaves it as the only child.
            ClearSubNodes(SELiveTopNode.Nodes);

            ObjectFactory.GetInstance<TreeOnlineStateChanger>().Run(SELiveTopNode, new TreeDisplayMode(isOnline:true, isTodoVisible:false));

            AddDummyUnconfiguredNode(this.SELiveTopNode);

            SELiveTopNode.Text = Resources_WebDrive.WebDriveTreeNode_Top_NotConfigured;
            SELiveTopNode.Expanded = false;

            SELiveTopNode.Override.HotTracking = DefaultableBoolean.False;
            // In the unconfigured state the node is disabled and never shows an expansion
            // indicator.
            SELiveTopNode.Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            SELiveTopNode.Enabled = false;
        }

        /// <summary>
        /// Restores the WebDrive top node to its initial state, which indicates that
        /// WebDrive was not enabled by the user.
        /// 
        /// Note: The webDriveTopNode property must have been set prior to calling this method.
        /// 
        /// </summary>
        private void MakeWebDriveRootNodeDisabled()
        {
            Trace.LogEnter("WebDriveFolderTreeController", "MakeWebDriveRootNodeDisabled");

            ClearSubNodes(SELiveTopNode.Nodes);

            ObjectFactory.GetInstance<TreeOnlineStateChanger>().Run(SELiveTopNode, new TreeDisplayMode(isOnline: true, isTodoVisible: false));

            AddDummyDisabledNode(this.SELiveTopNode);

            SELiveTopNode.Text = Resources_WebDrive.WebDriveTreeNode_Top_NotEnabled;
            SELiveTopNode.Expanded = false;

            SELiveTopNode.Override.HotTracking = DefaultableBoolean.False;
            // Unlike the unconfigured state, the node stays enabled and always shows its
            // indicator. The user can expand it and select the dummy child, which
            // HandleBeforeTreeNodeSelect turns into EnableWebDrive.
            SELiveTopNode.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
            SELiveTopNode.Enabled = true;
        }

        private void AddDummyUnconfiguredNode(SELiveFoldersTopNode seLiveTopNode)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "AddDummyUnconfiguredNode");

            var dummyUnconfiguredNode = new SELiveUnconfiguredDummyNode();
            // HandleBeforeTreeNodeSelect recognises this node by its type and calls StartWebDrive
            // when it is selected.
            seLiveTopNode.Nodes.Add(dummyUnconfiguredNode);
        }

        private void AddDummyDisabledNode(SELiveFoldersTopNode seLiveTopNode)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "AddDummyDisabledNode");

            var dummyDisabledNode = new SELiveDisabledDummyNode();
            // Recognised by its type in HandleBeforeTreeNodeSelect, which calls EnableWebDrive.
            seLiveTopNode.Nodes.Add(dummyDisabledNode);
        }
  
        private void ClearSubNodes(TreeNodesCollection treeNodesCollection)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "ClearSubNodes");

            try
            {
                // Reset in finally, so an exception from TreeClearer does not leave the flag set.
                this.IsClearingTree = true;

                // TreeClearer receives the performer along with the nodes it clears.
                var treeClearer = new TreeClearer(_folderTreeNodeOperationPerformer);
                treeClearer.ClearFullNodeTree(treeNodesCollection);
            }
            finally
            {
                this.IsClearingTree = false;
            }
        }

        #region Behaviour Event Handlers

        public void HandleBeforeTreeNodeCollapse(object sender, CancelableNodeEventArgs e)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "HandleBeforeTreeNodeCollapse");

            // Only the top node is handled; collapsing any other node is never cancelled here.
            SELiveFoldersTopNode collapsedNode = e.TreeNode as SELiveFoldersTopNode;
            if (collapsedNode != null)
            {
                // deny collapsing the webdrive node if necessary
                e.Cancel = !IsSELiveTopNodeCollapsable;
            }
        }

        public void HandleBeforeTreeNodeSelect(object sender, BeforeSelectEventArgs e)
        {
            Trace.LogEnter("WebDriveFolderTreeController", "HandleBeforeTreeNodeSelect");

            SelectedNodesCollection selection = e.NewSelections;
            // Empty or multiple selections pass through unchanged.
            if (selection == null || selection.Count != 1)
            {
                return;
            }

            SELiveFoldersTopNode seLiveNode = selection[0] as SELiveFoldersTopNode;
            if (seLiveNode != null)
            {
                e.Cancel = true; // do not allow selecting the seLiveNode 
                return;
            }

            // Dummy nodes are never selected. Selecting one instead starts WebDrive (unconfigured)
            // or enables it (disabled) through the performer.
            SELiveUnconfiguredDummyNode dummyUnconfiguredNode = selection[0] as SELiveUnconfiguredDummyNode;
            if (dummyUnconfiguredNode != null)
            {
                e.Cancel = true; // do not allow selecting the dummy node
                _folderTreeNodeOperationPerformer.StartWebDrive();
                return;
            }

            SELiveDisabledDummyNode dummyDisabledNode = selection[0] as SELiveDisabledDummyNode;
            if (dummyDisabledNode != null)
            {
                e.Cancel = true; // do not allow selecting the dummy node
                _folderTreeNodeOperationPerformer.EnableWebDrive();               
            }
        }

        public bool IsSELiveTopNodeCollapsable
        {
            get
            {
                // Always true, so HandleBeforeTreeNodeCollapse never cancels collapsing the top
                // node.
                return true;
            }
        }

        #endregion
    }
}
