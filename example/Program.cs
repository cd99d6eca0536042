// Plays the part of the host program's main window, which is not in this repository: it builds the
// folder tree with the WebDrive top node, hands the controller its client-state controller and
// operation performer, then runs the steps named on the command line and prints what they did.
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;

namespace WebDriveFolderTreeExample
{
    /// <summary>
    /// Works in a fixed order. It checks every argument, sets the application role and level, and
    /// registers the first settings. It then builds and wires the tree, runs each step, and prints
    /// the calls the step caused and the tree after it.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The first three arguments are fixed, and any number of steps may follow. Steps run left
        /// to right, so "a.xml Author Server Online select=X" goes online and then selects the node
        /// keyed X.
        /// </summary>
        const string Usage = "usage: WebDriveFolderTreeExample.exe <settings.xml> <Author|User|Secretary> <KisTranscribe|Server> "
                           + "[Unconfigured|Disabled|Offline|Online|None|settings=<file.xml>|select=<node key>|collapse|deinitialize]...";

        /// <summary>
        /// Returns 2 without building anything when the arguments fail the check. Otherwise it
        /// returns 0, even when a step threw, because step errors are caught and printed.
        /// </summary>
        static int Main(string[] args)
        {
            Role role;
            ApplicationLevel level;
            // Every step is checked with IsStep before any step runs, so one unknown step prints
            // the usage and nothing happens. Enum names are matched case-sensitively, so "author"
            // is refused.
            if (args.Length < 3 || !Enum.TryParse(args[1], out role) || !Enum.TryParse(args[2], out level)
                || !args.Skip(3).All(IsStep))
            {
                Console.WriteLine(Usage);
                return 2;
            }

            ApplicationInfo.I.Role = role;
            ApplicationInfo.I.Level = level;
            // The first settings file is read here, outside the step loop, so a missing or
            // unreadable file ends the program with the exception instead of printing an error
            // line.
            var settingsController = new WebDriveSettingsController { Settings = ReadSettings(args[0]) };
            // The controller gets the settings through ObjectFactory, not as an argument;
            // settings= steps replace Settings on this same registered instance.
            ObjectFactory.RegisterInstance(settingsController);

            var tree = new ExecUltraTree();
            var topNode = new SELiveFoldersTopNode();
            tree.Nodes.Add(topNode);
            var controller = new WebDriveFolderTreeController();
            tree.BeforeSelect += controller.HandleBeforeTreeNodeSelect;
            tree.BeforeCollapse += controller.HandleBeforeTreeNodeCollapse;
            var clientState = new ClientStateController();
            var performer = new OperationPerformer();
            // The calls recorded during Initialize are not printed here. They stay in Calls and
            // appear under the first step's heading, or never if no step is given.
            controller.Initialize(topNode, clientState, performer);
            PrintTree(tree);

            foreach (string step in args.Skip(3))
            {
                try
                {
                    // A step that throws adds "error: " and the message to the recorded calls. The
                    // error then prints in order after the calls made before it, and later steps
                    // still run.
                    RunStep(step, tree, controller, clientState, settingsController);
                }
                catch (Exception ex)
                {
                    performer.Calls.Add("error: " + ex.Message);
                }
                Console.WriteLine("> " + step);
                performer.Calls.ForEach(Console.WriteLine);
                // Clearing after printing keeps each step's block to the calls made during that
                // step.
                performer.Calls.Clear();
                PrintTree(tree);
            }
            return 0;
        }

        /// <summary>
        /// Accepts every AggregatedClientState name, None included, and the four keyword forms; the
        /// text after settings= or select= is checked only when the step runs.
        /// </summary>
        static bool IsStep(string step)
        {
            AggregatedClientState state;
            return Enum.TryParse(step, out state) || step.StartsWith("settings=") || step.StartsWith("select=")
                || step == "collapse" || step == "deinitialize";
        }

