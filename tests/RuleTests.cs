/*
 * Checks the pieces the folder tree controller is built from, each test on its own. These cover
 * the mapping of settings rows to folder items, the choice of images, the online/offline
 * behaviour, settings lookups, settings comparison, tree building and clearing, the online-state
 * changer and the refusal of the None state. Several tests set ApplicationInfo.I.Role, which is
 * shared, so they rely on the assembly's disabled parallelization. Settings and keys come from
 * Caller's helpers, so folder n is of type n in subscription 7.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinTree;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree;
using SpExec.WebDrive.Client.Folders.FolderTree.TreeBuilders;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace SpExec.WebDrive.Client.Folders.Tests
{
    /// <summary>
    /// The rules, branches and error paths the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Builds rows of types 1 to 5 and 9 under the given role and returns, in row order, the
        /// folder type each maps to.
        /// </summary>
        private static FolderType[] MappedTypes(Role role)
        {
            ApplicationInfo.I.Role = role;
            var settings = Caller.Settings(null, false, 1, 2, 3, 4, 5, 9);
            return settings.LIVEFOLDERS.Select(row => new FolderItemFactory().CreateFolderItem(row).FolderType).ToArray();
        }

        [Fact]
        public void FolderItemFactory_MapsTheAuthorsFolderTypes_AndPointsTheItemIntoTheLocalCache()
        {
            // For an author, type 1 maps to the generic folder, and types 2 to 5 map to the author
            // archive, transcription pending, author suspended and author finish folders. The
            // undefined type 9 maps to null.
            Assert.Equal(new[] { FolderType.GENERIC_FOLDER, FolderType.AUTH_ARCHIVE_FOLDER, FolderType.TRAN_PENDING_FOLDER,
                                 FolderType.AUTH_SUSPENDED_FOLDER, FolderType.AUTH_FINISH_FOLDER, null },
                         MappedTypes(Role.Author));

            var item = new FolderItemFactory().CreateFolderItem(Caller.Settings(null, false, 1).LIVEFOLDERS.First());
            string localApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The expected path is LocalApplicationData\WebDrive\LocalCache\7\<folder
            // id>\Dictations, built from the row's subscription and folder IDs.
            Assert.Equal(Path.Combine(localApplicationData, "WebDrive", "LocalCache", "7", Caller.Folder(1).ToString(), "Dictations"), item.Path);
        }

        [Fact]
        public void FolderItemFactory_MapsTheOtherRolesFolderTypes()
        {
            // For other roles, types 2, 4 and 5 map to the transcription variants instead; types
            // 1, 3 and 9 map as for the author.
            Assert.Equal(new[] { FolderType.GENERIC_FOLDER, FolderType.TRAN_ARCHIVE_FOLDER, FolderType.TRAN_PENDING_FOLDER,
                                 FolderType.TRAN_SUSPENDED_FOLDER, FolderType.TRANSCRIBE_FINISHED_FOLDER, null },
                         MappedTypes(Role.User));
        }

        [Fact]
        public void FolderItemFactory_GivesAToDoFolderAFreshVirtualFolderKeyEachTime()
        {
            var row = Caller.Settings(null, true).FOLDERS.First();
            var first = new FolderItemFactory().CreateFolderItem(row);

            Assert.Equal(FolderType.VIRTUAL_FOLDER, first.FolderType);
            // Two items made from the same row must not share a key.
            Assert.NotEqual(first.Key, new FolderItemFactory().CreateFolderItem(row).Key);
        }

        [Fact]
        public void ImageConverter_PicksTheImageByFolderTypeOnlineStateAndIndent()
        {
            var images = new FolderTypeOnlineStateToImageConverter();
            // Forcing the Lazy first checks that the expected image loads as a Bitmap. Same then
            // requires the converter to return that very instance, not an equal copy.
            Action<Lazy<Image>, FolderType, bool, bool> check = (expected, folderType, isOnline, isIndented) =>
            {
                Assert.IsType<Bitmap>(expected.Value);
                Assert.Same(expected.Value, images.GetImage(folderType, isOnline, isIndented));
            };

            check(images.WebDrive_Archive_Online, FolderType.AUTH_ARCHIVE_FOLDER, true, false);
            check(images.WebDrive_Archive_Offline, FolderType.TRAN_ARCHIVE_FOLDER, false, true);
            // Pending and suspended folders have indented variants, chosen by isIndented.
            check(images.WebDrive_Pending_Online_Indented, FolderType.TRAN_PENDING_FOLDER, true, true);
            check(images.WebDrive_Pending_Offline, FolderType.TRAN_PENDING_FOLDER, false, false);
            check(images.WebDrive_Suspended_Offline_Indented, FolderType.AUTH_SUSPENDED_FOLDER, false, true);
            check(images.WebDrive_Suspended_Online, FolderType.TRAN_SUSPENDED_FOLDER, true, false);
            // Finish folders are expected to give the plain online image even when indented.
            check(images.WebDrive_Finish_Online, FolderType.AUTH_FINISH_FOLDER, true, true);
            check(images.WebDrive_ToDo_Offline, FolderType.VIRTUAL_FOLDER, false, false);
            // A PUREPHYS folder uses the General images.
            check(images.WebDrive_General_Online, FolderType.PUREPHYS_FOLDER, true, false);
            // A type with no folder image of its own gets the top node's images: the offline one
            // when offline, and the default one when online.
            check(images.WebDriveTopNodeOffline, FolderType.TRANSCRIBE_FINISHED_FOLDER, false, false);
            check(images.WebDriveTopNodeDefault, FolderType.TRANSCRIBE_FINISHED_FOLDER, true, false);
        }

        [Fact]
        public void OnlineOfflineBehavior_FirstSetUpdatesTheImageEvenToFalse_TheSameValueAgainDoesNot()
        {
            var node = new OnlineOfflineTreenodeBase("node");
            var behavior = new OnlineOfflineTreenodeBehavior(node);

            // The first assignment updates the image even though false is the property's default
            // value.
            behavior.IsOnline = false;
            Assert.IsType<Bitmap>(Caller.ImageOf(node));
            Assert.Same(Caller.Images.GetDefaultImage(false), Caller.ImageOf(node));

            // With the image cleared, assigning the same value again must leave it cleared.
            node.SetImage(null);
            behavior.IsOnline = false;
            Assert.Null(Caller.ImageOf(node));
        }

        [Fact]
        public void AppSettings_ReadsValuesAndFolderDictionaries_AbsentOrMalformed()
        {
            var settings = new DSAPPSETTINGS();
            // The Broken entry uses ':' instead of '=', so reading it as a dictionary must throw.
            settings.ReadXml(new StringReader(
                "<DSAPPSETTINGS><APPSETTINGS><Name>Pending</Name><Value>7=" + Caller.Folder(1) + ";8=" + Caller.Folder(2) + "</Value></APPSETTINGS>" +
                "<APPSETTINGS><Name>Broken</Name><Value>7:" + Caller.Folder(1) + "</Value></APPSETTINGS></DSAPPSETTINGS>"));

            Assert.Equal(new Dictionary<int, Guid> { { 7, Caller.Folder(1) }, { 8, Caller.Folder(2) } },
                         settings.APPSETTINGS.GetSettingDictionary("Pending"));
            Assert.Null(settings.APPSETTINGS.GetSettingDictionary("Absent"));
            Assert.Throws<FormatException>(() => settings.APPSETTINGS.GetSettingDictionary("Broken"));
            Assert.Equal("fallback", settings.APPSETTINGS.GetSettingValue("Absent", "fallback"));
        }

        [Fact]
        public void SettingsComparer_SeesOneSideNullAndChangedValues_NotEqualSettings()
        {
            var comparer = new SELiveClientSettingsChangeComparer();
            // Initialize takes the previous and current settings, and Compare reports whether they
            // differ.
            Func<DSAPPSETTINGS, DSAPPSETTINGS, bool> changed = (previous, current) =>
            {
                comparer.Initialize(previous, current);
                return comparer.Compare().Changed;
            };
            var hidden = Caller.Settings("Acme", false, 1);
            hidden.LIVEFOLDERS.First()["IsVisible"] = false;

            // A missing previous counts as a change. Two separately built but equal sets do not,
            // and hiding the only live folder does.
            Assert.True(changed(null, Caller.Settings("Acme", false, 1)));
            Assert.False(changed(Caller.Settings("Acme", false, 1), Caller.Settings("Acme", false, 1)));
            Assert.True(changed(Caller.Settings("Acme", false, 1), hidden));
        }

        [Fact]
        public void TreeBuilder_AbortsOnAFailingNode_AndSkipsANullNode()
        {
            ApplicationInfo.I.Role = Role.Author;
            var settings = Caller.Settings(null, true, 1, 2);
            var failing = new Performer { Create = item => { throw new InvalidOperationException("no node"); } };

            Assert.Throws<InvalidOperationException>(() => new TreeBuilder(settings, failing).BuildFullNodeTree());
            Assert.Single(failing.Calls);

            var skipping = new Performer { Create = item => item.FolderType == FolderType.VIRTUAL_FOLDER ? null : new OnlineOfflineTreenodeBase(item.Key) };
            Assert.Equal(new[] { Caller.Key(1), Caller.Key(2) }, new TreeBuilder(settings, skipping).BuildFullNodeTree().Keys.Select(item => item.Key));
        }

        [Fact]
        public void TreeClearer_RemovesChildrenFirst_AndEachNodeEvenWhenDictationManagementFails()
        {
            var topNode = new SELiveFoldersTopNode();
            var folder = new OnlineOfflineTreenodeBase("folder");
            topNode.Nodes.Add(folder);
            folder.Nodes.Add(new OnlineOfflineTreenodeBase("subfolder"));
            var performer = new Performer { FailRemove = true };

            // Dictation management fails on every node here, yet both nodes must be removed, the
            // child before its parent.
            new TreeClearer(performer).ClearFullNodeTree(topNode.Nodes);

            Assert.Equal(0, topNode.Nodes.Count);
            Assert.Equal(new[] { "Remove subfolder", "Remove folder" }, performer.Calls);

            // A node whose removal fails stays, and the clear still ends and removes the next one.
            var stuckTopNode = new SELiveFoldersTopNode();
            stuckTopNode.Nodes.Add(new OnlineOfflineTreenodeBase("stuck"));
            stuckTopNode.Nodes.Add(new OnlineOfflineTreenodeBase("next"));

            // Running on a worker with a ten-second wait turns a clear that never ends into a
            // failed assertion instead of a hung run.
            Assert.True(Task.Run(() => new StuckNodeClearer(new Performer()).ClearFullNodeTree(stuckTopNode.Nodes)).Wait(10000));
            // The stuck node stays, and "next" is still removed.
            Assert.Equal(new[] { "stuck" }, stuckTopNode.Nodes.Select(node => node.Key));
        }

        /// <summary>
        /// Leaves the node "stuck" in place, as RemoveNode does when the tree control fails to remove it.
        /// </summary>
        private class StuckNodeClearer : TreeClearer
        {
            public StuckNodeClearer(IFolderTreeNodeOperationPerformer performer) : base(performer) { }

            /// <summary>
            /// Skipping the base call for "stuck" leaves that node in the collection, as a failed
            /// removal would.
            /// </summary>
            protected override void RemoveNode(TreeNodesCollection treeNodesCollection, UltraTreeNode node)
            {
                if (node.Key != "stuck")
                    base.RemoveNode(treeNodesCollection, node);
            }
        }

        [Fact]
        public void TreeOnlineStateChanger_RefusesANodeWithoutOnlineOfflineBehaviour()
        {
            var topNode = new SELiveFoldersTopNode();
            // A plain UltraTreeNode carries no online/offline behaviour, so the changer's cast
            // must fail.
            topNode.Nodes.Add(new UltraTreeNode("plain"));

            Assert.Throws<InvalidCastException>(() => new TreeOnlineStateChanger().Run(topNode, new TreeDisplayMode(true, false)));
        }

        [Fact]
        public void ClientStateNone_IsRefused()
        {
            var caller = new Caller(Caller.Settings("Acme", false, 1));

            // The refusal surfaces through the event as an ApplicationException thrown out of
            // Raise.
            Assert.Throws<ApplicationException>(() => caller.Raise(AggregatedClientState.None));
        }
    }
}
