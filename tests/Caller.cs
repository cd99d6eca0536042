/*
 * Provides the test harness. Constructing a Caller sets the application role and level, registers
 * the settings and puts the top node in a new tree. It then hooks the tree's BeforeSelect and
 * BeforeCollapse to the controller and initializes the controller with this object as the state
 * source and a recording Performer. Tests then call Raise with a state, which passes
 * CurrentSettings to the subscribers, and read the top node's children through Keys and Node. The
 * static helpers build settings in which folder n has type n, so its key can be computed with
 * Key(n).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

// The tests share ObjectFactory and ApplicationInfo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpExec.WebDrive.Client.Folders.Tests
{
    /// <summary>
    /// Plays the host window: a tree with the WebDrive top node, the controller joined to it, a
    /// client-state controller that raises the event and the registered settings.
    /// </summary>
    class Caller : IClientStateController
    {
        public readonly ExecUltraTree Tree = new ExecUltraTree();
        public readonly SELiveFoldersTopNode TopNode = new SELiveFoldersTopNode();
        public readonly WebDriveFolderTreeController Controller = new WebDriveFolderTreeController();
        public readonly Performer Performer = new Performer();
        public DSAPPSETTINGS CurrentSettings;

        /// <summary>
        /// Role and level are process-wide and the settings controller is registered in
        /// ObjectFactory, so each new Caller overwrites what the previous test left. The settings
        /// are registered before Initialize runs.
        /// </summary>
        public Caller(DSAPPSETTINGS settings, Role role = Role.Author, ApplicationLevel level = ApplicationLevel.Server)
        {
            ApplicationInfo.I.Role = role;
            ApplicationInfo.I.Level = level;
            UseSettings(settings);
            Tree.Nodes.Add(TopNode);
            Tree.BeforeSelect += Controller.HandleBeforeTreeNodeSelect;
            Tree.BeforeCollapse += Controller.HandleBeforeTreeNodeCollapse;
            Controller.Initialize(TopNode, this, Performer);
        }

        public event Action<ClientStateChangedEventArgs> AggregatedClientStateChanged;

        /// <summary>
        /// Looked up in ObjectFactory on each read, not held by this class.
        /// </summary>
        public static FolderTypeOnlineStateToImageConverter Images
        {
            get { return ObjectFactory.GetInstance<FolderTypeOnlineStateToImageConverter>(); }
        }

        public List<UltraTreeNode> Children
        {
            // A copy taken at the time of the read; later changes to the tree do not show in it.
            get { return TopNode.Nodes.ToList(); }
        }

        /// <summary>
        /// CurrentSettings is what Raise passes, so a test that wants new settings in the event
        /// calls this before Raise.
        /// </summary>
        public void UseSettings(DSAPPSETTINGS settings)
        {
            CurrentSettings = settings;
            ObjectFactory.RegisterInstance(new WebDriveSettingsController { Settings = settings });
        }

        public void Raise(AggregatedClientState state)
        {
            // Clearing first leaves in Calls only what this state change caused, not the calls
            // made during construction.
            Performer.Calls.Clear();
            var handler = AggregatedClientStateChanged;
            // An exception from a subscriber propagates out of Raise to the test.
            if (handler != null)
                handler(new ClientStateChangedEventArgs(state, CurrentSettings));
        }

        public List<string> Keys
        {
            get { return Children.Select(n => n.Key).ToList(); }
        }

        public UltraTreeNode Node(int folder)
        {
            // Single throws unless exactly one child has that key.
            return Children.Single(n => n.Key == Key(folder));
        }

        public static string Key(int folder)
        {
            // Subscription 7 matches the rows that Settings creates.
            return new SELiveFolderKey(7, Folder(folder)).FolderKey;
        }

        public static Image ImageOf(UltraTreeNode node)
        {
            return node.Override.NodeAppearance.Image;
        }

        public static Guid Folder(int n)
        {
            // Only the first field varies, so Folder(1) is 00000001-0000-0000-0000-000000000000.
            return new Guid(n, 0, 0, new byte[8]);
        }

        /// <summary>
        /// Settings with one live folder of subscription 7 per type given, folder n of type n.
        /// </summary>
        public static DSAPPSETTINGS Settings(string subscriptionName, bool toDoVisible, params int[] folderTypes)
        {
            var settings = new DSAPPSETTINGS();
            // A null name leaves the WebDrive_SubscriptionName row out altogether.
            if (subscriptionName != null)
                settings.APPSETTINGS.Rows.Add("WebDrive_SubscriptionName", subscriptionName);
            foreach (int type in folderTypes)
                settings.LIVEFOLDERS.Rows.Add(7, Folder(type), type, "Folder " + type, true, false, false);
            settings.FOLDERS.Rows.Add("ToDo", toDoVisible, false, false);
            return settings;
        }
    }

    /// <summary>
    /// Builds folder nodes as the host does and records each call: the folder key, and for a
    /// registration also how many nodes the top node held then.
    /// </summary>
    class Performer : IFolderTreeNodeOperationPerformer
    {
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// When set, this replaces the default node building; it may throw or return null to
        /// exercise those paths.
        /// </summary>
        public Func<SELiveFolderItem, IOnlineOfflineTreenode> Create;
        /// <summary>
        /// Makes Remove throw after the call is recorded, so the attempt still shows in Calls.
        /// </summary>
        public bool FailRemove;

        public IOnlineOfflineTreenode CreateFolderTreeNode(SELiveFolderItem folderItem)
        {
            Calls.Add("Create " + folderItem.Key);
            if (Create != null)
                return Create(folderItem);
            var node = new OnlineOfflineTreenodeBase(folderItem.Key) { Text = folderItem.DisplayName, Visible = folderItem.Visible };
            node.AttachOnlineOfflineBehavior(new FolderTypedOnlineOfflineTreenodeBehavior(node, folderItem.FolderType));
            return node;
        }

        public void AddFolderTreeNodeToDictationManagement(IOnlineOfflineTreenode folderNode, SELiveFolderItem folderItem)
        {
            // The count is how many nodes the parent holds at registration, so "Add <key> 2" means
            // the node was already the second child. A node without a parent makes this throw.
            Calls.Add("Add " + folderItem.Key + " " + ((UltraTreeNode)folderNode).Parent.Nodes.Count);
        }

        public void RemoveFolderTreeNodeFromDictationManagement(IOnlineOfflineTreenode folderNode)
        {
            Calls.Add("Remove " + ((UltraTreeNode)folderNode).Key);
            if (FailRemove)
                throw new InvalidOperationException("dictation management failed");
        }

        public void Initialize(SELiveFoldersTopNode seLiveTopNode)
        {
            Calls.Add("Initialize");
        }

        public void StartWebDrive()
        {
            Calls.Add("StartWebDrive");
        }

        public void EnableWebDrive()
        {
            Calls.Add("EnableWebDrive");
        }

        public void LegacyRestorePreviouslySelectedNode()
        {
            Calls.Add("LegacyRestorePreviouslySelectedNode");
        }
    }
}