        /// <summary>
        /// A settings= step only swaps the registered settings and raises nothing. The controller
        /// receives them with the next state step, so "settings=b.xml Online" raises Online
        /// carrying b.xml's settings.
        /// </summary>
        static void RunStep(string step, ExecUltraTree tree, WebDriveFolderTreeController controller,
                            ClientStateController clientState, WebDriveSettingsController settingsController)
        {
            AggregatedClientState state;
            if (step.StartsWith("settings="))
                settingsController.Settings = ReadSettings(step.Substring("settings=".Length));
            else if (step.StartsWith("select="))
            {
                string key = step.Substring("select=".Length);
                UltraTreeNode node = FindNode(tree.Nodes, key);
                if (node == null)
                    throw new ArgumentException("no node with key " + key);
                // The selection is made through the node, so the tree's BeforeSelect handler runs,
                // and the printed "selected:" line shows whether it held.
                node.Selected = true;
            }
            else if (step == "collapse")
                tree.Nodes[0].Expanded = false;
            else if (step == "deinitialize")
                controller.Deinitialize();
            else if (Enum.TryParse(step, out state))
                clientState.Raise(new ClientStateChangedEventArgs(state, settingsController.Settings));
        }

        static DSAPPSETTINGS ReadSettings(string path)
        {
            var settings = new DSAPPSETTINGS();
            settings.ReadXml(path);
            return settings;
        }

        /// <summary>
        /// Searches depth first in print order and returns the first match, so with duplicate keys
        /// the one printed highest is found; returns null when no node has the key.
        /// </summary>
        static UltraTreeNode FindNode(TreeNodesCollection nodes, string key)
        {
            foreach (UltraTreeNode node in nodes)
            {
                UltraTreeNode found = node.Key == key ? node : FindNode(node.Nodes, key);
                if (found != null)
                    return found;
            }
            return null;
        }

        static void PrintTree(ExecUltraTree tree)
        {
            PrintNodes(tree.Nodes, "");
            Console.WriteLine("selected: " + (tree.SelectedNodes.Count > 0 ? tree.SelectedNodes[0].Key : "none"));
        }

        static void PrintNodes(TreeNodesCollection nodes, string indent)
        {
            foreach (UltraTreeNode node in nodes)
            {
                // One line per node: the indented text, the key, then its flags, separated by two
                // spaces, for example "  Folder 1  <key>  offline  hidden".
                var line = new List<string> { indent + node.Text, node.Key };
                var onlineOfflineNode = node as IOnlineOfflineTreenode;
                if (onlineOfflineNode != null && onlineOfflineNode.OnlineOfflineBehavior != null)
                    line.Add(onlineOfflineNode.OnlineOfflineBehavior.IsOnline ? "online" : "offline");
                if (!node.Enabled)
                    line.Add("disabled");
                if (node.Expanded)
                    line.Add("expanded");
                if (!node.Visible)
                    line.Add("hidden");
                Console.WriteLine(string.Join("  ", line));
                // Children print two spaces deeper whether or not their parent is expanded.
                PrintNodes(node.Nodes, indent + "  ");
            }
        }
    }

    /// <summary>
    /// Tells the controller of a new client state when a step asks.
    /// </summary>
    class ClientStateController : IClientStateController
    {
        public event Action<ClientStateChangedEventArgs> AggregatedClientStateChanged;

        public void Raise(ClientStateChangedEventArgs e)
        {
            // With no subscriber, raising does nothing, so a state step has no effect until
            // something subscribes.
            if (AggregatedClientStateChanged != null)
                AggregatedClientStateChanged(e);
        }
    }

    /// <summary>
    /// Builds the folder nodes and records every call the controller makes.
    /// </summary>
    class OperationPerformer : IFolderTreeNodeOperationPerformer
    {
        public readonly List<string> Calls = new List<string>();

        public IOnlineOfflineTreenode CreateFolderTreeNode(SELiveFolderItem folderItem)
        {
            Calls.Add("CreateFolderTreeNode " + folderItem.Key);
            // The node takes the folder item's key, display name and visibility, and its behaviour
            // is chosen by the item's folder type.
            var node = new OnlineOfflineTreenodeBase(folderItem.Key) { Text = folderItem.DisplayName, Visible = folderItem.Visible };
            node.AttachOnlineOfflineBehavior(new FolderTypedOnlineOfflineTreenodeBehavior(node, folderItem.FolderType));
            return node;
        }

        public void AddFolderTreeNodeToDictationManagement(IOnlineOfflineTreenode folderNode, SELiveFolderItem folderItem)
        {
            Calls.Add("AddFolderTreeNodeToDictationManagement " + folderItem.Key + " " + folderItem.Path);
        }

        public void RemoveFolderTreeNodeFromDictationManagement(IOnlineOfflineTreenode folderNode)
        {
            Calls.Add("RemoveFolderTreeNodeFromDictationManagement " + ((UltraTreeNode)folderNode).Key);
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
