/*
 * Tests for a folder-tree controller joined to a tree, run through the Caller helper. Caller
 * builds client settings, raises aggregated client states and records each request the controller
 * makes through its Performer as a string. Each test builds a Caller, raises one or more states,
 * then checks the top node's text, flags and image, the child nodes, the selection and the
 * recorded calls. The last test checks Trace output on standard error instead.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree;
using Xunit;
using Strings = SpExec.WebDrive.Client.Properties.Resources;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Folders.Tests
{
    /// <summary>
    /// One test a job, through the controller joined to a tree as the host joins it.
    /// </summary>
    public class WebDriveFolderTreeControllerTests
    {
        [Fact]
        public void Initialize_ShowsTheNotConfiguredTopNodeWithTheUnconfiguredDummy()
        {
            // A new Caller is already initialized, so the top node shows the state before any
            // state is raised.
            var caller = new Caller(Caller.Settings("Acme", false, 1));

            Assert.Equal(Strings.WebDriveTreeNode_Top_NotConfigured, caller.TopNode.Text);
            Assert.False(caller.TopNode.Enabled);
            Assert.False(caller.TopNode.Expanded);
            Assert.Equal(ShowExpansionIndicator.Never, caller.TopNode.Override.ShowExpansionIndicator);
            Assert.IsType<Bitmap>(Caller.ImageOf(caller.TopNode));
            Assert.IsType<SELiveUnconfiguredDummyNode>(Assert.Single(caller.Children));

            // Initialize needs an empty top node; one with a child already in it must throw
            // ArgumentException.
            var filledTopNode = new SELiveFoldersTopNode();
            filledTopNode.Nodes.Add(new UltraTreeNode("child"));
            Assert.Throws<ArgumentException>(() => new WebDriveFolderTreeController().Initialize(filledTopNode, caller, caller.Performer));
        }

        [Fact]
        public void Unconfigured_AfterOnline_RemovesTheFolderNodesFromTreeAndDictationManagement()
        {
            var caller = new Caller(Caller.Settings("Acme", false, 1, 2));
            caller.Raise(AggregatedClientState.Online);
            // The keys are read before the change so the removal calls can be compared in the same
            // order.
            var folderKeys = caller.Keys;

            caller.Raise(AggregatedClientState.Unconfigured);

            Assert.IsType<SELiveUnconfiguredDummyNode>(Assert.Single(caller.Children));
            // Each folder node removed from the tree must also be removed from dictation
            // management, one call per key.
            Assert.Equal(folderKeys.Select(key => "Remove " + key), caller.Performer.Calls);
        }

        [Fact]
        public void Disabled_ShowsTheGreenDummy_WhoseSelectionEnablesWebDrive()
        {
            var caller = new Caller(Caller.Settings("Acme", false, 1));

            caller.Raise(AggregatedClientState.Disabled);

            Assert.Equal(Strings.WebDriveTreeNode_Top_NotEnabled, caller.TopNode.Text);
            var dummy = Assert.IsType<SELiveDisabledDummyNode>(Assert.Single(caller.Children));
            Assert.Equal(Color.Green, dummy.Override.NodeAppearance.ForeColorDisabled);
            // Selecting the dummy is treated as a command: it records one EnableWebDrive call and
            // leaves nothing selected.
            dummy.Selected = true;
            Assert.Equal(new[] { "EnableWebDrive" }, caller.Performer.Calls);
            Assert.Null(caller.Tree.SelectedNode);
        }

        [Fact]
        public void Online_BuildsOneNodePerValidFolder_AndRegistersThemOnceAllAreAdded()
        {
            // Folders 1, 2 and 9 are configured, but only 1 and 2 get folder nodes.
            var caller = new Caller(Caller.Settings("Acme", false, 1, 2, 9));

            caller.Raise(AggregatedClientState.Online);

            // Folder nodes follow the settings order, so the first two keys are those of folders 1
            // and 2.
            Assert.Equal(new[] { Caller.Key(1), Caller.Key(2) }, caller.Keys.Take(2));
            Assert.Equal(3, caller.Children.Count);
            var registrations = caller.Performer.Calls.Where(call => call.StartsWith("Add ")).ToList();
            Assert.Equal(3, registrations.Count);
            // Every registration ends in " 3", the full child count, so registration happens only
            // after all three nodes are added.
            Assert.All(registrations, call => Assert.EndsWith(" 3", call));
            Assert.Equal(string.Format(Strings.WebDriveTreeNode_Top_Online, "Acme"), caller.TopNode.Text);
            Assert.True(caller.TopNode.Expanded);
            Assert.Same(Caller.Images.WebDrive_General_Online.Value, Caller.ImageOf(caller.Node(1)));
            Assert.Same(Caller.Images.WebDrive_Archive_Online.Value, Caller.ImageOf(caller.Node(2)));
            Assert.Same(Caller.Images.WebDrive_ToDo_Online.Value, Caller.ImageOf(caller.Children[2]));

            // With no name in the settings, the top node falls back to the default text.
            var unnamed = new Caller(Caller.Settings(null, false, 1));
            unnamed.Raise(AggregatedClientState.Online);
            Assert.Equal(Strings.WebDriveTreeNode_Top_Default, unnamed.TopNode.Text);
        }

        [Fact]
        public void Offline_AfterOnline_KeepsTheNodesWhenSettingsAreTheSame_AndRebuildsWhenChanged()
        {
            var caller = new Caller(Caller.Settings("Acme", false, 1, 2));
            caller.Raise(AggregatedClientState.Online);
            var onlineNodes = caller.Children;

            caller.Raise(AggregatedClientState.Offline);

            // Same settings while going Offline: the same node instances stay, nothing is
            // re-registered, and only texts and images change.
            Assert.Equal(onlineNodes, caller.Children);
            Assert.Empty(caller.Performer.Calls);
            Assert.Equal(Strings.WebDriveTreeNode_Top_Offline, caller.TopNode.Text);
            Assert.Same(Caller.Images.WebDrive_Archive_Offline.Value, Caller.ImageOf(caller.Node(2)));

            // Dropping folder 2 changes the settings, so the next Offline rebuilds the nodes.
            caller.UseSettings(Caller.Settings("Acme", false, 1));
            caller.Raise(AggregatedClientState.Offline);

            Assert.Equal(2, caller.Children.Count);
            Assert.DoesNotContain(onlineNodes[0], caller.Children);
            Assert.Same(Caller.Images.WebDrive_General_Offline.Value, Caller.ImageOf(caller.Node(1)));
        }

        [Fact]
        public void Rebuild_ReselectsTheNodeWithTheStoredKey_ElseAsksForTheLegacyRestore()
        {
            var caller = new Caller(Caller.Settings("Acme", false, 1, 2));
            caller.Raise(AggregatedClientState.Online);
            caller.Node(2).Selected = true;

            // Only the name changes, which still forces a rebuild. Folder 2 keeps its key, so its
            // new node is selected again.
            caller.UseSettings(Caller.Settings("Other", false, 1, 2));
            caller.Raise(AggregatedClientState.Online);

            Assert.Same(caller.Node(2), caller.Tree.SelectedNode);
            Assert.DoesNotContain("LegacyRestorePreviouslySelectedNode", caller.Performer.Calls);

            // The ToDo node gets a new key at each build.
            caller.Children.Last().Selected = true;
            caller.UseSettings(Caller.Settings("Acme", false, 1, 2));
            caller.Raise(AggregatedClientState.Online);

            Assert.Null(caller.Tree.SelectedNode);
            Assert.Contains("LegacyRestorePreviouslySelectedNode", caller.Performer.Calls);
        }

        [Fact]
        public void KisTranscribeUser_SeesAPendingFolderOnlyWhenExactlyOneIsConfigured()
        {
            var settings = Caller.Settings("Acme", false, 1, 3);
            settings.LIVEFOLDERS.Rows.Add(7, Caller.Folder(6), 3, "Pending 6", true, false, false);
            // For a transcribe user, folder 1 is shown but neither pending folder, 3 nor 6, since
            // no pending folder is set in the app settings.
            var caller = new Caller(settings, Role.User, ApplicationLevel.KisTranscribe);
            caller.Raise(AggregatedClientState.Online);

            Assert.Contains(Caller.Key(1), caller.Keys);
            Assert.DoesNotContain(Caller.Key(3), caller.Keys);
            Assert.DoesNotContain(Caller.Key(6), caller.Keys);

            // This setting names row 7 and folder 6. After it is added, folder 6 is shown and
            // folder 3 is still hidden.
            settings.APPSETTINGS.Rows.Add("WebDrive_TranscribePendingFolder", "7=" + Caller.Folder(6));
            caller = new Caller(settings, Role.User, ApplicationLevel.KisTranscribe);
            caller.Raise(AggregatedClientState.Online);

            Assert.DoesNotContain(Caller.Key(3), caller.Keys);
            Assert.Contains(Caller.Key(6), caller.Keys);
        }

        [Fact]
        public void SecretaryOnServer_WithAVisibleToDoFolder_GetsIndentedPendingAndSuspendedImages()
        {
            // The true flag with a secretary on the server level gives folders 3 and 4 the
            // indented online images.
            var caller = new Caller(Caller.Settings("Acme", true, 3, 4), Role.Secretary, ApplicationLevel.Server);

            caller.Raise(AggregatedClientState.Online);

            Assert.Same(Caller.Images.WebDrive_Pending_Online_Indented.Value, Caller.ImageOf(caller.Node(3)));
            Assert.Same(Caller.Images.WebDrive_Suspended_Online_Indented.Value, Caller.ImageOf(caller.Node(4)));
        }

        [Fact]
        public void TreeEvents_TopNodeIsNotSelectable_UnconfiguredDummyStartsWebDrive_TopNodeCollapses()
        {
            var caller = new Caller(Caller.Settings("Acme", false, 1));

            // The top node can't be selected: the selection is dropped straight away.
            caller.TopNode.Selected = true;
            Assert.Null(caller.Tree.SelectedNode);

            // The unconfigured dummy acts like the disabled one, but its selection records
            // StartWebDrive.
            caller.Children[0].Selected = true;
            Assert.Equal(new[] { "StartWebDrive" }, caller.Performer.Calls);
            Assert.Null(caller.Tree.SelectedNode);

            caller.Raise(AggregatedClientState.Online);
            // Once Online, the top node can be collapsed and stays collapsed.
            caller.TopNode.Expanded = false;
            Assert.False(caller.TopNode.Expanded);
        }

        [Fact]
        public void Deinitialize_LeavesTheTreeAsItIsOnLaterStateChanges()
        {
            var caller = new Caller(Caller.Settings("Acme", false, 1));

            // After Deinitialize the controller no longer follows state changes: the tree stays as
            // Initialize left it and no calls are made.
            caller.Controller.Deinitialize();
            caller.Raise(AggregatedClientState.Online);

            Assert.IsType<SELiveUnconfiguredDummyNode>(Assert.Single(caller.Children));
            Assert.Equal(Strings.WebDriveTreeNode_Top_NotConfigured, caller.TopNode.Text);
            Assert.Empty(caller.Performer.Calls);
        }

        [Fact]
        public void Trace_WritesEntriesAtTheConfiguredLevelToStandardError_AndNoneBelowIt()
        {
            // Standard error is redirected to a writer so the trace output can be read.
            var error = new StringWriter();
            var standardError = Console.Error;
            Console.SetError(error);
            try
            {
                // Log writes at INFO level and appears in the output. The LogEnter entry must not
                // appear, since it is below the configured level.
                Trace.Log("trace test entry");
                Trace.LogEnter("TraceTest", "Entered");
            }
            finally
            {
                // Restored in finally so later tests write to the real standard error even if a
                // trace call throws.
                Console.SetError(standardError);
            }

            Assert.Contains("INFO SpExec.WebDrive.Client.Folders trace test entry", error.ToString());
            Assert.DoesNotContain("TraceTest.Entered", error.ToString());
        }
    }
}
